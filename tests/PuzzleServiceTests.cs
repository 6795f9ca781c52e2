/*
 * Tests PuzzleService on its own, with no scene. Each test builds a 5 by 5 board from a seeded
 * UnityEngine.Random and overwrites panel types to fix a known layout. It then drives Rotate, the
 * turn and game timers and the two reset calls, and checks connect flags, panel states, combo,
 * scores and an alien's walk. Board gives a layout with no chain around the castle at (2,2), and
 * Joined turns (3,2) once to make the castle–(3,2)–(4,2) chain most tests start from. Where the
 * outcome depends on the panels dealt after a clear, tests loop over seeds and accept either
 * result.
 */
using System.Linq;
using Xunit;
using static Panel.PanelType;

namespace Panel.Tests
{
	public class PuzzleServiceTests
	{
		/// <summary>
		/// Indices into a panel's four connect flags. For example, { false, false, false, true }
		/// means joined on the left only.
		/// </summary>
		const int Top = 0, Right = 1, Bottom = 2, Left = 3;

		// Every panel but the castle is an L1Junction (top–left), so no two of them meet; the castle's
		// right and bottom neighbours turn away from it: no chain anywhere.
		static PuzzleService Board(int seed = 1)
		{
			// Set before the constructor so each seed deals the same board, and the same refills,
			// on every run.
			UnityEngine.Random.seed = seed;
			var s = new PuzzleService();
			for (int y = 0; y < 5; y++)
				for (int x = 0; x < 5; x++)
				{
					var p = s.GetPanelData(x, y);
					// The castle is kept as dealt, and every other panel is reset to Normal so no
					// leftover state counts.
					if (p.type != Castle) { p.type = L1Junction; p.state = PanelState.Normal; }
				}
			// Straight here runs top to bottom, so it misses the castle on its left; one Right
			// turn gives Straight90 and joins it.
			s.GetPanelData(3, 2).type = Straight;
			s.GetPanelData(2, 3).type = L1Junction180;
			return s;
		}

		// The castle–(3,2)–(4,2) chain, formed by turning (3,2) to Straight90.
		static PuzzleService Joined(int seed = 1)
		{
			var s = Board(seed);
			// Rotate answers true only when the turn forms a new chain; breaking one or re-joining
			// answers false.
			Assert.True(s.Rotate(3, 2, RotateType.Right));
			return s;
		}

		/// <summary>
		/// Per-alien scores of everything brought home, since a clear's score includes them
		/// alongside the lost panels.
		/// </summary>
		static int AlienScore(PuzzleService s) => s.GetObtainAlien().Sum(a => PanelUtility.GetScore(a));

		[Fact]
		public void ANewBoardHasNoChain()
		{
			// Across 20 seeds, no freshly dealt board may start with a chain, a route or a combo.
			for (int seed = 0; seed < 20; seed++)
			{
				UnityEngine.Random.seed = seed;
				var s = new PuzzleService();
				Assert.False(s.Chain());
				Assert.False(s.HasRoute());
				Assert.Equal(0, s.GetCombo());
			}
		}

		[Fact]
		public void ARotationJoiningTheCastleRaisesTheComboAndARotationBackBreaksTheChain()
		{
			var s = Joined();
			Assert.Equal(1, s.GetCombo());
			Assert.Equal(1, s.GetMaxCombo());
			// Forming a chain starts the turn clock at full TurnTime.
			Assert.Equal(PuzzleSetting.TurnTime, s.GetTurnTime());
			Assert.True(s.GetPanelData(2, 2).connect[Right]);
			Assert.True(s.GetPanelData(3, 2).connect[Left]);
			Assert.Equal(ConnectType.Straight, s.GetPanelData(3, 2).GetConnectType());
			Assert.Equal(PanelState.Chain, s.GetPanelData(2, 2).state);
			Assert.Equal(PanelState.Chain, s.GetPanelData(3, 2).state);

			// Turning back breaks the route, but MaxCombo keeps the peak of 1.
			Assert.False(s.Rotate(3, 2, RotateType.Left));
			Assert.False(s.HasRoute());
			Assert.False(s.GetPanelData(2, 2).connect[Right]);
			Assert.Equal(PanelState.Normal, s.GetPanelData(3, 2).state);
			Assert.Equal(1, s.GetMaxCombo());
		}

