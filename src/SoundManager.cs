using System.Collections.Generic;

namespace Panel
{
    public class SoundManager : SingletonBase<SoundManager>
    {
        /// <summary>
        /// サウンドのサービス
        /// </summary>
        private SoundService soundService;

        /// <summary>
        /// BGMが有効
        /// </summary>
        public bool IsBGM 
        {
            get;
            private set;
        }

        /// <summary>
        /// SEが有効
        /// </summary>
        public bool IsSE
        {
            get;
            private set;
        }

        /// <summary>
        /// SEのバッファー
        /// </summary>
        private HashSet<SE> seHashSet = new HashSet<SE>();

        /// <summary>
        /// Missing sound settings are written as "on" before loading, so a first launch starts with
        /// sound enabled.
        /// </summary>
        private void Awake()
        {
            //サウンドサービス生成
            soundService = new SoundService(gameObject);
            CheckKey();
            LoadKey();
        }

        private void Update()
        {
            // Sound effects requested during a frame are buffered and played together here.
            if(seHashSet.Count <= 0)
            {
                return;
            }

            // The set merges identical requests (same name and volume) within a frame, so each
            // plays once.
            foreach(var se in seHashSet)
            {
                soundService.PlaySE(se.key, se.volume);
            }

            seHashSet.Clear();
        }

        /// <summary>
        /// キー確認
        /// </summary>
        private void CheckKey()
        {
            if (!PrefsUtility.ExistKey(AppSetting.SEKey))
            {
                PrefsUtility.SaveCipher(AppSetting.SEKey, AppSetting.ON);
            }


            if(!PrefsUtility.ExistKey(AppSetting.BGMKey))
            {
                PrefsUtility.SaveCipher(AppSetting.BGMKey, AppSetting.ON);
            }
        }

        /// <summary>
        /// ロード
        /// </summary>
        private void LoadKey()
        {
            IsBGM = PrefsUtility.LoadCipher(AppSetting.BGMKey) == AppSetting.ON;
            IsSE = PrefsUtility.LoadCipher(AppSetting.SEKey) == AppSetting.ON;
        }

        /// <summary>
        /// サウンド読み込み
        /// </summary>
        /// <param name="fileName">サウンドのパス</param>
        public void Load(string fileName)
        {
            soundService.Load(fileName);
        }


        /// <summary>
        /// BGM再生
        /// </summary>
        /// <param name="fileName">BGMのファイル名</param>
        public void PlayBGM(string fileName)
        {
            // With BGM disabled, play and pause are ignored; stop still stops.
            if(!IsBGM)
            {
                return;
            }

            soundService.PlayBGM(fileName);
        }

        /// <summary>
        /// BGM再生中か
        /// </summary>
        /// <returns>BGM再生中か</returns>
        public bool IsPlayingBGM()
        {
            if(!IsBGM)
            {
                return false;
            }

            return soundService.IsPlayingBGM();
        }

        /// <summary>
        /// BGM一時停止
        /// </summary>
        /// <param name="isPause">BGM一時停止するか</param>
        public void PauseBGM(bool isPause)
        {
            if(!IsBGM)
            {
                return;
            }

            soundService.PauseBGM(isPause);
        }

        /// <summary>
        /// BGM停止
        /// </summary>
        public void StopBGM()
        {
            soundService.StopBGM();
        }

        /// <summary>
        /// サウンドリリース
        /// </summary>
        /// <param name="fileName">リリース対象のファイル名</param>
        public void Release(string fileName)
        {
            soundService.Release(fileName);
        }

        /// <summary>
        /// 全てのサウンドリリース
        /// </summary>
        public void ReleaseAll()
        {
            soundService.ReleaseAll();
        }

        /// <summary>
        /// SE再生
        /// </summary>
        /// <param name="fileName">SEのファイル名</param>
        /// <param name="volume">ボリューム</param>
        public void PlaySE(string fileName, float volume = 1f)
        {
            if (!IsSE)
            {
                return;
            }

            SE se = new SE(fileName, volume);
            // Playback is deferred to the next Update rather than started immediately.
            seHashSet.Add(se);
            
        }

        /// <summary>
        /// SE停止
        /// </summary>
        /// <param name="fileName">停止対象のファイル名</param>
        public void StopSE(string fileName)
        {
            if(!IsSE)
            {
                return;
            }

            soundService.StopSE(fileName);
        }

        /// <summary>
        /// ループSE再生
        /// </summary>
        /// <param name="fileName">ループSEのファイル名</param>
        public void PlayLoopSE(string fileName)
        {
            if(!IsSE)
            {
                return;
            }
            soundService.PlayLoopSE(fileName);
        }

        /// <summary>
        /// ループSE停止
        /// </summary>
        public void StopLoopSE()
        {
            soundService.StopLoopSE();
        }

        /// <summary>
        /// BGM使用フラグ変更
        /// </summary>
        /// <returns>変更後のフラグ</returns>
        public bool ChangeBGMFlag()
        {
            // The stored flag is written before the in-memory flag changes. Turning BGM off does
            // not stop a track already playing; StopBGM still does.
            if(IsBGM)
            {
                //BGMフラグをOFF
                PrefsUtility.SaveCipher(AppSetting.BGMKey, AppSetting.OFF);
                IsBGM = false;
            }
            else
            {
                //BGMフラグをON
                PrefsUtility.SaveCipher(AppSetting.BGMKey, AppSetting.ON);
                IsBGM = true;
            }

            return IsBGM;
        }

        /// <summary>
        /// SE使用フラグ変更
        /// </summary>
        /// <returns>変更後のフラグ</returns>
        public bool ChangeSEFlag()
        {
            if (IsSE)
            {
                //SEフラグをOFF
                PrefsUtility.SaveCipher(AppSetting.SEKey, AppSetting.OFF);
                IsSE = false;
            }
            else
            {
                //SEフラグをON
                PrefsUtility.SaveCipher(AppSetting.SEKey, AppSetting.ON);
                IsSE = true;
            }

            return IsSE;
        }


        /// <summary>
        /// SE構造体
        /// </summary>
        private struct SE
        {
            /// <summary>
            /// Default struct equality compares key and volume, which drives the de-duplication in
            /// the HashSet.
            /// </summary>
            public string key;
            public float volume;

            public SE(string key, float volume)
            {
                this.key = key;
                this.volume = volume;
            }
        }
    }
}
