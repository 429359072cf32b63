/*
 * Computes an HMAC of source with hmacKey and returns it through hmacVal. hmacType picks
 * HMAC-SHA1, which gives 20 bytes, or HMAC-SHA256, which gives 32 bytes.
 */
using System.Security.Cryptography;
using marble.gsf.error;

namespace marble.crypto
{
    public class HmacCrypto
    {
        public static bool MakeHMAC(byte[] source, HMACType hmacType, byte[] hmacKey, ref byte[] hmacVal, ref GSFErrorCode errorCode)
        {
            if (HMACType.HMAC_SHA1 == hmacType)
            {
                HMACSHA1 hmac = new HMACSHA1(hmacKey);
                hmacVal = hmac.ComputeHash(source);
            }
            else if (HMACType.HMAC_SHA256 == hmacType)
            {
                HMACSHA256 hmac = new HMACSHA256(hmacKey);
                hmacVal = hmac.ComputeHash(source);
            }
            else
            {
                // Any other type, HMAC_NONE included, sets the error code and leaves hmacVal as it
                // was.
                errorCode = GSFErrorCode.ERROR_HMAC_TYPE_UNKNOWN;
                return false;
            }

            return true;
        }
    } // public class HmacCrypto
} // namespace marble.crypto
