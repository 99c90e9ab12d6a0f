/*
 * Encrypts text with an RSA public key and decrypts it with a private key. Either key can be PEM
 * text or Base64 DER. Ciphertext passes in and out as Base64 text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Cashier.Infrastructure.Security
{
    /// <summary>
    /// RSA加解密（PKCS#1 v1.5填充）。公钥为base64的X.509 SubjectPublicKeyInfo，私钥为base64的PKCS#8，
    /// 也可传PEM文本；明文按UTF-8编码。
    /// </summary>
    public static class RsaUtil
    {
        /// <summary>
        /// 公钥加密，返回base64密文
        /// </summary>
        public static string EncryptBase64(string plainText, string publicKey)
        {
            using (var rsa = RSA.Create())
            {
                // Any key text that contains five hyphens is read as PEM. Otherwise it must be
                // Base64 of a SubjectPublicKeyInfo, or FromBase64String throws FormatException.
                if (publicKey.Contains("-----"))
                    rsa.ImportFromPem(publicKey);
                else
                    rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(publicKey), out _);
                // PKCS#1 v1.5 limits the UTF-8 plaintext to the key size in bytes minus 11, which
                // is 245 bytes for a 2048-bit key. Longer text throws CryptographicException.
                return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(plainText), RSAEncryptionPadding.Pkcs1));
            }
        }

        /// <summary>
        /// 私钥解密base64密文
        /// </summary>
        public static string DecryptByPrivateKeyBase64(string base64Ciphertext, string privateKey)
        {
            using (var rsa = RSA.Create())
            {
                if (privateKey.Contains("-----"))
                    rsa.ImportFromPem(privateKey);
                else
                    rsa.ImportPkcs8PrivateKey(Convert.FromBase64String(privateKey), out _);
                return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(base64Ciphertext), RSAEncryptionPadding.Pkcs1));
            }
        }
    }
}
