/*
 * Does one-shot encryption and decryption of a whole buffer with .NET Aes in CBC mode with PKCS7
 * padding. The key length picks AES-128, 192 or 256 (16, 24 or 32 bytes), and the IV must be 16
 * bytes. Any exception from a bad key, IV or padding is caught and reported as false. The ref
 * output is assigned only when the transform succeeds.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace marble.crypto.aes
{
    public class AesCbcCipher
    {
        /// <summary>
        /// AES 128 / 192 / 256 비트 MODE : cbc, PADDING : PKCS7 방식으로 암호화.
        /// .NET의 System.Security.Cryptography 클래스를 사용함
        /// </summary>
        public static bool Encrypt(byte[] plainText, byte[] key, byte[] iv, ref byte[] cipherText)
        {
            try
            {
                Aes aes = Aes.Create();
                aes.Key = key;
                aes.IV = iv;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                ICryptoTransform ict = aes.CreateEncryptor();
                // PKCS7 always adds 1 to 16 bytes, so 20 bytes of plaintext become 32 bytes and
                // exactly 16 bytes also become 32.
                cipherText = ict.TransformFinalBlock(plainText, 0, plainText.Length);
            }
            catch (Exception)
            {
                return false;
            }

            if (null == cipherText)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// AES 128 / 192 / 256 비트 MODE : cbc, PADDING : PKCS7 방식으로 복호화.
        /// .NET의 System.Security.Cryptography 클래스를 사용함
        /// </summary>
        public static bool Decrypt(byte[] cipherText, byte[] key, byte[] iv, ref byte[] plainText)
        {
            try
            {
                Aes aes = Aes.Create();
                aes.Key = key;
                aes.IV = iv;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                ICryptoTransform ict = aes.CreateDecryptor();
                // Padding is checked and stripped here. A bad key, a bad IV or altered ciphertext
                // that leaves invalid padding throws, and the catch below turns that into false.
                plainText = ict.TransformFinalBlock(cipherText, 0, cipherText.Length);
            }
            catch (Exception)
            {
                return false;
            }

            if (null == plainText)
            {
                return false;
            }
            return true;
        }
    } // public class AesCbcCipher
} // namespace marble.crypto.aes
