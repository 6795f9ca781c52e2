using System;
using System.Globalization;
using Panel.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Panel.Tests
{
    public class HomeJobTests : GameTest
    {
        static string Sprite(string name) { return Commands.Find(name).GetComponent<Image>().sprite.name; }

        static string Hearts() { return Sprite("Heart1") + " " + Sprite("Heart2") + " " + Sprite("Heart3"); }

        // Minute and tens of seconds of the recovery countdown (the last digit may tick).
        static string Countdown() { return Sprite("Minute") + Sprite("Second10"); }

        static string Page() { return Sprite("TutorialPage") + " " + Sprite("TutorialImage") + " " + Sprite("TutorialText"); }

        static int Life { get { return AppManager.Instance.GetLife(); } }

        // Title: the legal button opens the terms and stays; a tap on the background goes Home.
        [Fact]
        public void TitleLegalButtonOpensTermsAndBackgroundGoesHome()
        {
            Start("Title");
            Run("click LegalButton", "wait 1.5");
            Assert.Contains("OpenURL https://terms.example/p2016c02/kiyaku.html", Output);
            Assert.Equal("Title", Scene);
            Run("tap 360 900", "wait 1.5");
            Assert.Equal("Home", Scene);
        }

        // Home shows hearts and countdown; Play spends a life and opens InGame; with none it is off and does nothing.
        [Fact]
        public void HomeShowsLivesAndPlaySpendsOne()
        {
            PrefsUtility.SaveCipher("Tutorial", "done");
            SaveLife(1, 125);
            Start("Home");
            Assert.Equal("heart_on heart_off heart_off", Hearts());
            Assert.Equal("75", Countdown());
            Run("click PlayButton", "wait 1.5");
            Assert.Equal("InGame", Scene);
            Assert.Equal(0, Life);

            Restart("Home");
            Assert.Equal("heart_off heart_off heart_off", Hearts());
            Assert.False(Commands.Find("PlayButton").GetComponent<Button>().enabled);
            Run("click PlayButton", "wait 1.5");
            Assert.Equal("Home", Scene);
            Assert.Equal(0, Life);
        }

        // Lives come back one per 600 s (the rest carried), kept encrypted across a restart, up to three.
        [Fact]
        public void LivesRecoverFromTheSaveAndSurviveARestart()
        {
            SaveLife(0, 1222);
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
            Start("Home");
            Assert.Equal(2, Life);
            Assert.Equal("heart_on heart_on heart_off", Hearts());
            Assert.Equal("93", Countdown());

            // The device's language changed between the save and the restart.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Restart("Home");
            CultureInfo.CurrentCulture = culture;
            Assert.Equal(2, Life);
            Assert.Equal("93", Countdown());
            Assert.False(PlayerPrefs.HasKey("Life"));
            var stored = PlayerPrefs.GetString(CryptUtility.Encrypt("Life"));
            Assert.NotEqual("", stored);
            Assert.NotEqual("2", stored);

            Host.Reset();
            SaveLife(2, 3000);
            Start("Home");
            Assert.Equal(3, Life);
            Assert.Equal("heart_on heart_on heart_on", Hearts());
            Assert.Equal("00", Countdown());
        }

        // First game: the tutorial holds the round (no clock, no rotation) until OK; the next Home shows Tutorial4.
        [Fact]
        public void FirstGameTutorialHoldsTheRoundAndNextHomeShowsTheLastPage()
        {
            Start("Home");
            Run("click PlayButton", "wait 1.5");
            var service = Get<PuzzleService>(UnityEngine.Object.FindObjectOfType<PuzzleController>(), "puzzleService");
            service.GetPanelData(1, 0).type = PanelType.Straight;
            Run("click 1", "click 12", "wait 1");
            Assert.Equal(PanelType.Straight, service.GetPanelData(1, 0).type);
            Assert.Equal(60f, service.GetGameTime());

            Run("click TutorialRightButton", "click TutorialRightButton", "click TutorialOKButton", "wait 0.5", "click 12", "wait 0.5");
            Assert.Null(Commands.Find("Tutorial1_3(Clone)"));
            Assert.True(service.GetGameTime() < 60f);

            service.DecreaseGameTime(60f);
            Run("wait 6", "click ResultOKButton", "wait 1.5");
            Assert.Equal("Home", Scene);
            Assert.NotNull(Commands.Find("Tutorial4(Clone)"));
            Assert.Equal("tutorial4", Sprite("TutorialImage"));
        }

        // The settings tutorial wraps: left from page 1 gives page 4, right from page 4 gives page 1.
        [Fact]
        public void SettingsTutorialPagesWrapBothWays()
        {
            Start("Home");
            Run("click SettingButton", "wait 0.5", "click TutorialButton", "wait 0.5");
            Assert.Equal("page1 tutorial1 tutorial1_text", Page());
            Run("click TutorialLeftButton");
            Assert.Equal("page4 tutorial4 tutorial4_text", Page());
            Run("click TutorialRightButton");
            Assert.Equal("page1 tutorial1 tutorial1_text", Page());
        }

        // MapComplete registers every alien (found and NEW on every collection page); ResetUserData clears them, the keys and the lives.
        [Fact]
        public void MapCompleteAndResetUserData()
        {
            Start("Home");
            PrefsUtility.SaveCipher("Tutorial", "done");
            AppManager.Instance.ConsumeLife(2);
            AppManager.Instance.MapComplete();
            Assert.All(AppSetting.AlienMasterList, m => Assert.True(AppManager.Instance.HasAlien(m.type)));
            Run("click MapButton", "wait 1.5");
            for (int page = 1; page <= 3; page++)
            {
                Assert.Null(Commands.Find("Question"));
                Assert.NotNull(Commands.Find("New"));
                Assert.Equal(Color.white, Commands.Find("Alien").GetComponent<Image>().color);
                if (page < 3) Run("click RightButton");
            }

            AppManager.Instance.ResetUserData();
            Assert.Equal(3, Life);
            Assert.DoesNotContain(AppSetting.AlienMasterList, m => AppManager.Instance.HasAlien(m.type));
            Assert.False(PrefsUtility.ExistKey("Tutorial"));
            Assert.False(PrefsUtility.ExistKey("Alien" + (int)AppSetting.AlienMasterList[0].type));
            Run("click LeftButton", "click LeftButton", "wait 0.1");
            Assert.Equal("heart_on heart_on heart_on", Hearts());
            Assert.Null(Commands.Find("New"));
            Assert.NotNull(Commands.Find("Question"));
        }
    }
}
