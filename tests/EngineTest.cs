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
            Host.Reset();
            DataPath = Path.Combine(Path.GetTempPath(), "panel-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("PANEL_DATA_PATH", DataPath);
        }

        protected static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Host.Frame();
        }
    }
}
