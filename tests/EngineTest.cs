using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, a clock at zero and a fresh data folder.</summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        EngineLoop.Reset();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
    }

    protected static void Frames(int count, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++) EngineLoop.Step(deltaTime);
    }

    /// <summary>A blank asset of an art type, as the asset loader makes for a name.</summary>
    protected static T Blank<T>(string name) where T : UnityEngine.Object
    {
        var asset = (T)Activator.CreateInstance(typeof(T), true);
        asset.name = name;
        return asset;
    }

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
    {
        Assert.True((expected - actual).magnitude < tolerance, $"expected {expected}, got {actual}");
    }
}
