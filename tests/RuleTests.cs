/*
 * Exercises single services and data types against the engine test host. It covers the material
 * service loading, serving and releasing registered resources, and the user service's life count,
 * recovery timer and reset on an unreadable save. It also covers how the sound manager merges
 * repeated SEs within a frame and handles pause, stop and flags, and how a panel's rotation,
 * copying and connect classification behave. Resources are registered under a folder path before a
 * service loads them by bare name.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Panel.Tests
{
    public class ResourceServiceTests : EngineTest
    {
        [Fact]
        public void ServesALoadedAssetAndThrowsForAMissingOne()
        {
            var castle = new Material("Castle");
            // The service is asked for "Castle" but resolves it under the Material folder, so the
            // asset must be registered by its full path.
            Resources.Register("Material/Castle", () => castle);
            var service = new MaterialService();

            service.Load("Castle");

            Assert.Same(castle, service.Get("Castle"));
            // The loaded list reports full resource paths, not the names passed to Load.
            Assert.Equal(new[] { "Material/Castle" }, service.GetLoadedFileList());
            // Nothing is registered as "Missing", so loading it throws rather than storing a null
            // entry.
            Assert.Throws<ResourceException>(() => service.Load("Missing"));
            service.Release("Castle");
            Assert.False(service.IsLoaded("Castle"));
        }
    }

    public class UserServiceTests : EngineTest
    {
        [Fact]
        public void SpendingAtFullLifeStartsTheCountdownNow()
        {
            SaveLife(3, 5000);
            var service = new UserService();

            // At full life no countdown is running, so spending one life starts it at this moment.
            service.ConsumeLife(1);
            service.UpdateLifeInMemory();

            Assert.Equal(2, service.GetCurrentLife());
            // A full wait is 600 seconds, and 599 allows for one second passing between the spend
            // and the read.
            Assert.InRange(service.GetRecoverySecond(), 599, 600);
        }

        [Fact]
        public void ACorruptSaveStartsOver()
        {
            PrefsUtility.SaveCipher("HighScore", "900");
            // This life value does not parse, so the whole save is treated as bad.
            PrefsUtility.SaveCipher("Life", "broken");
            PrefsUtility.SaveCipher("LastUpdateTime", DateTime.Now.ToString());

            var service = new UserService();

            // The service starts over: life is rewritten to 3 and the unrelated high score key is
            // deleted as well.
            Assert.Equal(3, service.GetCurrentLife());
            Assert.False(PrefsUtility.ExistKey("HighScore"));
            Assert.Equal("3", PrefsUtility.LoadCipher("Life"));
        }
    }

    public class SoundManagerTests : EngineTest
    {
        static int PlayingSources()
        {
            return SoundManager.Instance.gameObject.GetComponents<AudioSource>().Count(s => s.isPlaying);
        }

        [Fact]
        public void AnSEAskedTwiceInAFramePlaysOnce()
        {
            Resources.Register("Sound/se_sentaku", () => AudioClip.Create("se_sentaku"));
            SoundManager.Instance.Load("se_sentaku");

            // Both requests land before the frame runs and collapse into one playing source.
            SoundManager.Instance.PlaySE("se_sentaku");
            SoundManager.Instance.PlaySE("se_sentaku");
            Host.Frame();

            Assert.Equal(1, PlayingSources());
        }

        // A paused BGM resumes, and stops while paused; stops reach the music and the loop SE after their flags are turned off.
        [Fact]
        public void PausedAndFlaggedOffSoundStillResumesAndStops()
        {
            foreach (var name in new[] { "BGM_Home", "se_tunagarichu" })
            {
                Resources.Register("Sound/" + name, () => AudioClip.Create(name));
                SoundManager.Instance.Load(name);
            }
            var sound = SoundManager.Instance;
            sound.PlayBGM("BGM_Home");
            sound.PauseBGM(true);
            Assert.Equal(0, PlayingSources());
            sound.PauseBGM(false);
            Assert.Equal(1, PlayingSources());
            sound.PauseBGM(true);
            // Stopping while paused must hold after unpausing, so the resume does not restart the
            // stopped music.
            sound.StopBGM();
            sound.PauseBGM(false);
            Assert.Equal(0, PlayingSources());

            sound.PlayBGM("BGM_Home");
            sound.PlayLoopSE("se_tunagarichu");
            sound.ChangeBGMFlag();
            sound.ChangeSEFlag();
            sound.StopBGM();
            sound.StopLoopSE();
            Assert.Equal(0, PlayingSources());
        }
    }

    public class PanelDataTests
    {
        [Fact]
        public void RotationTurnsTypeAndFlagsTogether()
        {
            var panel = new PanelData { type = PanelType.L1Junction };
            panel.connect[(int)DirType.Top] = true;
            panel.connect[(int)DirType.Left] = true;

            // A right turn moves each connect flag one index up and wraps, so flags at 3 and 0
            // move to 0 and 1; a left turn moves them back.
            panel.RotateToRight();
            Assert.Equal(PanelType.L1Junction270, panel.type);
            Assert.Equal(new[] { true, true, false, false }, panel.connect);
            // Two joined sides that meet at a corner read as L1.
            Assert.Equal(ConnectType.L1, panel.GetConnectType());

            panel.RotateToLeft();
            Assert.Equal(PanelType.L1Junction, panel.type);
            Assert.Equal(new[] { true, false, false, true }, panel.connect);
        }

        [Fact]
        public void ACopyKeepsItsOwnFlagsAndTheAlien()
        {
            var panel = new PanelData { type = PanelType.Straight, alien = AlienState.Prepare, alienType = AlienType.Ocha2 };
            panel.connect[(int)DirType.Top] = true;

            var copy = new PanelData(panel);
            // Resetting the source after copying shows the copy has its own connect array.
            panel.ResetConnect();

            Assert.True(copy.connect[(int)DirType.Top]);
            Assert.Equal(AlienState.Prepare, copy.alien);
            Assert.Equal(AlienType.Ocha2, copy.alienType);
        }

        [Fact]
        public void ConnectTypesFollowTheJoinedSides()
        {
            var cross = new PanelData { type = PanelType.Cross };
            cross.connect[(int)DirType.Top] = true;
            cross.connect[(int)DirType.Bottom] = true;
            // The type comes from the joined flags, not the panel type: a cross with top and
            // bottom joined reads as Straight, and adding left makes T2.
            Assert.Equal(ConnectType.Straight, cross.GetConnectType());
            cross.connect[(int)DirType.Left] = true;
            Assert.Equal(ConnectType.T2, cross.GetConnectType());

            var straight = new PanelData { type = PanelType.Straight };
            straight.connect[(int)DirType.Top] = true;
            // A single joined side is not a connection, so the result is None.
            Assert.Equal(ConnectType.None, straight.GetConnectType());
        }
    }
}
