using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Every test starts on a fresh engine host with its own prefs and data folder.</summary>
public abstract class HostTest : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

    protected HostTest()
    {
        Directory.CreateDirectory(Dir);
        Player.Configure();
        Host.PrefsPath = Path.Combine(Dir, "prefs.txt");
        Host.DataPath = Dir;
        Host.Reset();
    }

    public virtual void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }
}

/// <summary>
/// A test of the game as the start program runs it: the game's statics as at launch, the server
/// stand-in on this machine (GAME_SERVER points at it) answering from the test's own copy of its
/// default data.
/// </summary>
public abstract class GameTest : HostTest
{
    static readonly int Port = FreePort();
    protected readonly string Data;
    protected GameServer Server;

    /// <summary>A free port of this machine, which the GAME_SERVER setting names before the game's statics are read.</summary>
    static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + port);
        return port;
    }

    protected GameTest()
    {
        ResetStatics();
        Data = Path.Combine(Dir, "data");
        CopyDir(Path.Combine(AppContext.BaseDirectory, "data"), Data);
        StartServer();
    }

    protected void StartServer() { Server = GameServer.Start(Data, Port); }
    protected void StopServer() { Server.Stop(); }

    /// <summary>Writes an answer of the server's data folder (path as requested, with .json or .txt).</summary>
    protected void Answer(string file, string text)
    {
        string path = Path.Combine(Data, file);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    protected GameServer.Request[] Posted(string path) { return Server.Requests.Where(r => r.Path == path).ToArray(); }

    [System.Runtime.InteropServices.DllImport("libc")]
    static extern int mkfifo(string path, uint mode);

    /// <summary>Holds the server's answer of this file until Answer writes it (the file becomes a
    /// pipe whose read waits for it); gives the answer's text.</summary>
    protected string Hold(string file)
    {
        string path = Path.Combine(Data, file);
        string text = File.ReadAllText(path);
        File.Delete(path);
        Assert.Equal(0, mkfifo(path, 438));
        return text;
    }

    public override void Dispose()
    {
        base.Dispose();
        Server.Stop();
    }

    /// <summary>The game's static state as a fresh launch has it (taken before any game code ran).</summary>
    static readonly List<KeyValuePair<FieldInfo, object>> launch = Snapshot();

    static List<KeyValuePair<FieldInfo, object>> Snapshot()
    {
        List<KeyValuePair<FieldInfo, object>> all = new List<KeyValuePair<FieldInfo, object>>();
        foreach (Type t in typeof(LoginController).Assembly.GetTypes())
        {
            if (t.IsGenericTypeDefinition) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) all.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
        }
        return all;
    }

    static void ResetStatics()
    {
        foreach (KeyValuePair<FieldInfo, object> kv in launch) kv.Key.SetValue(null, Copy(kv.Value));
    }

    /// <summary>A fresh collection with the same items; any other value as it is.</summary>
    static object Copy(object value)
    {
        if (value is Array) return ((Array)value).Clone();
        if (value is ICollection && !(value is string))
        {
            try { return Activator.CreateInstance(value.GetType(), value); }
            catch (MissingMethodException) { }
        }
        return value;
    }

    static void CopyDir(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (string d in Directory.GetDirectories(from)) CopyDir(d, Path.Combine(to, Path.GetFileName(d)));
    }

    /// <summary>Runs the game until the condition holds; fails the test when it does not within the time.</summary>
    protected static void Until(Func<bool> condition, float seconds = 20f)
    {
        Assert.True(Host.RunUntil(condition, seconds), "the game did not get there in " + seconds + " s");
    }

    /// <summary>Logs in through the channel SDK, starts the game and waits for the Main scene's top bar.</summary>
    protected void EnterMain()
    {
        BasicConfig.Platform = "android";
        Host.LoadScene("Login");
        Until(() => Shows("UIWelcome(Clone)"));
        Host.Click("btnGameStart");
        Until(() => Application.loadedLevelName == "Main" && Shows("lblcoin") && Text("lblcoin").Length > 0, 30);
    }

    protected static bool Shows(string name) { return Host.Find(name) != null; }

    protected static string Text(string name) { return Host.Find(name).GetComponent<UILabel>().text; }
}
