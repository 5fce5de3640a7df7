/*
 * Empties a StringBuilder by removing all its characters from index zero.
 */
using System.Text;

public static class StringBuilderExtensionMethods {
    public static void Clear(this StringBuilder stringBuilder) {
        stringBuilder.Remove(0, stringBuilder.Length);
    }
}
