/*
 * Encrypts and decrypts strings with Triple DES using UTF-8 text, the Key string's ASCII bytes,
 * ECB mode and PKCS7 padding. Encrypt3DES returns Base64 and Decrypt3DES expects Base64. Key must
 * be set before either call, since every call builds and disposes its own TripleDES instance from
 * it.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace NormeVo.Globals
{
    /// <summary>
    /// 3DES 加解密，密钥为24位字符串，密文为 Base64
    /// </summary>
    public class Crypto3DES
    {
        public string Key { get; set; }

        private TripleDES Create()
        {
            TripleDES des = TripleDES.Create();
            // The ASCII byte count must be a valid Triple DES key size; a 24-character key gives
            // 24 bytes. Any other size makes this assignment throw.
            des.Key = Encoding.ASCII.GetBytes(Key);
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;
            return des;
        }

        public string Encrypt3DES(string text)
        {
            using (TripleDES des = Create())
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        public string Decrypt3DES(string text)
        {
            using (TripleDES des = Create())
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
