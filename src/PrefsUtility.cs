/*
 * Encrypted key-value storage on top of PlayerPrefs, where both the key and the value are
 * encrypted before writing. Lookup works because CryptUtility gives the same ciphertext for the
 * same text, so re-encrypting a plain key finds its stored entry.
 */
using UnityEngine;

namespace Panel
{
    public static class PrefsUtility
    {
        /// <summary>
        /// キー存在確認
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns>キーの存在</returns>
        public static bool ExistKey(string key)
        {
            string cipher = CryptUtility.Encrypt(key);
            return PlayerPrefs.HasKey(cipher);
        }

        /// <summary>
        /// 暗号化セーブ
        /// </summary>
        /// <param name="key">平文キー</param>
        /// <param name="value">平文バリュー</param>
        public static void SaveCipher(string key, string value)
        {
            //暗号化
            string keyCipher = CryptUtility.Encrypt(key);
            string valueCipher = CryptUtility.Encrypt(value);

            //セーブ
            PlayerPrefs.SetString(keyCipher, valueCipher);
            // Flushes to disk on every call, so each value persists even without a clean shutdown.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 暗号化ロード
        /// </summary>
        /// <param name="key">平文キー</param>
        public static string LoadCipher(string key)
        {
            //存在確認
            if(!ExistKey(key))
            {
                Debug.Log("読み込み失敗");
                // A missing key is an error here, so callers check ExistKey first or catch the
                // ArgumentException, as the UserService constructor does.
                throw new System.ArgumentException();
            }

            //暗号化
            string cipher = CryptUtility.Encrypt(key);

            //ロード, 復号化
            return CryptUtility.Decrypt(PlayerPrefs.GetString(cipher));
        }
    }
}
