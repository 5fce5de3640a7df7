/*
 * Shows web pages in a native Android view through the current Unity activity's showWebView and
 * hideWebView calls, sized by windowPercentageFrame. LoadCacheAndShow downloads the URL through
 * ResourceLoader, caches it and shows the local copy; ShowExternalWeb shows the URL directly.
 * closeHandler records which phase is active, so Close, also run by the Escape (Android back) key,
 * either cancels the pending download or hides the view, then reports to onBack.
 */
using UnityEngine;
using System.Text;

public class WebView : MonoBehaviour {
    public TextAsset htmlAsset;
    public Rect windowPercentageFrame;
    public string urlToLoad = string.Empty;
    public string anchor = string.Empty;
    Delegate0 closeHandler;
    public GameObjectHandler onBack;

    AndroidJavaObject currentActivity;

    public void LoadCacheAndShow(string url, string anchor) {
        // The activity is fetched once and reused; AndroidJavaClass works only on Android.
        if(currentActivity == null) {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        urlToLoad = url;
        this.anchor = anchor;
        // Until the download finishes, closing cancels it, as no view is shown yet.
        closeHandler = CloseWhileLoading;
        ResourceLoader.instance.Load(urlToLoad, CacheAndShow);
    }
    void CacheAndShow(WWW www, bool timeOut) {
        // Switched before showing, so any later close hides the view.
        closeHandler = CloseAfterLoading;
        WWWFileMethods.CacheText(www, htmlAsset, timeOut);
        ShowWeb(AddAnchor(WWWFileMethods.GetLocalCachePath(www)), true);
    }

    public void ShowExternalWeb(string url, string anchor) {
        if(currentActivity == null) {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        urlToLoad = url;
        this.anchor = anchor;
        closeHandler = CloseAfterLoading;
        ShowWeb(AddAnchor(urlToLoad), false);
    }

    void ShowWeb(string url, bool isLocal) {
        Debug.LogFormat("ShowWeb({0}, {1}); | {2} {3} {4} {5}", url, isLocal, url, isLocal, 
            windowPercentageFrame.x, windowPercentageFrame.y, windowPercentageFrame.width, windowPercentageFrame.height);
        currentActivity.Call("showWebView", url, isLocal, 
            windowPercentageFrame.x, windowPercentageFrame.y, windowPercentageFrame.width, windowPercentageFrame.height);
    }


    void Update() {
        if(Input.GetKeyUp(KeyCode.Escape)) {
            Close();
        }
    }

    public void Close() {
        UI.PlayTapSound();
        closeHandler();
        // closeHandler and onBack must both be set: Close before either show method, or with no
        // onBack assigned, throws.
        onBack(gameObject);
    }

    void CloseWhileLoading() {
        ResourceLoader.instance.CancelLoad(urlToLoad);
    }

    void CloseAfterLoading() {
        currentActivity.Call("hideWebView");
    }

    string AddAnchor(string baseUrl) {
        // An empty anchor keeps the URL as is; otherwise "page.html" with anchor "faq" becomes
        // "page.html#faq".
        if(anchor.Length > 0) {
            StringBuilder sb = new StringBuilder();
            sb.Append(baseUrl).Append("#").Append(anchor);
            return sb.ToString();
        }
        return baseUrl;
    }
}
