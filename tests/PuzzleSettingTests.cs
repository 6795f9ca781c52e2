/*
 * Checks the game's draw tables, each mapping a key to a cumulative upper bound: values must start
 * above zero, rise strictly and end exactly at the range the table is drawn over. The panel table
 * must hold every panel type except None and Castle. Each alien rarity table must hold exactly the
 * master list's aliens of that rarity, and each rarity needs a positive score and a non-empty
 * disappear text.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Panel.Tests
{
	public class PuzzleSettingTests
	{
		/// <summary>
		/// Bounds 30, 70, 100 pass for range 100. Bounds 30, 30, 100 fail the strict rise, and 30,
		/// 70, 90 fail the final equality.
		/// </summary>
		static void AssertCovers<T>(Dictionary<T, int> table, int range)
		{
			var bounds = table.Values.ToList();
			Assert.True(bounds[0] > 0);
			for (int i = 1; i < bounds.Count; i++) Assert.True(bounds[i] > bounds[i - 1]);
			Assert.Equal(range, bounds.Last());
		}

		[Fact]
		public void EveryTableCoversItsDrawRange()
		{
			AssertCovers(PuzzleSetting.PanelProbabTable, 8750);
			var drawable = ((PanelType[])System.Enum.GetValues(typeof(PanelType))).Where(t => t != PanelType.None && t != PanelType.Castle);
			Assert.Equal(drawable.OrderBy(t => t), PuzzleSetting.PanelProbabTable.Keys.OrderBy(t => t));
			foreach (var table in new[] { PuzzleSetting.AlienProbTable1_19, PuzzleSetting.AlienProbTable20_39,
				PuzzleSetting.AlienProbTable40_59, PuzzleSetting.AlienProbTable60_69, PuzzleSetting.AlienProbTable70_ })
				AssertCovers(table, 10000);
		}

		[Fact]
		public void EveryAlienCanBeDrawnFromItsRanksTable()
		{
			var ranks = new Dictionary<AlienRarity, Dictionary<AlienType, int>> {
				{ AlienRarity.C, PuzzleSetting.RankCProbTable }, { AlienRarity.B, PuzzleSetting.RankBProbTable },
				{ AlienRarity.A, PuzzleSetting.RankAProbTable }, { AlienRarity.S, PuzzleSetting.RankSProbTable },
				{ AlienRarity.SS, PuzzleSetting.RankSSProbTable } };
			foreach (var rank in ranks)
			{
				AssertCovers(rank.Value, 100);
				var members = AppSetting.AlienMasterList.Where(m => m.rarity == rank.Key).Select(m => m.type);
				Assert.Equal(members.OrderBy(t => t), rank.Value.Keys.OrderBy(t => t));
				Assert.True(PuzzleSetting.AlienScore[rank.Key] > 0);
				Assert.False(string.IsNullOrEmpty(PuzzleSetting.DisappearText[rank.Key]));
			}
			// The per-rank key checks already match each table to one rarity, so equal totals mean
			// no master entry has a rarity outside these five.
			Assert.Equal(AppSetting.AlienMasterList.Count, ranks.Values.Sum(t => t.Count));
		}
	}
}
