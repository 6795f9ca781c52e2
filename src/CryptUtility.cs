/*
 * String encryption for stored preferences: Encrypt turns text into Base64 ciphertext and Decrypt
 * reverses it. Both use the Rijndael cipher in CBC mode with PKCS7 padding and a key and IV fixed
 * in code. Because nothing varies between calls, equal inputs always give equal ciphertext, which
 * lets encrypted keys be looked up again. Errors inside the cipher streams are printed to the
 * console and swallowed: Encrypt then returns null and Decrypt returns an empty string.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Panel
{
    public static class CryptUtility
    {
        /// <summary>
        /// 暗号化
        /// </summary>
        /// <param name="plainText">暗号化対象</param>
        /// <returns>暗号化結果</returns>
        public static string Encrypt(string plainText)
        {
            // 鍵とIV
            byte[] key = Encoding.UTF8.GetBytes("REPLACE_WITH_32_BYTE_CRYPT_KEY__");
            // The IV length must equal the block size set below, 256 bits or 32 bytes, or
            // assigning it throws.
            byte[] iv = Encoding.UTF8.GetBytes("REPLACE_WITH_32_BYTE_CRYPT_IV___");

            // 戻り値
            string cipherText = null;

            // RijndaelManagedオブジェクト生成 
            RijndaelManaged rijndael = new RijndaelManaged();
            // A 256-bit block makes this Rijndael proper rather than AES, whose block is fixed at
            // 128 bits, so AES-only tools cannot read the output.
            rijndael.BlockSize = 256;
            rijndael.Key = key;
            rijndael.IV = iv;
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;

            // 暗号化
            try
            {
                MemoryStream ms = new MemoryStream();
                // Data flows from the writer through the cipher stream into the memory stream; the
                // encryptor is built from the same key and IV.
                using (CryptoStream cs = new CryptoStream(ms,
              rijndael.CreateEncryptor(key, iv),
              CryptoStreamMode.Write))
                {
                    using (StreamWriter sw = new StreamWriter(cs))
                    {
                        // データを暗号化して送る 
                        sw.Write(plainText);
                        // Closing the writer and then the cipher stream flushes the last padded
                        // block; reading the bytes before this would leave that block out.
                        sw.Close();
                    }
                    cs.Close();
                }

                // MemoryStream.ToArray still works after the cipher stream has closed the memory
                // stream.
                byte[] encrypted = ms.ToArray();

                // Base64文字列に変換 
                cipherText = Convert.ToBase64String(encrypted);


                ms.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred: {0}", e.Message);
            }

            finally
            {
                // Clear releases the algorithm's resources whether or not encryption succeeded.
                rijndael.Clear();

            }

            // 暗号文を返す
            return cipherText;
        }


        /// <summary>
        /// 複合化
        /// </summary>
        /// <param name="cipherText">復号化対象</param>
        /// <returns>復号化結果</returns>
        public static string Decrypt(string cipherText)
        {
            // 鍵とIV
            byte[] key = Encoding.UTF8.GetBytes("REPLACE_WITH_32_BYTE_CRYPT_KEY__");
            byte[] iv = Encoding.UTF8.GetBytes("REPLACE_WITH_32_BYTE_CRYPT_IV___");

            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.BlockSize = 256;
            rijndael.Key = key;
            rijndael.IV = iv;
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;

            // Base64 decoding sits outside the try block, so text that is not valid Base64 throws
            // a FormatException to the caller instead of producing an empty string.
            byte[] encrypted = Convert.FromBase64String(cipherText);

            string plainText = string.Empty;

            try
            {

                // A wrong key or IV, or truncated data, makes the padding check fail while
                // reading; that error is caught below and the empty string is returned.
                MemoryStream ms = new MemoryStream(encrypted);
                using (CryptoStream cs = new CryptoStream(ms,
              rijndael.CreateDecryptor(key, iv),
              CryptoStreamMode.Read))

                using (StreamReader sr = new StreamReader(cs))
                {
                    // 復号化した文字列を読み込む 
                    plainText = sr.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred: {0}", e.Message);
            }
            finally
            {
                rijndael.Clear();

            }

            // 平文を返す 
            return plainText;
        }

        
    }
}
