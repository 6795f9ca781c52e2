/*
 * Drives the game through player commands and checks the end-of-round share popups, the reward ad
 * buttons, the alien collection pages and the settings popup by reading scene objects, the save
 * and the printed Output. The GameTest base gives each test a fresh engine and save folder and
 * fails it on any printed error. Each test first seeds the save with PrefsUtility or SaveLife,
 * then starts a scene and alternates command lines with assertions. The helpers look objects up by
 * name through Commands.Find and read their Image, Text or Button components.
 */
using System;
using System.IO;
using Panel.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Panel.Tests
{
    public class MenuJobTests : GameTest
    {
        static int Life { get { return AppManager.Instance.GetLife(); } }

        static Image Img(string name) { return Commands.Find(name).GetComponent<Image>(); }

        static string Sprite(string name) { return Img(name).sprite.name; }

        /// <summary>
        /// Reads Button.enabled rather than interactable, because the ad tests expect the component
        /// itself to be switched off once lives are full.
        /// </summary>
        static bool AdEnabled { get { return Commands.Find("AdButton").GetComponent<Button>().enabled; } }

        /// <summary>
        /// Walks the cell's children with FindChild. A missing part gives null there, so
        /// .gameObject throws and fails the test instead of returning null.
        /// </summary>
        static GameObject Part(string cell, string part) { return Commands.Find(cell).transform.FindChild(part).gameObject; }

        static Image CellAlien(string cell) { return Part(cell, "Alien").GetComponent<Image>(); }

        static string Text(string name) { return Commands.Find(name).GetComponent<Text>().text; }

        /// <summary>
        /// Builds the exact line a share prints, so that Contains matches it whole. Each line break
        /// in the message becomes a backslash followed by an n, and the line ends with
        /// Environment.NewLine. For message "Hi" and image /d/ss.png the result is "Twitter share
        /// Hi image=/d/ss.png" plus a newline.
        /// </summary>
        static string Shared(string message, string image)
        {
            return "Twitter share " + message.Replace("\n", "\\n") + " image=" + image + Environment.NewLine;
        }

        // A round's end: the alien popup's share (no life), then the result popup's share (screenshot, +1 life).
        [Fact]
        public void SharesFromAlienAndResultPopups()
        {
            // The tutorial is marked done so it doesn't hold the round, and the save gets one
            // life. Starting straight at InGame is expected to leave that life in place until a
            // share adds one.
            PrefsUtility.SaveCipher("Tutorial", "done");
            SaveLife(1);
            Start("InGame");
            var svc = Get<PuzzleService>(UnityEngine.Object.FindObjectOfType<PuzzleController>(), "puzzleService");
            // the castle's neighbours lead nowhere (no chain); one alien brought home
            svc.GetPanelData(2, 1).type = svc.GetPanelData(2, 3).type = PanelType.Straight90;
            svc.GetPanelData(1, 2).type = svc.GetPanelData(3, 2).type = PanelType.Straight;
            // Yellow1 goes straight into the obtained list, so the round ends with an alien popup
            // whose tweet button can be clicked.
            svc.GetObtainAlien().Add(AlienType.Yellow1);
            // Waiting 66 seconds outlasts the 60-second round clock that the tutorial test reads
            // from GetGameTime and leaves time for the popup to open.
            Run("click 0", "wait 66", "click ObtainTweetButton");
            var ss = Application.persistentDataPath + "/ss.png";
            Assert.Contains(Shared(AppSetting.AlienTweet, ss), Output);
            Assert.True(File.Exists(ss));
            Assert.Equal(1, Life);

            Run("click ObtainOKButton", "wait 0.4", "click ResultShareButton", "wait 0.1");
            // The result share attaches its own screenshot, ssgame.png, rather than the alien
            // image ss.png.
            var shot = Application.persistentDataPath + "/ssgame.png";
            Assert.Contains(Shared(AppSetting.ScoreTweet, shot), Output);
            Assert.True(File.Exists(shot));
            // Only the result share adds a life: one before it, two after.
            Assert.Equal(2, Life);
        }

        // Reward ads: Tapjoy's on Home and on Map each grant a life; with Tapjoy failing, AppLovin's does.
        [Fact]
        public void RewardAdsOnHomeAndMapGrantLives()
        {
            // With one life saved there is room for exactly two ad rewards: Home brings it to two
            // and Map to three.
            SaveLife(1);
            Start("Home");
            Assert.True(AdEnabled);
            Run("click AdButton", "wait 0.2");
            Assert.Contains("Tapjoy VideoComplete", Output);
            Assert.Equal(2, Life);

            Run("click MapButton", "wait 1.5", "click AdButton", "wait 0.2");
            Assert.Equal("Map", Scene);
            Assert.Equal(3, Life);
            // At three lives the ad button is expected to be switched off.
            Assert.False(AdEnabled);

            // Written before Restart, which resets the engine but keeps this save folder, so the
            // restarted Map scene starts at two lives.
            SaveLife(2);
            // The flag is cleared in finally, before the click, so the test relies on it being
            // read while Map starts. Clearing it also keeps it from reaching later tests, which
            // run one at a time.
            Environment.SetEnvironmentVariable("PANEL_TAPJOY_FAIL", "1");
            try { Restart("Map"); }
            finally { Environment.SetEnvironmentVariable("PANEL_TAPJOY_FAIL", null); }
            Assert.True(AdEnabled);
            Run("click AdButton", "wait 0.2");
            Assert.Contains("AppLovin HIDDENREWARDED -> MapView", Output);
            Assert.Equal(3, Life);
        }

        // Collection: pages and end arrows, found and unknown cells, NEW cleared and saved in the detail, its share, the rarity hint.
        [Fact]
        public void CollectionPagesCellsAndDetail()
        {
            SaveLife(3);
            // A found alien still flagged new. Opening its detail is expected to rewrite the flag
            // from y to n.
            PrefsUtility.SaveCipher("Alien1", "y");
            Start("Map");
            // Page 1 has no left arrow, and the last page has no right arrow.
            Assert.Null(Commands.Find("LeftButton"));
            Assert.Equal("1/3", Sprite("Page") + "/" + Sprite("MaxPage"));
            Assert.Equal("Yellow2", CellAlien("Cell2").sprite.name);
            Assert.Equal(Color.white, CellAlien("Cell2").color);
            Assert.False(Part("Cell2", "Question").activeSelf);
            Assert.True(Part("Cell2", "New").activeSelf);
            // Cell1 has no save key, so it is expected to show as unknown: a black silhouette, a
            // question mark and no NEW.
            Assert.Equal(Color.black, CellAlien("Cell1").color);
            Assert.True(Part("Cell1", "Question").activeSelf);
            Assert.False(Part("Cell1", "New").activeSelf);

            Run("click Cell2", "wait 0.4");
            Assert.Equal(AlienMaster.Yellow2.name, Text("DetailName"));
            Assert.False(Part("Cell2", "New").activeSelf);
            Assert.Equal("n", PrefsUtility.LoadCipher("Alien1"));
            Run("click DetailTweetButton");
            var ss = Application.persistentDataPath + "/ss.png";
            Assert.Contains(Shared(AppSetting.AlienTweet, ss), Output);
            Assert.True(File.Exists(ss));

            Run("click DetailCloseButton", "wait 0.4", "click Cell1", "wait 0.4");
            // An unknown alien's name shows as full-width question marks, its text carries the
            // hint for its rarity, and it has no share button.
            Assert.Equal("？？？？？？？", Text("DetailName"));
            Assert.Contains(PuzzleSetting.DisappearText[AlienRarity.C], Text("DetailText"));
            Assert.Null(Commands.Find("DetailTweetButton"));

            Run("click DetailCloseButton", "wait 0.4", "click RightButton");
            Assert.NotNull(Commands.Find("LeftButton"));
            Assert.Equal("2/3", Sprite("Page") + "/" + Sprite("MaxPage"));
            Run("click RightButton");
            Assert.Null(Commands.Find("RightButton"));
            Assert.Equal("3", Sprite("Page"));
            // The last page stops at Cell6.
            Assert.Equal("Sakana2", CellAlien("Cell6").sprite.name);
            Assert.Null(Commands.Find("Cell7"));
        }

        // Settings from Home: BGM and SE off kept across a restart and back on; the credit address; the tutorial; OK closes.
        [Fact]
        public void SettingsTogglesCreditTutorialAndOK()
        {
            Start("Home");
            Run("click SettingButton", "wait 0.4", "click BGMButton", "click SEButton");
            // After one click each, both button sprites read off and BGM_Home is not listed as
            // playing.
            Assert.Equal("off off", Sprite("BGMButton") + " " + Sprite("SEButton"));
            Assert.DoesNotContain("playing BGM_Home", Commands.Show());

            // Restart keeps the save folder, so both settings are expected to come back off.
            Restart("Home");
            Assert.False(SoundManager.Instance.IsBGM);
            Assert.False(SoundManager.Instance.IsSE);
            Assert.DoesNotContain("playing BGM_Home", Commands.Show());
            Run("click SettingButton", "wait 0.4");
            Assert.Equal("off off", Sprite("BGMButton") + " " + Sprite("SEButton"));
            // Clicking again turns both back on, and BGM_Home plays once more.
            Run("click BGMButton", "click SEButton");
            Assert.Equal("on on", Sprite("BGMButton") + " " + Sprite("SEButton"));
            Assert.True(SoundManager.Instance.IsBGM && SoundManager.Instance.IsSE);
            Assert.Contains("playing BGM_Home", Commands.Show());

            Run("click CreditButton");
            Assert.Contains("OpenURL https://agreement.example/p2016c02/license.html", Output);
            Run("click TutorialButton", "wait 0.4");
            Assert.NotNull(Commands.Find("Tutorial1_4(Clone)"));
            // OK closes the tutorial opened from settings; the settings popup's own OK then closes
            // it.
            Run("click TutorialOKButton", "wait 0.4");
            Assert.Null(Commands.Find("Tutorial1_4(Clone)"));
            Run("click SettingOKButton", "wait 0.4");
            Assert.Null(Commands.Find("Setting(Clone)"));
        }
    }
}
