// The start: the engine's part for BeginScene on the stand-in. It builds the scene and runs its frames;
// each line of standard input taps the object of that name ("back" is the Android back key), and after
// each one it prints what changed on screen. The game's own log and the analytics events go to standard
// output as they happen. PlayerPrefs are kept in player/PlayerPrefs/, so a run continues the last one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Engine.PrefsFolder = Path.Combine(Here(), "PlayerPrefs");
        Engine.Reset();
        GameObject root = BeginScene.Build();
        Engine.Run(1f);
        Console.WriteLine("BeginScene. Tap by name (e.g. " + string.Join(", ", Tappable(root)) + "), or \"back\".");
        Dictionary<string, string> before = Shown(root);
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            Console.WriteLine("> " + line);
            if (line == "back") BeginScene.Key("BACK");
            else if (!BeginScene.Tap(line))
            {
                Console.WriteLine(line + " cannot be tapped now; on screen: " + string.Join(", ", Tappable(root)));
                continue;
            }
            Engine.Run(1f);
            if (Application.loadedLevelName != "BeginScene")
            {
                Console.WriteLine("LoadLevel " + Application.loadedLevelName + ": only BeginScene is played here.");
                break;
            }
            Dictionary<string, string> after = Shown(root);
            foreach (KeyValuePair<string, string> item in after)
            {
                string was;
                if (!before.TryGetValue(item.Key, out was)) was = "";
                if (was != item.Value) Console.WriteLine("  " + item.Key + ": " + was + " -> " + item.Value);
            }
            before = after;
        }
        if (Engine.Quit) Console.WriteLine("Application.Quit");
    }

    /// <summary>What shows: each window's state, each label's text and sprite's name, and the purse.</summary>
    static Dictionary<string, string> Shown(GameObject root)
    {
        var screen = new Dictionary<string, string>();
        foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
        {
            string path = t.name;
            for (Transform p = t.parent; p != null && p != root.transform; p = p.parent) path = p.name + "/" + path;
            screen[path] = t.gameObject.activeSelf ? "shown" : "hidden";
            UILabel label = t.GetComponent<UILabel>();
            if (label != null) screen[path + " label"] = "\"" + label.text + "\"";
            UISprite sprite = t.GetComponent<UISprite>();
            if (sprite != null) screen[path + " sprite"] = "\"" + sprite.spriteName + "\"";
        }
        screen["money"] = PlayInfor.Instance.getMoney().ToString();
        screen["golden"] = PlayInfor.Instance.getGolden().ToString();
        return screen;
    }

    static List<string> Tappable(GameObject root)
    {
        var names = new List<string>();
        foreach (Collider c in root.GetComponentsInChildren<Collider>())
            if (BeginScene.CanTap(c.name) && !names.Contains(c.name)) names.Add(c.name);
        return names;
    }

    static string Here([CallerFilePath] string file = "")
    {
        return Path.GetDirectoryName(file);
    }
}
