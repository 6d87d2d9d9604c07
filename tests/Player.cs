using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the host program, as a player types it, in a save folder of its own.
public class Player
{
    public readonly string data = Path.Combine(Path.GetTempPath(), "wvz-test-" + Guid.NewGuid().ToString("N"));
    public int seed = 1;

    public string Play(string commands)
    {
        Directory.CreateDirectory(data);
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" --seed " + seed + " --data \"" + data + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        using (Process p = Process.Start(info))
        {
            p.StandardInput.Write(commands.Replace(";", "\n") + "\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.DoesNotContain("Exception", output);
            Assert.DoesNotContain("no object", output);
            return output;
        }
    }

    // The last value the output printed for a path (show prints "path: text").
    public static string Shown(string output, string path)
    {
        MatchCollection m = Regex.Matches(output, "^" + Regex.Escape(path) + ": (.*)$", RegexOptions.Multiline);
        return m.Count == 0 ? null : m[m.Count - 1].Groups[1].Value;
    }

    public GameMemory Save()
    {
        StandIn.persistentDataPath = data;
        GameMemory memory = new GameMemory();
        memory.loadData();
        return memory;
    }
}
