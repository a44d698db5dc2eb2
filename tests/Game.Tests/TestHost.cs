using System;
using System.IO;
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
