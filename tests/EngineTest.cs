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

        /// <summary>A save with this many lives, last updated that many seconds ago.</summary>
        protected static void SaveLife(int life, int secondsAgo = 0)
        {
            PrefsUtility.SaveCipher("Life", life.ToString());
            PrefsUtility.SaveCipher("LastUpdateTime", DateTime.Now.AddSeconds(-secondsAgo).ToString());
        }
    }
}
