using System;
using System.Security.Cryptography;
using System.Text;

namespace MassMail.Core.Utilities
{
    /// <summary>
    /// Encrypts the text stored in the database (the server passwords) with TripleDES and returns
    /// it as Base64; Decrypt with the same useHashing flag gives the text back.
    /// </summary>
    public static class Encryption
    {
        private const string Key = "MassMail.Core.Encryption";

        public static string Encrypt(string text, bool useHashing)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            using (TripleDES des = CreateProvider(useHashing))
            {
                return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string Decrypt(string text, bool useHashing)
        {
            byte[] data = Convert.FromBase64String(text);
            using (TripleDES des = CreateProvider(useHashing))
            {
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// The key is the MD5 hash of Key when useHashing is true, else Key's own 24 bytes.
        /// </summary>
        private static TripleDES CreateProvider(bool useHashing)
        {
            byte[] key = Encoding.UTF8.GetBytes(Key);
            if (useHashing)
            {
                using (MD5 md5 = MD5.Create())
                {
                    key = md5.ComputeHash(key);
                }
            }

            TripleDES des = TripleDES.Create();
            des.Key = key;
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;
            return des;
        }
    }
}
