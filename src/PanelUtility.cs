/*
 * Random draws and alien lookups for the puzzle. Panel and alien draws share one scheme: pick a
 * random integer, walk a PuzzleSetting table and return the first key whose value is above it.
 * Each table therefore reads as rising cumulative thresholds, and it must reach past the draw's
 * range or a PuzzleException is thrown. An alien draw chains two such tables: the combo count
 * chooses a rarity table, and the rarity chooses a type table. Rarity and score lookups go through
 * the alien master list in AppSetting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Panel
{
    /// <summary>
    /// パネルユーティリティ
    /// </summary>
    public static class PanelUtility
    {

        /// <summary>
        /// パネルタイプ抽選
        /// </summary>
        /// <returns>パネルタイプ</returns>
        public static PanelType DrawPanel()
        {
            //ランダムな値を取得
            int randomInt = UnityEngine.Random.Range(0, 8750);

            //パネルの抽選テーブルからパネルタイプを取り出す
            foreach (var panelProb in PuzzleSetting.PanelProbabTable)
            {
                // Example: if the first two thresholds were 1000 and 2500, a draw of 1200 skips
                // the first entry and returns the second, giving that entry a chance of 1500 in
                // 8750.
                if (randomInt < panelProb.Value)
                {
                    return panelProb.Key;
                }
            }

            // Reached only when the draw is not below any threshold, that is when the last
            // threshold is under 8750.
            throw new PuzzleException();
        }

        /// <summary>
        /// エイリアン抽選
        /// </summary>
        /// <param name="combo">コンボ数</param>
        /// <returns>エイリアンタイプ</returns>
        public static AlienType DrawAlien(int combo)
        {
            AlienRarity rarity = GetAlienRarity(combo);
            return GetAlien(rarity);
        }

        /// <summary>
        /// エイリアンレアリティ抽選
        /// </summary>
        /// <param name="combo"></param>
        /// <returns></returns>
        private static AlienRarity GetAlienRarity(int combo)
        {
            //コンボに合わせたテーブルを取得する
            var probTable = GetAlienProbTable(combo);
            // Draws 0 to 9999, so rarity thresholds are counted out of 10000.
            int random = UnityEngine.Random.Range(0, 10000);

            foreach(var rankTable in probTable)
            {
                if(random < rankTable.Value)
                {
                    return rankTable.Key;
                }
            }

            throw new PuzzleException();
        }

        /// <summary>
        /// コンボ数からエイリアン抽選テーブルを取得する
        /// </summary>
        /// <param name="combo">コンボ数</param>
        /// <returns>エイリアン抽選テーブル</returns>
        private static Dictionary<AlienRarity, int> GetAlienProbTable(int combo)
        {
            // Combo bands 0–19, 20–39, 40–59 and 60–69 each have their own table; everything else,
            // including 70 and above and any negative value, uses the last table.
            if(0 <= combo && combo <= 19)
            {
                return PuzzleSetting.AlienProbTable1_19;
            }
            else if(20 <= combo && combo <= 39)
            {
                return PuzzleSetting.AlienProbTable20_39;
            }
            else if(40 <= combo && combo <= 59)
            {
                return PuzzleSetting.AlienProbTable40_59;
            }
            else if(60 <= combo && combo <= 69)
            {
                return PuzzleSetting.AlienProbTable60_69;
            }
            else
            {
                return PuzzleSetting.AlienProbTable70_;
            }
        }

        /// <summary>
        /// エイリアン抽選
        /// </summary>
        /// <param name="rarity">レアリティ</param>
        /// <returns></returns>
        private static AlienType GetAlien(AlienRarity rarity)
        {
            Dictionary<AlienType, int> probTable = null;

            // Rarity None, or any value without a case, leaves the table null.
            switch (rarity)
            {
                case AlienRarity.C:
                    //Cランクテーブルを取り出す
                    probTable = PuzzleSetting.RankCProbTable;
                    break;
                case AlienRarity.B:
                    //Bランクテーブルを取り出す
                    probTable = PuzzleSetting.RankBProbTable;
                    break;
                case AlienRarity.A:
                    //Aランクテーブルを取り出す
                    probTable = PuzzleSetting.RankAProbTable;
                    break;
                case AlienRarity.S:
                    //Sランクテーブルを取り出す
                    probTable = PuzzleSetting.RankSProbTable;
                    break;
                case AlienRarity.SS:
                    //SSランクテーブルを取り出す
                    probTable = PuzzleSetting.RankSSProbTable;
                    break;
            }

            //レアリティテーブルが無かったらNone
            if (probTable == null)
            {
                return AlienType.None;
            }

            //ランダム値取得
            int random = UnityEngine.Random.Range(0, 100);

            //ランダムにエイリアンを返す
            foreach (var alienProb in probTable)
            {
                // Type thresholds are counted out of 100 because the draw runs from 0 to 99.
                if (random < alienProb.Value)
                {
                    return alienProb.Key;
                }
            }

            throw new PuzzleException();
        }

        /// <summary>
        /// レアリティ取得
        /// </summary>
        /// <param name="type">エイリアンの種類</param>
        /// <returns>エイリアンのレアリティ</returns>
        public static AlienRarity GetRarity(AlienType type)
        {
            AlienMData alien = GetAlienMData(type);
            return alien.rarity;
        }

        /// <summary>
        /// エイリアンタイプからエイリアンのマスターデータを取得する
        /// </summary>
        /// <param name="type">エイリアンの種類</param>
        /// <returns>エイリアンのマスターデータ</returns>
        public static AlienMData GetAlienMData(AlienType type)
        {
            // Linear search of the master list that skips empty slots; the first entry of the type
            // wins.
            for(int i=0; i<AppSetting.AlienMasterList.Count; i++)
            {
                var alien = AppSetting.AlienMasterList[i];
                if(alien == null)
                {
                    continue;
                }

                if(alien.type == type)
                {
                    return alien;//発見出来たら返す
                }
            }

            // A type absent from the master list throws ArgumentException, and GetRarity, GetScore
            // and the alien bonus pass it on.
            throw new ArgumentException();
        }

        /// <summary>
        /// スコア取得
        /// </summary>
        /// <param name="type">エイリアンの種類</param>
        /// <returns>得られるスコア</returns>
        public static int GetScore(AlienType type)
        {
            var rarity = GetRarity(type);
            // The rarity must be a key in the score table, or the dictionary indexer throws
            // KeyNotFoundException.
            return PuzzleSetting.AlienScore[rarity];
        }

    }
}
