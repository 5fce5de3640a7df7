/*
 * Caches downloaded text in a file named after the URL's last segment, under persistent data, and
 * reads it back.
 */
using UnityEngine;

public static class WWWFileMethods
{

    public static string GetLocalCachePath(this WWW www)
    {
        return FileUtils.GenerateLocalPath(www.url);
    }

    public static void CacheText(this WWW www, TextAsset defaultText = null, bool timeout = false)
    {
        // The download is saved only with no error, no timeout and no "<!DOCTYPE HTML>" in the
        // text. The check is case-sensitive.
        if (www.error == null && timeout == false && www.text.Contains("<!DOCTYPE HTML>") == false) 
        {
            System.IO.File.WriteAllText(GetLocalCachePath(www), www.text);
        }
		else if (defaultText != null && !System.IO.File.Exists(GetLocalCachePath(www)))
		{
			// The default text is written only when no cached file exists, so an earlier good
			// download is kept.
			System.IO.File.WriteAllText(GetLocalCachePath(www), defaultText.text);
        }
    }

    public static string GetCachedText(this WWW www)
    { 
        if (System.IO.File.Exists(GetLocalCachePath(www)))
        {
            try {

                using (System.IO.StreamReader sr = System.IO.File.OpenText(GetLocalCachePath(www)))
                {
                    return sr.ReadToEnd();

                }

            }
            catch (System.Exception) {} 
           
        }
        // A missing file and a failed read both give an empty string.
        return string.Empty;
    }


}
