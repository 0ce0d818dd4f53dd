/*
 * Encrypts strings to Base64 text and back with AES in CBC mode using a fixed static key and IV.
 * The two string-level methods turn AESKEY and AESIV into bytes with ASCII and hand them to the
 * byte-level pair. The byte-level pair build their own cipher, write or read the text through a
 * CryptoStream and return the result. Text only round-trips when both directions use the same key
 * and IV.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace SoltaVo
{
    public class CAES
    {
        // Encrypt AES KEY and IV
        public static string AESKEY = "abcdefghabcdefgh";
        /// <summary>
        /// ASCII gives one byte per character, so the key must be 16, 24 or 32 characters and the
        /// IV exactly 16 to match the 128-bit block; other lengths make the Key or IV assignments
        /// below throw, and changing either makes earlier ciphertext unreadable.
        /// </summary>
        public static string AESIV = "abcdefghabcdefgh";

        /// <summary>
        /// string encrypt(AES + padding + CBC)
        /// after, convert base64
        /// </summary>
        /// <param name="value">plain text</param>
        /// <returns>base64 string</returns>
        public static string encryptFromStringToBse64(string value)
        {
            using (var AESAlgOut = new System.Security.Cryptography.RijndaelManaged())
            {
                AESAlgOut.Key = System.Text.Encoding.ASCII.GetBytes(CAES.AESKEY);
                AESAlgOut.IV = System.Text.Encoding.ASCII.GetBytes(CAES.AESIV);
                AESAlgOut.Mode = CipherMode.CBC;
                // Key and IV are read back from this instance and passed on. Padding is the
                // default PKCS7, so 5 bytes of text encrypt to 16 bytes (24 Base64 characters) and
                // 16 bytes to 32 (44 characters).
                var cipherText = CAES.EncryptStringToBytes(value, AESAlgOut.Key, AESAlgOut.IV);
                var encrypt = System.Convert.ToBase64String(cipherText);

                return encrypt;
            }
        }

        /// <summary>
        /// base64 string to plain text(AES + padding + CBC)
        /// </summary>
        /// <param name="base64string">base64 string</param>
        /// <returns>plain text</returns>
        public static string decryptFromBase64ToString(string base64string)
        {
            using (var AESAlgOut = new System.Security.Cryptography.RijndaelManaged())
            {
                AESAlgOut.Key = System.Text.Encoding.ASCII.GetBytes(CAES.AESKEY);
                AESAlgOut.IV = System.Text.Encoding.ASCII.GetBytes(CAES.AESIV);
                AESAlgOut.Mode = CipherMode.CBC;
                // Text that is not valid Base64 throws FormatException here.
                var cipherText = System.Convert.FromBase64String(base64string);
                var decrypt = CAES.DecryptStringFromBytes(cipherText, AESAlgOut.Key, AESAlgOut.IV);

                return decrypt;
            }
        }

        /// <summary>
        /// encrypt method
        /// </summary>
        /// <param name="plainText">plain text string</param>
        /// <param name="Key">Key</param>
        /// <param name="IV">IV</param>
        /// <returns>encrypt bytes</returns>
        public static byte[] EncryptStringToBytes(string plainText, byte[] Key, byte[] IV)
        {
            // An empty string is rejected with the same ArgumentNullException as null, so empty
            // text has no ciphertext.
            if (plainText == null || plainText.Length <= 0)
            {
                throw new ArgumentNullException("plainText");
            }
            if (Key == null || Key.Length == 0)
            {
                throw new ArgumentNullException("Key");
            }
            if (IV == null || IV.Length == 0)
            {
                throw new ArgumentNullException("IV");
            }

            byte[] encrypted;
            using (var AES = new System.Security.Cryptography.RijndaelManaged())
            {
                AES.Key = Key;
                AES.IV = IV;
                AES.Mode = CipherMode.CBC;
                var encryptor = AES.CreateEncryptor(AES.Key, AES.IV);

                using (var msEncrypt = new MemoryStream())
                {
                    using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        // The writer encodes the text as UTF-8 without a byte order mark.
                        using (var swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                        // Read after the writer is disposed, which also closes the CryptoStream
                        // and writes the final padded block; reading earlier would miss that
                        // block. MemoryStream.ToArray still works once the stream is closed.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }
            return encrypted;
        }/// <summary>
         /// decrypt bytes to string
         /// </summary>
         /// <param name="cipherText">bytes</param>
         /// <param name="Key">Key</param>
         /// <param name="IV">IV</param>
         /// <returns>plain text string</returns>
        public static string DecryptStringFromBytes(byte[] cipherText, byte[] Key, byte[] IV)
        {
            if (cipherText == null || cipherText.Length == 0)
            {
                throw new ArgumentNullException("cipherText");
            }
            if (Key == null || Key.Length == 0)
            {
                throw new ArgumentNullException("Key");
            }
            if (IV == null || IV.Length == 0)
            {
                throw new ArgumentNullException("IV");
            }

            string plaintext = null;

            using (var AES = new System.Security.Cryptography.RijndaelManaged())
            {
                AES.Key = Key;
                AES.IV = IV;
                AES.Mode = CipherMode.CBC;
                var decryptor = AES.CreateDecryptor(AES.Key, AES.IV);

                using (var msDecrypt = new MemoryStream(cipherText))
                {
                    using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        // The reader decodes UTF-8, matching the writer. A wrong key or damaged
                        // data usually fails with a CryptographicException when padding is
                        // checked; a wrong IV alone garbles only the first 16 bytes.
                        using (var srDecrypt = new StreamReader(csDecrypt))
                        {
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }

            return plaintext;
        }
    }
}
