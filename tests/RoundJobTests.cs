using System.Collections.Generic;
using System.Linq;
using Panel.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Panel.PanelType;

namespace Panel.Tests
{
    public class RoundJobTests : GameTest
    {
        // InGame without the tutorial; every panel but the castle an L1Junction, (1,2) and (3,2)
        // Straight, (2,3) turned away: no chain until (1,2) or (3,2) is turned. Seed 86: clearing
        // (1,2),(3,2),(4,2) at combo 2, then (3,2),(4,2) at combo 1, draws no new chain.
        static PuzzleService Round()
        {
            PrefsUtility.SaveCipher("Tutorial", "done");
            Start("InGame");
            var s = Service();
            for (int i = 0; i < 25; i++)
                if (i != 12) s.GetPanelData(i % 5, i / 5).type = L1Junction;
            s.GetPanelData(1, 2).type = s.GetPanelData(3, 2).type = Straight;
            s.GetPanelData(2, 3).type = L1Junction180;
            UnityEngine.Random.seed = 86;
            return s;
        }

        static PuzzleService Service()
        {
            return Get<PuzzleService>(UnityEngine.Object.FindObjectOfType<PuzzleController>(), "puzzleService");
        }

        // Starts the clocks with a tap on the castle (no chain), runs the game time out and waits for the result buttons.
        static void EndRound()
        {
            Run("click 12");
            Service().DecreaseGameTime(60f);
            Run("wait 5.5");
        }

        // A number display's digits (hidden leading ones skipped).
        static int Shown(string name)
        {
            var t = Commands.Find(name).transform;
            var n = "";
            for (int i = 0; i < t.childCount; i++)
            {
                var d = t.GetChild(i);
                var img = d.GetComponent<Image>();
                if (!d.name.StartsWith("Digit") || img != null && img.color == Color.clear) continue;
                n = (img != null ? img.sprite : d.GetComponent<SpriteRenderer>().sprite).name + n;
            }
            return int.Parse(n);
        }

        static void Alien(PuzzleService s, int x, AlienType type)
        {
            var p = s.GetPanelData(x, 2);
            p.alien = AlienState.Prepare;
            p.alienType = type;
            s.GetAlienStack().Add(new AlienStack { mass = new MassData(x, 2), alien = type });
        }

        static float Z(int mass) { return Commands.Find(mass.ToString()).transform.localEulerAngles.z; }

        static int Turned(float z0, int mass) { return (Mathf.RoundToInt(Z(mass) - z0) + 540) % 360 - 180; }

        static int[] Lost()
        {
            return Enumerable.Range(0, 25).Where(i => Commands.Find(i.ToString()).transform.FindChild("lostParticle").GetComponent<ParticleSystem>().isPlaying).ToArray();
        }

        // A tap turns right, drags by direction; chains raise the combo; the turn time and a castle tap clear and score.
        [Fact]
        public void ARound()
        {
            var s = Round();
            float z0 = Z(0), z1 = Z(1), z2 = Z(2);
            Run("click 0", "drag 241 798 180 798", "drag 360 798 420 798", "wait 0.3");
            Assert.Equal(new[] { L1Junction270, L1Junction90, L1Junction270 }, new[] { s.GetPanelData(0, 0).type, s.GetPanelData(1, 0).type, s.GetPanelData(2, 0).type });
            Assert.Equal(new[] { -90, 90, -90 }, new[] { Turned(z0, 0), Turned(z1, 1), Turned(z2, 2) });

            Run("click 13");
            Assert.Equal(1, Shown("Combo"));
            Run("click 11", "wait 2.9");
            Assert.Equal(2, Shown("Combo"));
            Assert.Equal(0, Shown("Score"));
            Assert.Empty(Lost());
            Run("wait 0.2");
            Assert.Equal(new[] { 11, 13, 14 }, Lost());
            Assert.Equal(60, Shown("Score"));
            Assert.Equal(0, Shown("Combo"));

            Run("wait 0.5");
            s.GetPanelData(1, 2).type = s.GetPanelData(4, 2).type = L1Junction;
            s.GetPanelData(3, 2).type = Straight;
            Run("click 13", "click 12", "wait 0.1");
            Assert.Equal(80, Shown("Score"));
        }

        // The end registers new aliens, applies the bonus, saves the high score, reveals the figures, one popup per new alien.
        [Fact]
        public void RoundEnd()
        {
            var s = Round();
            AppManager.Instance.RegisterAlien(AlienType.Ocha2);
            Alien(s, 1, AlienType.Yellow1);
            Alien(s, 3, AlienType.ZZZ2);
            Alien(s, 4, AlienType.Ocha2);
            Run("wait 0.1", "click 13", "click 11", "wait 60.5");
            Assert.Null(Commands.Find("HighScore"));
            Assert.False(Commands.Find("ResultOKButton").GetComponent<Button>().enabled);
            Assert.True(AppManager.Instance.HasAlien(AlienType.ZZZ2) && AppManager.Instance.HasAlien(AlienType.Yellow1));
            Assert.Equal(121, AppManager.Instance.GetAlienBonus());
            // (3000 + 3000 + 100 + 3 lost × 10 × combo 2) × 121%
            Assert.Equal("7453", PrefsUtility.LoadCipher("HighScore"));

            Run("wait 5");
            Assert.Equal(new[] { 3, 2, 3, 7453, 7453 }, new[] { "Lost", "MaxCombo", "Aliens", "Score", "HighScore" }.Select(Shown));
            Assert.True(Commands.Find("ResultOKButton").GetComponent<Button>().enabled);
            foreach (var a in new[] { "ZZZ2", "Yellow1" })
            {
                Run("wait 0.3");
                Assert.Equal(a, Commands.Find("ObtainAlien").GetComponent<Image>().sprite.name);
                Run("click ObtainOKButton", "wait 0.3");
            }
            Assert.Null(Commands.Find("ObtainOKButton"));

            // Opened again on the same popup: the buttons come back on and the obtain popup shows.
            var obtain = new List<AlienObtainData> { new AlienObtainData { type = AlienType.Ocha2 } };
            UnityEngine.Object.FindObjectOfType<ResultPopupController>().Open(3, 2, 3, 7453, 7453, false, AlienBonus.LV2, obtain);
            Assert.False(Commands.Find("ResultOKButton").GetComponent<Button>().enabled);
            Run("wait 5.5");
            Assert.True(Commands.Find("ResultOKButton").GetComponent<Button>().enabled);
            Assert.NotNull(Commands.Find("ObtainOKButton"));
        }

        // Retry spends a life and goes through Retry to a new round; with no lives a rewarded ad plays first; OK goes Home with an interstitial.
        [Fact]
        public void ResultButtons()
        {
            PrefsUtility.SaveCipher("Tutorial", "done");
            Start("InGame");
            foreach (var life in new[] { 2, 0 })
            {
                EndRound();
                if (life == 0) AppManager.Instance.ConsumeLife(2);
                Run("click ResultRetryButton");
                Assert.Equal(life == 0, Output.Contains("Tapjoy ShowContent PanelReward"));
                Run("wait 0.7");
                Assert.Equal("Retry", Scene);
                Run("wait 1");
                Assert.Equal("InGame", Scene);
                Assert.Null(Commands.Find("ResultOKButton"));
                Assert.Equal(life, AppManager.Instance.GetLife());
            }
            Assert.Contains("Tapjoy VideoComplete PanelReward", Output);
            EndRound();
            Run("click ResultOKButton", "wait 1.5");
            Assert.Equal("Home", Scene);
            Assert.Contains("AMoAd ShowInterstitialAd", Output);
        }
    }
}
