// The start program: the host's part of the game (what Unity's player does). It loads the first
// scene, runs frames in real time and reads typed commands in place of touch:
//   show                 the active objects that show text: path and text
//   click NAME           a touch on the object of that name (the newest where several share it;
//                        NAME#N is the N-th of them, oldest first, in every command that names one)
//   type NAME TEXT       typed into the input field NAME (no TEXT clears it)
//   press NAME           a touch held down (until the next command that touches)
//   drag NAME DX DY      a drag by DX, DY screen pixels
//   key KEYCODE          a key (Escape is the back key)
//   pause / resume       the game goes to the background / comes back (OnApplicationPause)
//   wait SECONDS         let the game run
//   quit
// Debug.Log goes to stderr, the screen to stdout. Settings (environment): PLAYER_PREFS (the
// PlayerPrefs file), PLAYER_DATA (Application.persistentDataPath), PLAYER_SDK_UID (the channel
// SDK's user), PLAYER_PLATFORM (Application.platform, LinuxPlayer by default); the game's own are
// GAME_SERVER and GAME_PLATFORM (see BasicConfig).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Player
{
    static string Setting(string name, string fallback)
    {
        string v = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(v) ? fallback : v;
    }

    /// <summary>Points the host at the settings and the scenes/prefabs list; the tests start the same way.</summary>
    public static void Configure()
    {
        Host.PrefsPath = Setting("PLAYER_PREFS", "playerprefs.txt");
        Host.DataPath = Setting("PLAYER_DATA", "playerdata");
        Host.SdkUid = Setting("PLAYER_SDK_UID", Host.SdkUid);
        Host.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), Setting("PLAYER_PLATFORM", "LinuxPlayer"));
        Host.SceneListPath = Path.Combine(AppContext.BaseDirectory, "scenes.txt");
        Directory.CreateDirectory(Host.DataPath);
        // the game's scripts must be loaded for the scenes to find them
        GC.KeepAlive(typeof(LoginController).Assembly);
    }

    static void Main()
    {
        Configure();
        Host.LoadScene("Login");
        BlockingCollection<string> commands = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
            commands.Add("quit");
        }) { IsBackground = true }.Start();

        while (!Host.QuitRequested)
        {
            string command;
            if (commands.TryTake(out command)) Execute(command.Trim());
            else Host.Run(1f / 60f);
        }
        PlayerPrefs.Save();
    }

    static void Execute(string command)
    {
        if (command.Length == 0) return;
        int space = command.IndexOf(' ');
        string verb = space < 0 ? command : command.Substring(0, space);
        string rest = space < 0 ? "" : command.Substring(space + 1).Trim();
        try
        {
            switch (verb)
            {
                case "show":
                    foreach (string line in Host.ScreenText()) Console.WriteLine(line);
                    Console.WriteLine("--");
                    break;
                case "click": Host.Click(rest); break;
                case "press": Host.Press(rest); break;
                case "type":
                    int at = rest.IndexOf(' ');
                    Host.Type(at < 0 ? rest : rest.Substring(0, at), at < 0 ? "" : rest.Substring(at + 1));
                    break;
                case "drag":
                    string[] d = rest.Split(' ');
                    Host.Drag(string.Join(" ", d, 0, d.Length - 2), float.Parse(d[d.Length - 2]), float.Parse(d[d.Length - 1]));
                    break;
                case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
                case "pause": Host.Pause(true); break;
                case "resume": Host.Pause(false); break;
                case "wait": Host.Run(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); break;
                case "quit": Host.QuitRequested = true; break;
                default: Console.WriteLine("unknown command: " + verb); break;
            }
        }
        catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine(e.Message);
        }
    }
}
