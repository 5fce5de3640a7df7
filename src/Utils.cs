/*
 * Static helpers: a depth-first search of a Transform hierarchy by name, a cubic Bezier point
 * evaluator, a character counter, and a substring replacer that Locale uses to fill placeholders.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public static class Utils {

    public static GameObject getChildByNameRecursively(Transform parent, string childName) {
        // The node itself is checked first, so the starting transform can match; children follow
        // in order, depth first, returning the first match or null.
        if(parent.name == childName) {
            return parent.gameObject;
        }

        foreach(Transform child in parent) {
            GameObject go = getChildByNameRecursively(child, childName);
            if(go) {
                return go;
            }
        }

        return null;
    }

    /// <summary>
    /// Cubic Bernstein form: t = 0 gives from, t = 1 gives to, and t = 0.5 weights the four points
    /// 1/8, 3/8, 3/8 and 1/8.
    /// </summary>
    public static Vector3 CalculateBezierPoint(float t, Vector3 from, Vector3 controlPoint1, Vector3 controlPoint2, Vector3 to) {
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;
        float uuu = uu * u;
        float ttt = tt * t;

        Vector3 p = uuu * from;
        p += 3.0f * uu * t * controlPoint1;
        p += 3.0f * u * tt * controlPoint2;
        p += ttt * to;
        return p;
    }

    public static int FindOccurrences(string str, char toFind) {
        int count = 0;
        foreach(char c in str) {
            if(c == toFind)
                count++;
        }
        return count;
    }


    /// <summary>
    /// Removes amountToReplace characters at startIndex, then inserts newstr there: ("a%db", "7",
    /// 1, 2) gives "a7b".
    /// </summary>
    public static string ReplaceAtPos(string str, string newstr, int startIndex, int amountToReplace) {
        StringBuilder sb = new StringBuilder(str);
        sb.Remove(startIndex,amountToReplace);
        sb.Insert(startIndex,newstr);
        return sb.ToString();
    }

}
