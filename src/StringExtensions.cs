/*
 * Extension counting how often a character occurs in a string; a null string throws.
 */
using UnityEngine;

public static class StringExtensions {

    public static int CountChar(this string s, char c) {
        int size = s.Length;
        int count = 0;
        for(int i = 0; i != size; i++) {
            if(s[i] == c)
                count++;
        }
        return count;
    }
}
