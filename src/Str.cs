/*
 * Concatenates two or three strings through one static StringBuilder cleared on each call, so
 * concurrent calls from several threads would share it.
 */
using System.Text;

public static class Str {

    static StringBuilder sBuilder = new StringBuilder();

    public static string Concat(string s1, string s2) {
        sBuilder.Clear();
        sBuilder.Append(s1);
        sBuilder.Append(s2);
        return sBuilder.ToString();
    }

    public static string Concat(string s1, string s2, string s3) {
        sBuilder.Clear();
        sBuilder.Append(s1);
        sBuilder.Append(s2);
        sBuilder.Append(s3);
        return sBuilder.ToString();
    }
}
