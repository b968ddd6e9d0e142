// Scheme shared with the stand-in server (stubs/GameServer):
//   AES key   MakeAesKey gives 16 random letters and digits; their UTF-8 bytes are the AES-128 key.
//   Encrypt   AES-128-ECB, PKCS7 padding, over the UTF-8 bytes of the text; result in base64.
//   Decrypt   the reverse: base64 -> AES-128-ECB/PKCS7 -> UTF-8 text.
//   RSA       InitPublicKey takes a base64 X.509 SubjectPublicKeyInfo (or the same as PEM);
//             EncryptAesKey wraps the key's UTF-8 bytes with it, PKCS#1 v1.5 padding, result in base64.
using System;
using System.Security.Cryptography;
using System.Text;

namespace StarSecurity
{
    public static class CryptionUtils
    {
        private const string KeyChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        private static RSA rsa;

        /// <summary>The key InitPublicKey was given; empty until then.</summary>
        public static string PublicKey { get; private set; } = string.Empty;

        public static void InitPublicKey(string publicKey)
        {
            RSA key = RSA.Create();
            if (publicKey.Contains("-----BEGIN"))
                key.ImportFromPem(publicKey);
            else
                key.ImportSubjectPublicKeyInfo(Convert.FromBase64String(publicKey), out _);
            rsa = key;
            PublicKey = publicKey;
        }

        public static string MakeAesKey()
        {
            char[] key = new char[16];
            for (int i = 0; i < key.Length; i++)
                key[i] = KeyChars[RandomNumberGenerator.GetInt32(KeyChars.Length)];
            return new string(key);
        }

        public static string EncryptAesKey(string aesKey)
        {
            return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(aesKey), RSAEncryptionPadding.Pkcs1));
        }

        public static string Encrypt(string plain, string aesKey)
        {
            using (Aes aes = MakeAes(aesKey))
                return Convert.ToBase64String(aes.EncryptEcb(Encoding.UTF8.GetBytes(plain), PaddingMode.PKCS7));
        }

        public static string Decrypt(string cipher, string aesKey)
        {
            using (Aes aes = MakeAes(aesKey))
                return Encoding.UTF8.GetString(aes.DecryptEcb(Convert.FromBase64String(cipher), PaddingMode.PKCS7));
        }

        private static Aes MakeAes(string aesKey)
        {
            Aes aes = Aes.Create();
            aes.Key = Encoding.UTF8.GetBytes(aesKey);
            return aes;
        }
    }
}
