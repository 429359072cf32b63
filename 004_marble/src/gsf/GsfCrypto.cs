/*
 * Protects GSFMessage contents: it encrypts and decrypts the payload with AES-CBC or RC4, and
 * computes an HMAC over the serialized header followed by the payload, kept in hashVal. Keys are
 * looked up by type in CipherKeyList and HMACInfoList, and the first matching entry wins. A NONE
 * cipher or HMAC type makes the matching public method return true without touching the message.
 * Every public method reports failure as false plus a GSFErrorCode.
 */
using System;
using System.Net.Sockets;
using ProtoBuf;
using System.IO;

using marble.gsf.protocol;
using marble.gsf.error;
using marble.crypto;

namespace marble.gsf
{
    public class GsfCrypto
    {
        public static bool VerifyGSFMessageHMAC(HMACType hmacType, HMACInfoList hmacInfoList, ref GSFMessage message, ref GSFProtocolSerializer gsfProtocolSerializer, ref GSFErrorCode errorCode) 
        {
            if (HMACType.HMAC_NONE == hmacType)
            {
                return true;
            }

            // When an HMAC type is expected, a message with no hash fails at once.
            if (null == message.hashVal)
            {
                errorCode = GSFErrorCode.ERROR_VERITY_HMAC_FAIL;
                return false;
            }

            HMACInfo hmacInfo = new HMACInfo();
            if (!GetHMACInfo(hmacType, hmacInfoList, ref hmacInfo))
            {
                errorCode = GSFErrorCode.ERROR_VERITY_HMAC_FAIL_HMAC_TYPE;
                return false;
            }

            // The received hash is kept here because MakeGSFMessageHMAC overwrites message.hashVal
            // with the recomputed one.
            byte[] hashVal = message.hashVal;

            // The recomputed HMAC uses the type from the matched HMACInfo and the message's
            // current header and payload.
            if (!MakeGSFMessageHMAC(hmacInfo.hmacType, hmacInfo.hmacKey, ref message, ref gsfProtocolSerializer, ref errorCode))
            {
                return false;
            }

            // Differing lengths fail before the byte comparison, for example a 20-byte SHA1 value
            // against a 32-byte SHA256 one.
            if (hashVal.Length != message.hashVal.Length)
            {
                errorCode = GSFErrorCode.ERROR_VERITY_HMAC_FAIL;
                return false;
            }

            for (int ix = 0; ix < hashVal.Length; ++ix)
            {
                if (hashVal[ix] != message.hashVal[ix])
                {
                    errorCode = GSFErrorCode.ERROR_VERITY_HMAC_FAIL;
                    return false;
                }
            }

            // On a match the recomputed hash is zeroed in place, so message.hashVal ends up all
            // zeros rather than null. On a mismatch it keeps the recomputed value.
            Array.Clear(message.hashVal, 0, message.hashVal.Length);

            return true;
        }

        /// <summary>
        /// Overwrites message.hashVal with the HMAC of the current header and payload, so the
        /// header and payload must be final before this is called.
        /// </summary>
        public static bool SetGSFMessageHMAC(HMACType hmacType, HMACInfoList hmacInfoList, ref GSFMessage message, ref GSFProtocolSerializer gsfProtocolSerializer, ref GSFErrorCode errorCode)
        {
            if (HMACType.HMAC_NONE == hmacType)
            {
                return true;
            }

            HMACInfo hmacInfo = new HMACInfo();
            if (!GetHMACInfo(hmacType, hmacInfoList, ref hmacInfo))
            {
                errorCode = GSFErrorCode.ERROR_VERITY_HMAC_FAIL_HMAC_TYPE;
                return false;
            }

            if (!MakeGSFMessageHMAC(hmacInfo.hmacType, hmacInfo.hmacKey, ref message, ref gsfProtocolSerializer, ref errorCode))
            {
                return false;
            }

            return true;
        }
        