		[Fact]
		public void ANodeTurnedAwayAndBackCountsAgainOnlyAfterTheClear()
		{
			var s = Joined();
			s.DecreaseTurnTime(1f);
			Assert.False(s.Rotate(3, 2, RotateType.Left));
			// Turning away and back within the same turn keeps the panel in Chain without counting
			// it again or refilling the clock.
			Assert.False(s.Rotate(3, 2, RotateType.Right));
			Assert.Equal(PanelState.Chain, s.GetPanelData(3, 2).state);
			Assert.Equal(1, s.GetCombo());
			Assert.Equal(PuzzleSetting.TurnTime - 1f, s.GetTurnTime());

			// The clock stood at TurnTime - 1, so taking 5 more runs it out.
			Assert.True(s.DecreaseTurnTime(5f));
			Assert.False(s.ResetLost());
			// With seed 1 the refill forms no route, so the combo dropped to 0; joining (3,2) by
			// hand then counts as combo 1 again.
			s.GetPanelData(3, 2).type = Straight90;
			Assert.True(s.Chain());
			Assert.Equal(1, s.GetCombo());
		}

		[Fact]
		public void APanelMetOnOneSideOnlyJoinsOnThatSide()
		{
			var s = Joined();
			var end = s.GetPanelData(4, 2); // its left meets (3,2); its top meets (4,1), which has no bottom
			Assert.Equal(new[] { false, false, false, true }, end.connect);
			Assert.Equal(PanelState.Chain, end.state);
			// One joined side is no connection shape, yet the panel still joins the chain.
			Assert.Equal(ConnectType.None, end.GetConnectType());
			Assert.Equal(PanelState.Normal, s.GetPanelData(4, 1).state);
			Assert.False(s.GetPanelData(2, 2).connect[Top]); // (2,1) has no bottom
		}

		[Fact]
		public void TheL2JunctionsTwoCurvesAreTwoNodes()
		{
			var s = Board();
			s.GetPanelData(3, 2).type = L2Junction; // top–left and right–bottom
			Assert.True(s.Chain());
			// Only the top–left curve meets the castle, so just the left flag is set and (4,2),
			// beyond the other curve, stays Normal.
			Assert.Equal(new[] { false, false, false, true }, s.GetPanelData(3, 2).connect);
			Assert.Equal(PanelState.Normal, s.GetPanelData(4, 2).state);

			// (2,3) turns to top–right: castle → (2,3) → (3,3) → the right–bottom curve of (3,2) → (4,2)
			Assert.True(s.Rotate(2, 3, RotateType.Left));
			// The first Chain call counted one, and this new route through the other curve brings
			// the combo to two.
			Assert.Equal(2, s.GetCombo());
			// Left comes from the first curve; right and bottom come from the right–bottom curve.
			Assert.Equal(new[] { false, true, true, true }, s.GetPanelData(3, 2).connect);
			Assert.Equal(PanelState.Chain, s.GetPanelData(4, 2).state);
		}

		[Fact]
		public void TheTurnTimeRunningOutAnswersTrueOnce()
		{
			var s = Joined();
			// Together these put TurnTime above 1 and at most 6: after 1 it still runs, and after
			// 5 more it ends and clamps to 0.
			Assert.False(s.DecreaseTurnTime(1f));
			Assert.True(s.DecreaseTurnTime(5f));
			Assert.Equal(0f, s.GetTurnTime());
			// Once the clock is at zero, a further decrement answers false, so expiry is reported
			// once.
			Assert.False(s.DecreaseTurnTime(1f));
			s.DecreaseGameTime(100f);
			Assert.Equal(0f, s.GetGameTime());
		}

