using System;
using System.IO;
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
