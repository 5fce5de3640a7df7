/*
 * Maps a path or URL to a file of the same name under persistent data storage.
 */
using UnityEngine;
using System.IO;

public class FileUtils
{
    public static string GenerateLocalPath(string filePath)
    {
        return Path.Combine(Application.persistentDataPath, Path.GetFileName(filePath));
    }
}