		[Fact]
		public void ResetLostClearsTheChainAndEndsTheComboUnlessANewOneForms()
		{
			bool ended = false, chained = false;
			for (int seed = 0; seed < 30; seed++)
			{
				var s = Joined(seed);
				s.DecreaseTurnTime(5f);
				// A clear of (3,2) and (4,2): whether the dealt refill forms a new route decides
				// the rest. A new route counts as combo 2 with a full clock; otherwise the combo
				// and clock drop to 0.
				bool again = s.ResetLost();
				Assert.All(new[] { s.GetPanelData(3, 2), s.GetPanelData(4, 2) },
					p => Assert.Contains(p.state, new[] { PanelState.Lost, PanelState.LostChain }));
				Assert.Equal(Castle, s.GetPanelData(2, 2).type);
				Assert.Equal(2, s.GetMaxLost());
				// Two lost panels plus any aliens the clear brought home, for example 2 ×
				// LostPanelScore with no aliens.
				Assert.Equal(2 * PuzzleSetting.LostPanelScore + AlienScore(s), s.GetScore());
				Assert.Equal(again, s.HasRoute());
				Assert.Equal(again ? 2 : 0, s.GetCombo());
				Assert.Equal(again ? PuzzleSetting.TurnTime : 0f, s.GetTurnTime());
				ended |= !again;
				chained |= again;
			}
			// Across 30 seeds, both outcomes must appear so both branches are exercised.
			Assert.True(ended && chained);
		}

		[Fact]
		public void ResetContinueClearsAStandingChainAndKeepsTheTurnRunning()
		{
			var none = Board();
			// With no chain standing, ResetContinue answers false and leaves every panel as it
			// was.
			Assert.False(none.ResetContinue());
			Assert.Equal(0, none.GetMaxLost());
			Assert.Equal(Straight, none.GetPanelData(3, 2).type);
			Assert.Equal(PanelState.Normal, none.GetPanelData(3, 2).state);

			for (int seed = 0; seed < 30; seed++)
			{
				var s = Joined(seed);
				s.DecreaseTurnTime(1f);
				bool again = s.ResetContinue();
				Assert.Equal(2, s.GetMaxLost());
				Assert.Contains(s.GetPanelData(3, 2).state, new[] { PanelState.Lost, PanelState.LostChain });
				// Unlike ResetLost, a clear mid-turn without a new route keeps combo 1 and the
				// clock at TurnTime - 1.
				Assert.Equal(again ? 2 : 1, s.GetCombo());
				Assert.Equal(again ? PuzzleSetting.TurnTime : PuzzleSetting.TurnTime - 1f, s.GetTurnTime());
			}
		}

		[Fact]
		public void AnAlienWalksFromItsMassToTheCastleAndCountsOnce()
		{
			var s = Board();
			var p = s.GetPanelData(4, 1);
			p.type = L1Junction90; // bottom–left: down into (4,2), then left to the castle
			p.alien = AlienState.Wait;
			p.alienType = AlienType.Yellow1;
			// The alien waits on (4,1), and its stack records that mass and fills in its path once
			// it walks.
			var stack = new AlienStack { mass = new MassData(4, 1), alien = AlienType.Yellow1 };
			s.GetAlienStack().Add(stack);

			Assert.True(s.Rotate(3, 2, RotateType.Right));
			Assert.Equal(1, s.GetAlien());
			Assert.Contains(AlienType.Yellow1, s.GetObtainAlien());
			Assert.Equal(PanelUtility.GetScore(AlienType.Yellow1), s.GetScore());
			var path = stack.path.Select(a => $"{a.massData.x}{a.massData.y}{a.pivot}{a.rotate}");
			// Each entry is x, y, pivot and rotate: the alien leaves (4,1) turning at its bottom,
			// then enters (4,2) and (3,2) from the left and ends at the castle centre.
			Assert.Equal(new[] { "41CenterNone", "41BottomRight", "42LeftNone", "32LeftNone", "22CenterNone" }, path);

			s.Rotate(3, 2, RotateType.Left);
			Assert.False(s.Rotate(3, 2, RotateType.Right)); // a re-join is no new chain
			Assert.Equal(1, s.GetAlien());
			s.ResetContinue(); // its panel is cleared before it walked home: it stays, not counted again
			Assert.Equal(AlienType.Yellow1, s.GetPanelData(4, 1).alienType);
			Assert.Equal(AlienState.Wait, s.GetPanelData(4, 1).alien);
			Assert.Contains(stack, s.GetAlienStack());
			// GetAlien counts only stacks that have a path, which is why the waiting alien is not
			// counted twice.
			Assert.Equal(s.GetAlienStack().Count(a => a.path != null), s.GetAlien());
		}
	}
}
