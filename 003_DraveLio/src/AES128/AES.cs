/*
 * Encrypts and decrypts text and whole files with AES-128 in CBC mode with PKCS7 padding. Text
 * goes from UTF-8 to ciphertext to Base64 and back. Its key and IV come either from
 * SDKManager.CIPHER or from the built-in pair, chosen by Settings.USE_CIPHER_PACKET, so the
 * encrypting and decrypting sides must see the same flag. Files use a separate built-in pair:
 * EncryptFile overwrites a file in place and DecryptFile writes the plaintext to another path.
 * Every method builds its own cipher object and turns hex strings into key bytes through
 * HexToByte.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace AES128
{
    public class AES
    {
		/// <summary>
		/// Hex key and IV for Encrypt and Decrypt when Settings.USE_CIPHER_PACKET is off. Each must
		/// parse to 16 bytes (32 hex digits) to fit the 128-bit block and key sizes.
		/// </summary>
		private static string AesKey= "<AES_KEY_HEX>" ;
        private static string AesIV = "<AES_IV_HEX>";     

		/// <summary>
		/// Hex key and IV used only by EncryptFile and DecryptFile, so file data does not depend on
		/// the packet cipher setting.
		/// </summary>
		private static string FileAesKey = "<FILE_AES_KEY_HEX>" ;
        private static string FileAesIV = "<FILE_AES_IV_HEX>";     


        // Encrypts the given string.
        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            RijndaelManaged aes128 = new RijndaelManaged();
            aes128.BlockSize = 128;
            aes128.KeySize = 128;

            if (Settings.USE_CIPHER_PACKET)
            {
                if (SDKManager.CIPHER == null)
                {
                    // With the packet cipher on but no cipher yet from SDKManager, the text is
                    // returned unencrypted. Decrypt does the same, so data passes through
                    // unchanged until CIPHER is set.
                    return text;
                }

                aes128.IV = HexToByte(SDKManager.CIPHER.AESInitialVector);
                aes128.Key = HexToByte(SDKManager.CIPHER.SecretKey);
            }
            else
            {
                aes128.IV = HexToByte(AesIV);
                aes128.Key = HexToByte(AesKey);
            }

            aes128.Mode = CipherMode.CBC;
            aes128.Padding = PaddingMode.PKCS7;

            byte[] plainBytes = Encoding.UTF8.GetBytes(text);


            using (ICryptoTransform enc = aes128.CreateEncryptor())
            {
                // PKCS7 always pads to the next 16-byte boundary. A 5-byte UTF-8 string becomes 16
                // bytes of ciphertext and a 24-character Base64 string, while a 16-byte input
                // becomes 32 bytes.
                byte[] data = enc.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
                return Convert.ToBase64String(data);
            }
        }
        // Decrypts the given string.
        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            RijndaelManaged aes128 = new RijndaelManaged();
            aes128.BlockSize = 128;
            aes128.KeySize = 128;

            if (Settings.USE_CIPHER_PACKET)
            {
                if (SDKManager.CIPHER == null)
                {
                    return text;
                }

                aes128.IV = HexToByte(SDKManager.CIPHER.AESInitialVector);
                aes128.Key = HexToByte(SDKManager.CIPHER.SecretKey);
            }
            else 
            {
                aes128.IV = HexToByte(AesIV);
                aes128.Key = HexToByte(AesKey);
            }

            aes128.Mode = CipherMode.CBC;
            aes128.Padding = PaddingMode.PKCS7;

            byte[] cmBytes = new byte[] { };
            try
            {
                cmBytes = Convert.FromBase64String(text);
            }
            catch (System.FormatException e)
            {
                // Input that is not Base64 is taken as already plain, logged and returned as is.
                Debug.Log("Not Base64 format : " + e.ToString());
                return text;
            }

            using (ICryptoTransform dec = aes128.CreateDecryptor())
            {
                // A wrong key or IV, or ciphertext whose length is not a multiple of 16, makes the
                // padding check fail here with an exception that this method does not catch.
                byte[] data = dec.TransformFinalBlock(cmBytes, 0, cmBytes.Length);
                return Encoding.UTF8.GetString(data);
            }
        }

        public static bool EncryptFile(string _strPathDB)
        {
            RijndaelManaged aes128 = new RijndaelManaged();
            aes128.BlockSize = 128;
            aes128.KeySize = 128;
            aes128.IV = HexToByte(FileAesIV);
            aes128.Key = HexToByte(FileAesKey);
            aes128.Mode = CipherMode.CBC;
            aes128.Padding = PaddingMode.PKCS7;

            using (FileStream fs = File.Open(_strPathDB, FileMode.Open, FileAccess.ReadWrite))
            {
                // Seeking to the end yields the file length, which sizes a buffer that holds the
                // whole file.
                var lenght = fs.Seek(0, SeekOrigin.End);
                var toEncAndStoreSize = fs.Position;
                byte[] toEncAndStore = new byte[toEncAndStoreSize];
                var position = fs.Seek(0, SeekOrigin.Begin);
                var get = fs.Read(toEncAndStore, 0, toEncAndStore.Length);
                // Caution ! we close the FileStream to release hook on file !! 
                fs.Close();

                using (ICryptoTransform enc = aes128.CreateEncryptor())
                {
                    // The file is replaced by its ciphertext, which is 1 to 16 bytes longer, so a
                    // 100-byte file becomes 112 bytes. Calling this twice encrypts twice, and
                    // DecryptFile removes only one layer.
                    byte[] data = enc.TransformFinalBlock(toEncAndStore, 0, toEncAndStore.Length);
                    // Write all the bytes of the readen file.
                    File.WriteAllBytes(_strPathDB, data);
                    return true;
                }
            }
        }

        public static void DecryptFile(string _strPathDB, string _strOutDbFile)
        {
            RijndaelManaged aes128 = new RijndaelManaged();
            aes128.BlockSize = 128;
            aes128.KeySize = 128;
            aes128.IV = HexToByte(FileAesIV);
            aes128.Key = HexToByte(FileAesKey);
            aes128.Mode = CipherMode.CBC;
            aes128.Padding = PaddingMode.PKCS7;

            // Only FormatException is caught and logged; file and decryption errors reach the
            // caller, and the input file is never modified.
            try
            {
                using (FileStream fs = File.Open(_strPathDB, FileMode.Open, FileAccess.Read))
                {
                    var lenght = fs.Seek(0, SeekOrigin.End);
                    var toEncAndStoreSize = fs.Position;
                    byte[] toEncAndStore = new byte[toEncAndStoreSize];
                    var position = fs.Seek(0, SeekOrigin.Begin);
                    var get = fs.Read(toEncAndStore, 0, toEncAndStore.Length);
                    // Caution ! we close the FileStream to release hook on file !! 
                    fs.Close();

                    using (ICryptoTransform dec = aes128.CreateDecryptor())
                    {
                        byte[] data = dec.TransformFinalBlock(toEncAndStore, 0, toEncAndStore.Length);
                        // Write all the bytes of the readen file.
                        File.WriteAllBytes(_strOutDbFile, data);

                        Debug.ColorLog("[blue]:Exit decrypt ^-^ : [red]", _strOutDbFile);
                    }
                }
            }
            catch (System.FormatException e)
            {
                string temp = e.ToString();
                Debug.LogError(temp);
            }
        }

        /// <summary>
        /// Turns a hex string into bytes, two digits per byte, after removing spaces, so "0A ff"
        /// gives {0x0A, 0xFF}. An odd digit count makes the last Substring call throw.
        /// </summary>
        protected static byte[] HexToByte(string msg)
        {
            msg = msg.Replace(" ", "");
            byte[] comBuffer = new byte[msg.Length / 2];
            for (int i = 0; i < msg.Length; i += 2)
            {
                comBuffer[i / 2] = Convert.ToByte(msg.Substring(i, 2), 16);
            }

            return comBuffer;
        }
    }
}
