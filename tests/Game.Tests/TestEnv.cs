using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine and a PlayerPrefs file of its own.
public abstract class TestEnv : IDisposable
{
    protected readonly string strDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected TestEnv()
    {
        Directory.CreateDirectory(strDir);
        EngineLoop.Reset();
        AndroidManager.isTestAnswerPaid = false;
        GodBLL.roleType = RoleData.RoleType.HuoYanShen; // a new process starts with the first hero
        PlayerPrefs.FilePath = Path.Combine(strDir, "prefs.txt");
        ResetStatics();
    }

    // A restart of the game: the host ends as the start ends it, then an empty engine with no timers,
    // PlayerPrefs read again from the file and the game's statics as a new process has them; then
    // the start's scene and some frames.
    protected void Restart(int iFrames = 60)
    {
        Application.Quit();
        EngineLoop.Reset();
        TimeCounter.Clear();
        ReloadPrefs();
        ResetStatics();
        Program.BuildScene();
        EngineLoop.RunFrames(iFrames);
    }

    // The start's steps, with 30 frames after each
    protected static void Steps(params string[] arrStep)
    {
        foreach (string strStep in arrStep)
        {
            Program.Step(strStep);
            EngineLoop.RunFrames(30);
        }
    }

    // The game's static fields as a new process has them: read before any test runs the game, put
    // back before each start (arrays copied; the engine's and the pools' statics stay)
    static readonly List<KeyValuePair<FieldInfo, object>> listStatic = new List<KeyValuePair<FieldInfo, object>>();

    static TestEnv()
    {
        foreach (Type t in typeof(GodBLL).Assembly.GetTypes())
            if (!t.ContainsGenericParameters && !(t.Namespace ?? "").StartsWith("UnityEngine") && t.Namespace != "PathologicalGames")
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) listStatic.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
    }

    static object Copy(object o) { return o is Array arr ? arr.Clone() : o; }

    static void ResetStatics()
    {
        foreach (KeyValuePair<FieldInfo, object> kv in listStatic) kv.Key.SetValue(null, Copy(kv.Value));
    }

    // Drops the cached values, as a restart of the game does, so the next read comes from the file.
    protected void ReloadPrefs()
    {
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        Directory.Delete(strDir, true);
    }
}
