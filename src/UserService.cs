/*
 * Player data held in memory and mirrored to encrypted preferences: a life count between zero and
 * AppSetting.MaxLife, the time recovery is measured from, and the owned aliens. Life recovers by
 * one for each full AppSetting.RecoverySecond since that time, and the time then advances by the
 * seconds spent, so any partial period is kept. While life is full the time is pinned to now, so
 * the countdown starts only when life drops. Every life change is saved at once under two keys.
 * Each owned alien has its own key holding only its new flag, and loading scans all alien kinds
 * for those keys.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Panel
{
    /// <summary>
    /// ユーザーサービス
    /// </summary>
    public class UserService : IUserService
    {
        /// <summary>
        /// ユーザーデータ
        /// </summary>
        private UserData userData;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UserService()
        {
            // A save needs both the life key and the time key; alien keys alone do not count.
            if(!ExistSaveData())
            {
                userData = new UserData();
                // A fresh record writes only its life and time; no alien keys exist yet.
                SaveLifeInStorage();
            }
            else
            {
                try
                {
                    userData = LoadSaveData();
                }
                catch (Exception)
                {
                    // Any failure while loading, such as an unparsable number or date, falls back
                    // to a full reset of all preferences.
                    ResetUserData();
                }
            }
            
        }

        /// <summary>
        /// 現在のライフ取得
        /// </summary>
        /// <returns>現在のライフ</returns>
        public int GetCurrentLife()
        {
            return userData.life;
        }

        /// <summary>
        /// メモリ内のライフ更新
        /// </summary>
        public void UpdateLifeInMemory()
        {
            // At full life no recovery is counted; keeping the time at now means the first point
            // after a later drop takes a whole period.
            if(GetCurrentLife() >= AppSetting.MaxLife)
            {
                //最大ライフなら
                //時刻を更新し続ける
                userData.lastUpdateTime = DateTime.Now;
                return;
            }

            //回復量を取得
            int recoveryAmount = GetRecoveryAmount();
            // Less than one full period gives no recovery, and so does a clock set back far enough
            // to make elapsed time negative.
            if (recoveryAmount <= 0)
            {
                //回復なし
                return;
            }

            //回復
            userData.life = ClampLife(GetCurrentLife() + recoveryAmount);

            //回復していた場合
            if(userData.life >= AppSetting.MaxLife)
            {
                //時刻を更新し続ける
                userData.lastUpdateTime = DateTime.Now;
            }
            else
            {
                //回復させた時間を積み上げる
                int recoverySecond = AppSetting.RecoverySecond * recoveryAmount;
                // Example with RecoverySecond 300: 700 seconds elapsed give 2 points and move the
                // time forward 600 seconds, so the remaining 100 seconds count toward the next
                // point.
                userData.lastUpdateTime = userData.lastUpdateTime.AddSeconds(recoverySecond);
            }

            

            // Reached only when life actually rose, so frames without recovery write nothing.
            SaveLifeInStorage();
        }

        /// <summary>
        /// ライフ回復
        /// </summary>
        /// <param name="amount">回復量</param>
        public void RecoveryLife(int amount)
        {
            // Below the maximum the time is left alone, so a running partial period carries on.
            userData.life = ClampLife(userData.life + amount);

            //ライフが最大なら, または新しく最大ライフになるなら時間を毎回更新
            if(userData.life >= AppSetting.MaxLife)
            {
                //時刻を更新
                userData.lastUpdateTime = DateTime.Now;
            }

            //セーブロード
            SaveLifeInStorage();
        }

        /// <summary>
        /// ライフを消費
        /// </summary>
        /// <param name="amount">消費量</param>
        public void ConsumeLife(int amount)
        {
            //ライフが最大なら
            if (userData.life >= AppSetting.MaxLife)
            {
                //時刻を更新
                userData.lastUpdateTime = DateTime.Now;
            }

            // Resetting the time above while life is still full starts the recovery countdown at
            // the moment of spending; spending more than the current life leaves zero.
            userData.life = ClampLife(userData.life - amount);

            //セーブロード
            SaveLifeInStorage();
        }

        /// <summary>
        /// ライフのストレージ保存
        /// </summary>
        public void SaveLifeInStorage()
        {
            //ライフを保存
            string lifeCipher = userData.life.ToString();
            // Both values go through the encrypted key/value store; the time is written and read
            // back in the invariant culture, so a change of device language keeps it readable.
            PrefsUtility.SaveCipher(AppSetting.LifeKey, lifeCipher);

            //最終更新時刻を保存
            PrefsUtility.SaveCipher(AppSetting.LastUpdateTimeKey, userData.lastUpdateTime.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Saves every owned alien in list order; a null entry stops with NullReferenceException
        /// after the earlier ones have been written.
        /// </summary>
        public void SaveAlienInStorage()
        {
            for(int i=0; i<userData.alienData.Count; i++)
            {
                var alien = userData.alienData[i];

                if(alien == null)
                {
                    throw new NullReferenceException();
                }

                //セーブ
                SaveAlienInStorage(alien);
            }
        }

        /// <summary>
        /// エイリアンのストレージ保存
        /// </summary>
        /// <param name="data">エイリアンのセーブデータ</param>
        public void SaveAlienInStorage(AlienUData data)
        {
            // The key is AppSetting.Aliens formatted with the alien's integer value, the same key
            // LoadAlienUData probes, and the value is y or n for the new flag.
            string alienKey = string.Format(AppSetting.Aliens, (int)data.type);
            string isNewCipher = data.isNew ? "y" : "n";
            PrefsUtility.SaveCipher(alienKey, isNewCipher);
        }

        /// <summary>
        /// 回復秒取得
        /// </summary>
        /// <returns>回復にかかる秒数</returns>
        public int GetRecoverySecond()
        {
            // Example with MaxLife 5 and life 3: two points are missing, yet the result covers
            // only the current period, not the time until life is full.
            int remainingLife = AppSetting.MaxLife - GetCurrentLife();

            //MAXだったら
            if(remainingLife <= 0)
            {
                //0秒を返す
                return 0;
            }

            // With RecoverySecond 300 and 120 seconds elapsed this returns 180.
            return AppSetting.RecoverySecond - GetPastSecondForLastUpdate();
        }

        /// <summary>
        /// エイリアン存在確認
        /// </summary>
        /// <param name="type">エイリアンの種類</param>
        /// <returns>エイリアン存在</returns>
        public bool HasAlien(AlienType type)
        {
            var alien = GetAlienUData(type);
            return alien != null;
        }

        /// <summary>
        /// エイリアン登録
        /// </summary>
        /// <param name="type">エイリアンの種類</param>
        public void RegisterAlien(AlienType type)
        {
            if (HasAlien(type))
            {
                // Duplicates are refused, which is why MapComplete checks HasAlien before calling
                // this.
                throw new ArgumentException();
            }

            AlienUData alien = new AlienUData();

            alien.type = type;
            // Newly registered aliens start flagged as new.
            alien.isNew = true;

            userData.alienData.Add(alien);

            // Only this alien's key is written; other entries are untouched.
            SaveAlienInStorage(alien);
        }

        /// <summary>
        /// エイリアンのプレイヤーデータ取得
        /// </summary>
        /// <param name="type">エイリアンの種類</param>
        /// <returns>エイリアンのプレイヤーデータ</returns>
        public AlienUData GetAlienUData(AlienType type)
        {
            for(int i=0; i<userData.alienData.Count; i++)
            {
                var alien = userData.alienData[i];

                // The first match wins; the list holds at most one entry per type because
                // registration refuses duplicates and loading visits each type once.
                if(alien.type == type)
                {
                    return alien;
                }
            }

            // Null means the alien is not owned.
            return null;
        }

        /// <summary>
        /// ボーナス値取得
        /// </summary>
        /// <returns>ボーナス</returns>
        public int GetAlienBonus()
        {
            // Example: owning two aliens with bonuses of 5 and 10 gives 115.
            int bonus = 100;

            foreach(var alien in userData.alienData)
            {
                // An owned type missing from the master list throws ArgumentException here.
                var alienMData = PanelUtility.GetAlienMData(alien.type);

                bonus += alienMData.bonus;
            }

            return bonus;
        }

        /// <summary>
        /// プレイヤーデータリセット
        /// </summary>
        public void ResetUserData()
        {
            // DeleteAll clears every preference, including keys written by other parts of the app
            // such as the sound settings, before the fresh record's life and time are saved.
            PlayerPrefs.DeleteAll();
            userData = new UserData();
            SaveLifeInStorage();
        }

        /// <summary>
        /// マップクリア
        /// </summary>
        public void MapComplete()
        {
            var values = Enum.GetValues(typeof(AlienType));

            foreach(AlienType type in values)
            {
                // None is skipped, and owned kinds are skipped so that RegisterAlien does not
                // throw.
                if(HasAlien(type)|| type == AlienType.None)
                {
                    continue;
                }

                //エイリアン登録
                RegisterAlien(type);

            }
        }

        /// <summary>
        /// ライフ制限
        /// </summary>
        /// <param name="life">制限対象</param>
        /// <returns>制限後の値</returns>
        private int ClampLife(int life)
        {
            return Mathf.Clamp(life, 0, AppSetting.MaxLife);
        }

        /// <summary>
        /// 前回から過ぎた秒数を取得
        /// </summary>
        /// <returns>過ぎた秒数</returns>
        private int GetPastSecondForLastUpdate()
        {
            // Uses local time, the same clock the stored time is set from.
            DateTime nowTime = DateTime.Now;

            TimeSpan pastSecond = nowTime - userData.lastUpdateTime;

            // The cast truncates fractional seconds toward zero; a clock set earlier than the
            // stored time gives a negative count.
            return (int)pastSecond.TotalSeconds;
        }

        /// <summary>
        /// 回復量を取得
        /// </summary>
        /// <returns>回復量</returns>
        private int GetRecoveryAmount()
        {
            //前回から過ぎた秒数を取得
            int pastSecond = GetPastSecondForLastUpdate();


            //回復量
            return pastSecond / AppSetting.RecoverySecond;
        }

        /// <summary>
        /// セーブデータ存在確認
        /// </summary>
        /// <returns>セーブデータ存在フラグ</returns>
        private bool ExistSaveData()
        {
            //キーの存在確認

            bool existKeyLife = PrefsUtility.ExistKey(AppSetting.LifeKey);
            bool existKeyLastUpdateTime = PrefsUtility.ExistKey(AppSetting.LastUpdateTimeKey);

            // Both keys must exist.
            return existKeyLife && existKeyLastUpdateTime;
        }

        /// <summary>
        /// セーブデータをロード
        /// </summary>
        /// <returns></returns>
        private UserData LoadSaveData()
        {
            //データの値取得
            int life = LoadLifeSaveData();
            // A malformed value throws here, and the constructor catches it and resets.
            var lastUpdateTime = LoadLastUpdateSaveData();
            var alienData = LoadAlienUData();

            //ユーザーデータ作成, 反映
            return new UserData(life, lastUpdateTime, alienData);
        }

        /// <summary>
        /// ライフセーブ読み込み
        /// </summary>
        private int LoadLifeSaveData()
        {
            string lifeCipher = PrefsUtility.LoadCipher(AppSetting.LifeKey);
            // int.Parse throws FormatException on text that is not a whole number, including the
            // empty text Decrypt returns on failure.
            return int.Parse(lifeCipher);
        }

        /// <summary>
        /// 最終更新日時ロード
        /// </summary>
        /// <returns></returns>
        private DateTime LoadLastUpdateSaveData()
        {
            string lastUpdateTimeCipher = PrefsUtility.LoadCipher(AppSetting.LastUpdateTimeKey);
            // Parsed with the invariant culture, matching how SaveLifeInStorage wrote it.
            return Convert.ToDateTime(lastUpdateTimeCipher, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// エイリアンユーザーデータをロード
        /// </summary>
        /// <returns></returns>
        private List<AlienUData> LoadAlienUData()
        {
            List<AlienUData> result = new List<AlienUData>();

            var values = Enum.GetValues(typeof(AlienType));

            foreach(AlienType alienType in values)
            {
                // None has no save key and is skipped.
                if(alienType == AlienType.None)
                {
                    continue;
                }

                string alienKey = string.Format(AppSetting.Aliens, (int)alienType);
                // A missing key means the alien is not owned.
                if(!PrefsUtility.ExistKey(alienKey))
                {
                    continue;
                }

                AlienUData data = new AlienUData();

                data.type = alienType;

                string isNewCipher = PrefsUtility.LoadCipher(alienKey);
                // Only y marks the alien as new; any other stored text leaves isNew at its initial
                // value.
                if (isNewCipher == "y")
                {
                    data.isNew = true;
                }
                // The list comes out in enum value order, not in the order the aliens were
                // obtained.
                result.Add(data);
            }

            return result;
        }
    }
}
