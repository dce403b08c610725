using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test gets its own empty save folder (GAME_DATA_DIR), as a first start of the game.</summary>
public abstract class game_test : IDisposable
{
    protected readonly string data_dir = Path.Combine(Path.GetTempPath(), "game_test_" + Guid.NewGuid().ToString("N"));

    protected game_test()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", data_dir);
    }

    public void Dispose()
    {
        UnityEngine.Engine.reset();
        if (Directory.Exists(data_dir)) Directory.Delete(data_dir, true);
    }
}
