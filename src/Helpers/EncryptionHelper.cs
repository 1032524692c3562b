/*
 * Encrypts and decrypts strings with AES, using a key and IV that are the UTF-8 bytes of two
 * constant strings. Decrypt can therefore read back only Base64 text that Encrypt produced. Each
 * call builds a fresh Aes instance and relies on its default mode and padding.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Logic.Helpers {
    public static class EncryptionHelper {
        /// <summary>
        /// Aes checks the length in bytes after UTF-8 encoding, so a non-ASCII character counts as
        /// more than one; a wrong length throws when assigned to Key.
        /// </summary>
        private static readonly string Key = "KEY_PLACEHOLDER_"; // Debe tener 16, 24 o 32 caracteres
        private static readonly string IV = "IV_PLACEHOLDER__"; // Debe tener 16 caracteres

        public static string Encrypt(string plainText) {
            using (Aes aesAlg = Aes.Create()) {
                aesAlg.Key = Encoding.UTF8.GetBytes(Key);
                aesAlg.IV = Encoding.UTF8.GetBytes(IV);

                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (var msEncrypt = new MemoryStream()) {
                    using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write)) {
                        using (var swEncrypt = new StreamWriter(csEncrypt)) {
                            swEncrypt.Write(plainText);
                        }
                    }
                    // The writer and crypto stream must be disposed first so the final padded
                    // block is written; ToArray still works on the closed MemoryStream. A null
                    // plainText writes nothing, just like "".
                    return Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
        }

        public static string Decrypt(string cipherText) {
            // Null or empty input returns an empty string; malformed Base64 throws
            // FormatException.
            if (!string.IsNullOrEmpty(cipherText)) {
                using (Aes aesAlg = Aes.Create()) {
                    aesAlg.Key = Encoding.UTF8.GetBytes(Key);
                    aesAlg.IV = Encoding.UTF8.GetBytes(IV);

                    ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                    using (var msDecrypt = new MemoryStream(Convert.FromBase64String(cipherText))) {
                        using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read)) {
                            using (var srDecrypt = new StreamReader(csDecrypt)) {
                                return srDecrypt.ReadToEnd();
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }
    }
}
