using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Panel.Tests
{
    /// <summary>
    /// Each test gets a fresh engine and a save folder of its own.
    /// </summary>
    public abstract class EngineTest
    {
        protected readonly string DataPath;

        protected EngineTest()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "panel-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("PANEL_DATA_PATH", DataPath);
            Host.Reset();
        }

        protected static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Host.Frame();
        }
    }
}
