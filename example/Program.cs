// The start: plays the host's part for the main menu (scene 0) on the stand-in engine, then reads one
// command a line: click NAME, key NAME, list, quit. What the game does shows in the log lines.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
    static int shown;

    static void Frames(int count)
    {
        Host.Frame(count);
        foreach (string line in Host.Log.Skip(shown)) Console.WriteLine(line);
        shown = Host.Log.Count;
    }

    static void Main()
    {
        Host.Reset();
        MainMenuHost.Register();
        Host.LoadScene(0);
        Frames(2);
        string line;
        while (!Host.HasQuit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Trim().Split(' ', 2);
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "click" && words.Length == 2) Host.Click(words[1]);
            else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key))
            {
                Host.PressKey(key);
                Frames(1);
                Host.ReleaseKey(key);
            }
            else if (words[0] == "list") Console.WriteLine("  " + string.Join(", ", Host.ActiveObjects()));
            else if (words[0] != "") Console.WriteLine("commands: click NAME, key NAME, list, quit");
            Frames(2);
        }
    }
}