        public static bool EncryptGSFMessage(CipherType cipherType, CipherKeyList cipherKeyList, ref GSFMessage message, ref GSFErrorCode errorCode) 
        {
            if (CipherType.NONE == cipherType)
            {
                return true;
            }

            CipherKeyInfo cipherKeyInfo = new CipherKeyInfo();
            if (!GetCipherKeyInfo (cipherType, cipherKeyList, ref cipherKeyInfo)) 
            {
                errorCode = GSFErrorCode.ERROR_ENCRYPT_CIPHER_TYPE_FAIL;
                return false;
            }
            
            // AES
            if (CipherType.AES128 == cipherType ||
                CipherType.AES192 == cipherType ||
                CipherType.AES256 == cipherType)
            {
                byte[] cipherText = null;
                // AES uses the entry's secretKey and aesInitVec. A key whose length Aes rejects
                // makes Encrypt return false.
                if (!marble.crypto.aes.AesCbcCipher.Encrypt(message.payload, cipherKeyInfo.secretKey, cipherKeyInfo.aesInitVec, ref cipherText))
                {
                    errorCode = GSFErrorCode.ERROR_ENCRYPT_AES_ENCRYPT_FAIL;
                    return false;
                }

                // The payload is replaced by the padded ciphertext, which is 1 to 16 bytes longer.
                message.payload = cipherText;
            }
            // RC4
            else if (CipherType.RC4_40 == cipherType ||
                     CipherType.RC4_128 == cipherType)
            {
                // RC4 uses the whole secretKey for both RC4 types, and the payload length stays
                // the same.
                message.payload = marble.crypto.RC4.XORKeyStream(cipherKeyInfo.secretKey, message.payload);
            }
            else
            {
                errorCode = GSFErrorCode.ERROR_ENCRYPT_CIPHER_TYPE_UNKNOWN;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mirrors EncryptGSFMessage. For RC4, decryption is the same keystream XOR run again.
        /// </summary>
        public static bool DecryptGSFMessage(CipherType cipherType, CipherKeyList cipherKeyList, ref GSFMessage message, ref GSFErrorCode errorCode) 
        {
            if (CipherType.NONE == cipherType)
            {
                return true;
            }

            CipherKeyInfo cipherKeyInfo = new CipherKeyInfo();
            if (!GetCipherKeyInfo (cipherType, cipherKeyList, ref cipherKeyInfo)) 
            {
                errorCode = GSFErrorCode.ERROR_ENCRYPT_CIPHER_TYPE_FAIL;
                return false;
            }
            
            // AES
            if (CipherType.AES128 == cipherType ||
                CipherType.AES192 == cipherType ||
                CipherType.AES256 == cipherType)
            {
                byte[] plainText = null;
                if (!marble.crypto.aes.AesCbcCipher.Decrypt(message.payload, cipherKeyInfo.secretKey, cipherKeyInfo.aesInitVec, ref plainText))
                {
                    // On failure the payload is left as the ciphertext.
                    errorCode = GSFErrorCode.ERROR_DECRYPT_AES_DECRYPT_FAIL;
                    return false;
                }

                message.payload = plainText;
            }
            // RC4
            else if (CipherType.RC4_40 == cipherType ||
                     CipherType.RC4_128 == cipherType)
            {
                message.payload = marble.crypto.RC4.XORKeyStream(cipherKeyInfo.secretKey, message.payload);
            }
            else
            {
                errorCode = GSFErrorCode.ERROR_ENCRYPT_CIPHER_TYPE_UNKNOWN;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stores the result in message.hashVal only when the HMAC succeeds. An unknown type leaves
        /// hashVal as it was.
        /// </summary>
        static bool MakeHMAC(byte[] source, HMACType hmacType, byte[] hmacKey, ref GSFMessage message, ref GSFErrorCode errorCode)
        {
            byte[] hmacVal = null;
            if (!marble.crypto.HmacCrypto.MakeHMAC(source, hmacType, hmacKey, ref hmacVal, ref errorCode))
            {
                return false;
            }

            message.hashVal = hmacVal;

            return true;
        }

        static bool MakeGSFMessageHMAC(HMACType hmacType, byte[] hmacKey, ref GSFMessage message, ref GSFProtocolSerializer gsfProtocolSerializer, ref GSFErrorCode errorCode)
        {
            GSFMessageHeader gsfHeader = message.header;

            // Header-Payload하여 해쉬값을 구한다.
            MemoryStream hmacStream = new MemoryStream();
            // The header is serialized with the caller's protocol serializer, so sender and
            // receiver must produce identical header bytes. A 12-byte header with a 40-byte
            // payload gives a 52-byte HMAC input.
            gsfProtocolSerializer.Serialize(hmacStream, gsfHeader);
            
            byte[] headerBytes = hmacStream.ToArray();
            byte[] hmacValBytes = new byte[headerBytes.Length + message.payload.Length];

            Array.Copy(headerBytes, 0, hmacValBytes, 0, headerBytes.Length);
            Array.Copy(message.payload, 0, hmacValBytes, headerBytes.Length, message.payload.Length);

            hmacStream.Flush();
            hmacStream.Close();
            hmacStream.Dispose();

            if (!MakeHMAC(hmacValBytes, hmacType, hmacKey, ref message, ref errorCode))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the first entry whose type matches; later duplicates are ignored, and an empty
        /// list gives false.
        /// </summary>
        static bool GetHMACInfo(HMACType hmacType, HMACInfoList hmacInfoList, ref HMACInfo hmacInfo)
        {
            foreach (HMACInfo info in hmacInfoList.hmacInfos)
            {
                if (hmacType != info.hmacType)
                {
                    continue;
                }

                hmacInfo = info;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first key entry whose cipher type matches, or false if none does.
        /// </summary>
        static bool GetCipherKeyInfo(CipherType cipherType, CipherKeyList cipherKeyList, ref CipherKeyInfo cipherKeyInfo)
        {
            foreach (CipherKeyInfo info in cipherKeyList.keyInfos)
            {
                if (cipherType != info.cipherType)
                {
                    continue;
                }

                cipherKeyInfo = info;

                return true;
            }

            return false;
        }
    } // public class GsfCrypto
} // namespace marble.gsf
