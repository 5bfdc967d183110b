using System;
using System.Security.Cryptography;
using System.Text;

namespace Security
{
    /// <summary>
    /// AES-256-CBC with PKCS7 padding: the key is the 32 UTF-8 bytes of the key text, the IV its
    /// first 16 bytes; the cipher text is Base64. The tables and the AES_256 save data use it.
    /// </summary>
    public static class cAES
    {
        public static string AESEncrypt256(string inText, string inKey)
        {
            using (Aes tempAes = CreateAes(inKey))
            {
                byte[] tempBytes = Encoding.UTF8.GetBytes(inText);
                return Convert.ToBase64String(tempAes.CreateEncryptor().TransformFinalBlock(tempBytes, 0, tempBytes.Length));
            }
        }

        public static string AESDecrypt256(string inText, string inKey)
        {
            using (Aes tempAes = CreateAes(inKey))
            {
                byte[] tempBytes = Convert.FromBase64String(inText);
                return Encoding.UTF8.GetString(tempAes.CreateDecryptor().TransformFinalBlock(tempBytes, 0, tempBytes.Length));
            }
        }

        private static Aes CreateAes(string inKey)
        {
            byte[] tempKey = Encoding.UTF8.GetBytes(inKey);
            Aes tempAes = Aes.Create();
            tempAes.Mode = CipherMode.CBC;
            tempAes.Padding = PaddingMode.PKCS7;
            tempAes.Key = tempKey;
            tempAes.IV = tempKey.AsSpan(0, 16).ToArray();
            return tempAes;
        }
    }
}
