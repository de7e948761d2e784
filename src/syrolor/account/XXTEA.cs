/*
 * Encrypt packs the text into little-endian 32-bit words plus a length word and runs the XXTEA
 * rounds over them with four key words; Decrypt runs the same rounds backwards and checks the
 * length word to tell a wrong key.
 */
using System;
using System.Text;

/// <summary>
/// The XXTEA cipher over UTF-8 text, as the account socket's frames use it: the text's length is
/// encrypted in an extra last word; the key is its UTF-8 bytes padded or cut to 16 bytes.
/// </summary>
public class XXTEA
{
    private const uint DELTA = 0x9E3779B9;

    public static byte[] Encrypt(string data, string key)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(data);
        // Empty text gives an empty array, and Decrypt turns an empty array back into empty text.
        if (bytes.Length == 0)
        {
            return bytes;
        }
        return ToBytes(Encrypt(ToWords(bytes, true), ToWords(FixKey(key), false)), false);
    }

    /// <summary>
    /// The text, or null when the data was not encrypted with this key.
    /// </summary>
    public static string Decrypt(byte[] data, string key)
    {
        if (data.Length == 0)
        {
            return string.Empty;
        }
        byte[] bytes = ToBytes(Decrypt(ToWords(data, false), ToWords(FixKey(key), false)), true);
        return bytes == null ? null : Encoding.UTF8.GetString(bytes);
    }

    private static uint MX(uint sum, uint y, uint z, int p, uint e, uint[] k)
    {
        return (((z >> 5) ^ (y << 2)) + ((y >> 3) ^ (z << 4))) ^ ((sum ^ y) + (k[(p & 3) ^ e] ^ z));
    }

    private static uint[] Encrypt(uint[] v, uint[] k)
    {
        // Fewer than two words are left unchanged; non-empty text always has at least two,
        // counting the length word.
        int n = v.Length - 1;
        if (n < 1)
        {
            return v;
        }
        uint z = v[n], y, sum = 0, e;
        // Round count is 6 + 52 / words: 8 bytes of text give 2 data words plus the length word,
        // so 6 + 17 = 23 rounds.
        int p, q = 6 + 52 / (n + 1);
        while (0 < q--)
        {
            sum += DELTA;
            e = sum >> 2 & 3;
            for (p = 0; p < n; p++)
            {
                y = v[p + 1];
                z = v[p] += MX(sum, y, z, p, e, k);
            }
            y = v[0];
            z = v[n] += MX(sum, y, z, p, e, k);
        }
        return v;
    }

    private static uint[] Decrypt(uint[] v, uint[] k)
    {
        int n = v.Length - 1;
        if (n < 1)
        {
            return v;
        }
        uint z, y = v[0], e;
        int p, q = 6 + 52 / (n + 1);
        // Starts from the sum Encrypt ended with; the product is cut to 32 bits by the cast, and
        // each round steps it down by DELTA to zero.
        uint sum = (uint)(q * DELTA);
        while (sum != 0)
        {
            e = sum >> 2 & 3;
            for (p = n; p > 0; p--)
            {
                z = v[p - 1];
                y = v[p] -= MX(sum, y, z, p, e, k);
            }
            z = v[n];
            y = v[0] -= MX(sum, y, z, p, e, k);
            sum -= DELTA;
        }
        return v;
    }

    private static byte[] FixKey(string key)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(key);
        Array.Resize(ref bytes, 16);
        return bytes;
    }

    private static uint[] ToWords(byte[] data, bool withLength)
    {
        int n = (data.Length + 3) >> 2;
        uint[] words = new uint[withLength ? n + 1 : n];
        if (withLength)
        {
            words[n] = (uint)data.Length;
        }
        for (int i = 0; i < data.Length; i++)
        {
            // Byte i lands in word i / 4 at bit 8 * (i % 4), so each word's first byte is its
            // lowest.
            words[i >> 2] |= (uint)data[i] << ((i & 3) << 3);
        }
        return words;
    }

    private static byte[] ToBytes(uint[] words, bool withLength)
    {
        int n = words.Length << 2;
        if (withLength)
        {
            int m = (int)words[words.Length - 1];
            n -= 4;
            // The stored length must fit the data words: 3 data words leave n = 12 bytes, so only
            // 9 to 12 is accepted; any other value, as a wrong key gives, returns null.
            if (m < n - 3 || m > n)
            {
                return null;
            }
            n = m;
        }
        byte[] bytes = new byte[n];
        for (int i = 0; i < n; i++)
        {
            bytes[i] = (byte)(words[i >> 2] >> ((i & 3) << 3));
        }
        return bytes;
    }
}
