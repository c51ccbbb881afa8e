/*
 * Encrypts a string with DES and returns it as uppercase hex, using the key string's ASCII bytes
 * as both key and IV.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.IO;

public static class JiaMi  {
    #region DES加解密方法，是新版，兼容C#和unity


    /// <summary>
    /// DES加密字符串
    /// </summary>
    /// <param name="SourceText">待加密字符串 8个字一个8位加密</param>
    /// <param name="key">加密密钥，要求为8位</param>
    /// <returns>返回加密后的十六进制字符串</returns>
    public static string Encrypt_New(string SourceText, string key)
    {
        // The key must give exactly 8 ASCII bytes or CreateEncryptor throws.
        byte[] btKey = Encoding.ASCII.GetBytes(key);
        byte[] btIV = Encoding.ASCII.GetBytes(key);
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        byte[] inData = Encoding.UTF8.GetBytes(SourceText);
        using (MemoryStream ms = new MemoryStream())
        {
            using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(btKey, btIV), CryptoStreamMode.Write))
            {
                cs.Write(inData, 0, inData.Length);
                cs.FlushFinalBlock();
            }
            StringBuilder sb = new StringBuilder();
            // The default CBC mode with PKCS7 padding always adds 1 to 8 bytes, so 5 input bytes
            // give 16 hex characters and 8 bytes give 32.
            foreach (byte b in ms.ToArray())
            {
                sb.AppendFormat("{0:X2}", b);
            }
            return sb.ToString();
        }
    }
    #endregion
}
