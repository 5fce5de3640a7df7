using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the start program as its own process, as a player would: fixed seed, commands typed
/// on its standard input, everything it printed returned.</summary>
static class HostProcess
{
    public static string NewDataFolder()
    {
        return Path.Combine(Path.GetTempPath(), "burger-stack-" + Guid.NewGuid().ToString("N"));
    }

    public static string Run(string dataFolder, params string[] commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
        foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "--seed", "1", "--data", dataFolder })
            info.ArgumentList.Add(arg);
        using Process process = Process.Start(info);
        foreach (string command in commands)
            process.StandardInput.WriteLine(command);
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.DoesNotContain("Exception:", output);
        return output;
    }

    /// <summary>A fresh data folder for in-process tests that touch PlayerPrefs.</summary>
    public static void UseFreshData()
    {
        Application.persistentDataPath = NewDataFolder();
        Directory.CreateDirectory(Application.persistentDataPath);
    }
}
