using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the host program, as a player types it, in a save folder of its own.
public class Player
{
    public readonly string data = Path.Combine(Path.GetTempPath(), "wvz-test-" + Guid.NewGuid().ToString("N"));
    public int seed = 1;

    // Plays the commands; while next is given, it is handed what the game printed since and answers the commands that follow (null: no more).
    public string Play(string commands, Func<string, string> next = null)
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
            StringBuilder output = new StringBuilder();
            // Runs only while next is given and keeps answering; without next, all commands go in
            // one batch below.
            for (string part = ""; next != null && commands != null; commands = next(part))
            {
                // The trailing "show Turn" prints "no object Turn", which marks the end of this
                // reply.
                p.StandardInput.Write(commands.Replace(";", "\n") + "\nshow Turn\n");
                p.StandardInput.Flush();
                StringBuilder read = new StringBuilder();
                for (string line = p.StandardOutput.ReadLine(); line != null && line != "no object Turn"; line = p.StandardOutput.ReadLine())
                    read.AppendLine(line);
                output.Append(part = read.ToString());
            }
            // Closing input lets the host finish, so ReadToEnd returns once it exits.
            p.StandardInput.Write(commands == null ? "" : commands.Replace(";", "\n") + "\n");
            p.StandardInput.Close();
            output.Append(p.StandardOutput.ReadToEnd());
            p.WaitForExit();
            Assert.DoesNotContain("Exception", output.ToString());
            return output.ToString();
        }
    }

    // A finger on the hero ship: each tenth of a second it drags the ship toward the speed lane ahead (the ship is slower
    // to steer in the chase), else under the enemy; the camera maps 14 units across the screen's 1080 pixels.
    public static string FollowLanes(string output)
    {
        Vector3[] lane = Positions(output, "SpeedLane(Clone)"), enemy = Positions(output, "FighterI(Clone)"), boss = Positions(output, "FighterV(Clone)");
        Vector3[] hero = Positions(output, "HeroShip(Clone)"), camera = Positions(output, "MainCamera");
        Vector3[] target = lane.Length > 0 ? lane : enemy.Length > 0 ? enemy : boss;
        string drag = "";
        // Steers only while the lane ahead is no more than 2 units behind the hero.
        if (target.Length > 0 && hero.Length > 0 && (lane.Length == 0 || lane[0].z > hero[0].z - 2f))
        {
            const float k = 1080f / 14f;
            // x leads by 3 times the gap to a lane or 0.4 to an enemy, e.g. hero 1, camera 0, lane
            // 2 gives 540 + 4·77.14 ≈ 848.6; y sits 120 pixels above the hero.
            drag = FormattableString.Invariant($"drag HeroShip(Clone) {540f + (hero[0].x - camera[0].x + (lane.Length > 0 ? 3f : 0.4f) * (target[0].x - hero[0].x)) * k} {960f + (hero[0].z - camera[0].z) * k - 120f};");
        }
        return drag + "wait 0.1;show SpeedLane(Clone);show FighterI(Clone);show FighterV(Clone);show HeroShip(Clone);show MainCamera";
    }

    // The last value the output printed for a path (show prints "path: text").
    public static string Shown(string output, string path)
    {
        MatchCollection m = Regex.Matches(output, "^" + Regex.Escape(path) + ": (.*)$", RegexOptions.Multiline);
        // Null when the path was never printed.
        return m.Count == 0 ? null : m[m.Count - 1].Groups[1].Value;
    }

    // Every position the output printed for a path (show PATH prints "path position (x, y, z) active b").
    public static Vector3[] Positions(string output, string path)
    {
        // Numbers are read as plain digits and a dot, without an exponent.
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
        // Points the shared save folder at this player's data before loading.
        StandIn.persistentDataPath = data;
        GameMemory memory = new GameMemory();
        memory.loadData();
        return memory;
    }
}
