// The host plays the Unity player's part: it registers the scenes and the Resources placeholders,
// loads the first scene (Base) and runs the player loop on the commands typed on standard input.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // A flag given as the last argument, with no value after it, is skipped; a flag given
        // twice keeps the later value.
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
            if (args[i] == "--data") StandIn.persistentDataPath = args[i + 1];
        }
        Assets.Register();
        Scenes.Register();
        // One StandIn.Frame runs after Base is loaded and before the first command is read.
        StandIn.LoadScene(Scenes.BASE);
        StandIn.Frame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces collapse, so extra spaces don't shift the words; blank lines and
            // lines starting with # are skipped.
            string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            Run(w);
        }
    }

    static void Run(string[] w)
    {
        GameObject target = w.Length > 1 ? Resolve(w[1]) : null;
        // Only wait and a bare show run without a resolved object; wait's second word is a
        // duration, not a path.
        bool needsTarget = w[0] != "wait" && !(w[0] == "show" && w.Length == 1);
        if (needsTarget && target == null) { Console.WriteLine("no object " + (w.Length > 1 ? w[1] : "")); return; }
        // Minimum word counts: drag 4, send 3, wait 2, others 1. The object check runs first, so a
        // bare "drag" prints "no object" instead.
        if (w.Length < (w[0] == "drag" ? 4 : w[0] == "send" ? 3 : w[0] == "wait" ? 2 : 1)) { Console.WriteLine("missing words after " + w[0]); return; }
        switch (w[0])
        {
            case "click": StandIn.Click(target); break;
            case "press": StandIn.Press(target); break;
            case "release": StandIn.Release(target); break;
            case "drag": StandIn.Drag(target, Number(w[2]), Number(w[3])); break;
            case "send": target.SendMessage(w[2], w.Length > 3 ? Resolve(w[3]) : null); break;
            case "wait":
                // The 1e-4 margin keeps float rounding, where the frame sum lands just below the
                // duration, from adding one extra frame.
                for (float t = 0; t < Number(w[1]) - 1e-4f; t += StandIn.FRAME) StandIn.Frame();
                return;
            case "show":
                if (target == null) Show();
                else Console.WriteLine(PathOf(target.transform) + " position " + target.transform.position + " active " + target.activeInHierarchy);
                return;
            default: Console.WriteLine("unknown command " + w[0]); return;
        }
        // Each input command is followed by exactly one frame; wait and show return before this.
        StandIn.Frame();
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static GameObject Resolve(string path)
    {
        string[] parts = path.Split(new[] { '/' }, 2);
        // Roots that share a name, such as repeated clones, are each tried for the child path
        // before GameObject.Find gets the whole path.
        foreach (GameObject root in StandIn.Roots())
        {
            if (root.name != parts[0]) continue;
            if (parts.Length == 1) return root;
            Transform t = root.transform.Find(parts[1]);
            if (t != null) return t.gameObject;
        }
        return GameObject.Find(path);
    }

    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    static void Show()
    {
        StringBuilder sb = new StringBuilder("scene " + StandIn.sceneName + "\n");
        foreach (GameObject g in StandIn.All())
        {
            // Newlines become " | " so each text stays on one printed line.
            if (!g.activeInHierarchy) continue;
            Text text = g.GetComponent<Text>();
            if (text != null && text.enabled) sb.Append(PathOf(g.transform) + ": " + text.text.Replace("\n", " | ") + "\n");
            TextMesh mesh = g.GetComponent<TextMesh>();
            if (mesh != null) sb.Append(PathOf(g.transform) + ": " + mesh.text.Replace("\n", " | ") + "\n");
        }
        Console.Write(sb.ToString());
    }
}
