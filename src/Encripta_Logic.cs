/*
 * Encrypts and decrypts strings with Rijndael, using Base64 text for the encrypted form. Both
 * extension methods build their cipher through NovoRijndaelManaged, so decrypting works only with
 * the same two keys, passed in the same roles, that were used to encrypt.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Logic
{
    internal static class Encripta_Logic
    {
        /// <summary>
        /// The first argument, as ASCII bytes, is the PBKDF2 salt and must be at least 8 bytes or
        /// Rfc2898DeriveBytes throws. The key and IV come one after the other from a single
        /// derivation stream: with the default 256-bit key and 128-bit block, that is 32 key bytes
        /// and then 16 IV bytes.
        /// </summary>
        private static RijndaelManaged NovoRijndaelManaged(string chave, string conjuntoPassword)
        {
            byte[] bytesSaltChave = Encoding.ASCII.GetBytes(chave);
            Rfc2898DeriveBytes pwdGen = new Rfc2898DeriveBytes(conjuntoPassword, bytesSaltChave);

            RijndaelManaged keys = new RijndaelManaged();
            keys.Key = pwdGen.GetBytes(keys.KeySize / 8);
            keys.IV = pwdGen.GetBytes(keys.BlockSize / 8);

            return keys;
        }
        
        public static string EncriptaSenha(this string password, string chaveDesbloqueio, string chaveAplicacao)
        {
            RijndaelManaged keys = NovoRijndaelManaged(chaveDesbloqueio, chaveAplicacao);
            ICryptoTransform encriptador = keys.CreateEncryptor(keys.Key, keys.IV);

            MemoryStream msEncriptograma = new MemoryStream();
            // The final padded block is written only when the CryptoStream is disposed, so ToArray
            // must run after the using block. For example, a 5-character ASCII text becomes one
            // 16-byte block, which is 24 Base64 characters.
            using (CryptoStream csCryptoStream = new CryptoStream(msEncriptograma, encriptador, CryptoStreamMode.Write))
            using (StreamWriter swStreamWriter = new StreamWriter(csCryptoStream))
            {
                swStreamWriter.Write(password);
            }

            return Convert.ToBase64String(msEncriptograma.ToArray());
        }

        public static string DesencriptaSenha(this string password, string chaveDesbloqueio, string chaveAplicacao)
        {
            RijndaelManaged keys = NovoRijndaelManaged(chaveDesbloqueio, chaveAplicacao);
            ICryptoTransform desencriptador = keys.CreateDecryptor(keys.Key, keys.IV);

            string retorno;

            // Input that is not valid Base64 throws FormatException here, before any decryption
            // starts.
            byte[] array = Convert.FromBase64String(password);

            using (MemoryStream msEncriptograma = new MemoryStream(array))
            using (CryptoStream csCryptoStream = new CryptoStream(msEncriptograma, desencriptador, CryptoStreamMode.Read))
            using (StreamReader srStreamReader = new StreamReader(csCryptoStream))
            {
                retorno = srStreamReader.ReadToEnd();
            }

            return retorno;
        }
    }
}
