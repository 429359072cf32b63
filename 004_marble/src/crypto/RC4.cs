/*
 * Applies the RC4 keystream to data and returns a new buffer of the same length. The key schedule
 * permutes s from the repeated key bytes, and each data byte is then XORed with the next keystream
 * byte, so the same call both encrypts and decrypts.
 */
namespace marble.crypto
{
    public class RC4
    {
        public static byte[] XORKeyStream(byte[] pwd, byte[] data)
        {
            int m, j, n, x, y;
            int[] s = new int[256];
            int[] k = new int[256];
            byte[] buf = new byte[data.Length];

            for (n = 0; n < 256; ++n)
            {
                // Key bytes repeat to fill all 256 slots: a 5-byte key puts pwd[0] at k[0], k[5],
                // k[10] and so on. An empty key throws DivideByZeroException here.
                k[n] = pwd[n % pwd.Length];
                s[n] = n;
            }

            for (j = n = 0; n < 256; ++n)
            {
                j = (j + s[n] + k[n]) % 256;

                y = s[n];
                s[n] = s[j];
                s[j] = y;
            }

            m = n = j = 0;
            for (int i = 0; i < data.Length; ++i)
            {
                m++;
                m %= 256;
                n += s[m];
                n %= 256;

                y = s[m];
                s[m] = s[n];
                s[n] = y;

                x = s[(s[m] + s[n]) % 256];
                buf[i] = (byte)(data[i] ^ x);
            }

            return buf;
        }
    }
}
