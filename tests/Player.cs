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
            return output;
        }
    }

    // The last value the output printed for a path (show prints "path: text").
    public static string Shown(string output, string path)
    {
        MatchCollection m = Regex.Matches(output, "^" + Regex.Escape(path) + ": (.*)$", RegexOptions.Multiline);
        return m.Count == 0 ? null : m[m.Count - 1].Groups[1].Value;
    }

    // Every position the output printed for a path (show PATH prints "path position (x, y, z) active b").
    public static Vector3[] Positions(string output, string path)
    {
        MatchCollection m = Regex.Matches(output, "^" + Regex.Escape(path) + @" position \((-?[\d.]+), (-?[\d.]+), (-?[\d.]+)\)", RegexOptions.Multiline);
        Vector3[] v = new Vector3[m.Count];
        for (int i = 0; i < m.Count; i++)
            v[i] = new Vector3(float.Parse(m[i].Groups[1].Value), float.Parse(m[i].Groups[2].Value), float.Parse(m[i].Groups[3].Value));
        return v;
    }

    // A player whose save of this version holds the given changes.
    public static Player Saved(Action<GameMemory> change)
    {
        Player player = new Player();
        GameMemory save = player.Save();
        save.version = "1.1.2a Beta";
        change(save);
        save.saveData();
        return player;
    }

    public GameMemory Save()
    {
        StandIn.persistentDataPath = data;
        GameMemory memory = new GameMemory();
        memory.loadData();
        return memory;
    }
}
