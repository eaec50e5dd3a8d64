/*
 * Encrypts and decrypts strings with AES-256 (Rijndael with a 128-bit block) in CBC mode with
 * PKCS7 padding, using a fixed key and an IV cut from that key. Ciphertext travels as an uppercase
 * hex string, so Encrypt ends with ByteArrayToHex and Decrypt starts with HexToByteArray, and the
 * two round-trip only because both build the cipher identically.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class Cryptography
{
    static readonly string key = "ENCRYPTION_KEY_PLACEHOLDER_32CHR";
    /// <summary>
    /// Remove(16) keeps the first 16 characters, which in UTF-8 give the 16-byte IV that a 128-bit
    /// block needs; a key shorter than 16 characters would make this throw.
    /// </summary>
    static readonly string iv = key.Remove(16);

    public static string Encrypt(string input)
    {
        // With KeySize 256 the key must encode to exactly 32 UTF-8 bytes, otherwise assigning
        // rDel.Key throws.
        byte[] keyBytes = Encoding.UTF8.GetBytes(key);
        byte[] ivBytes = Encoding.UTF8.GetBytes(iv);

        RijndaelManaged rDel = new RijndaelManaged();
        rDel.KeySize = 256;
        rDel.BlockSize = 128;
        rDel.Mode = CipherMode.CBC;
        rDel.Padding = PaddingMode.PKCS7;
        rDel.IV = ivBytes;
        rDel.Key = keyBytes;

        ICryptoTransform cTransform = rDel.CreateEncryptor(rDel.Key, rDel.IV);

        byte[] cipherTextArray = null;

        using (MemoryStream ms = new MemoryStream())
        {
            using (CryptoStream cs = new CryptoStream(ms, cTransform, CryptoStreamMode.Write))
            {
                // UTF-8 is used on both sides, so non-ASCII text survives the round trip.
                byte[] clearByteArray = Encoding.UTF8.GetBytes(input);

                cs.Write(clearByteArray, 0, clearByteArray.Length);
            }

            // ToArray runs after the inner using has disposed the CryptoStream, which is what
            // flushes the final padded block into ms.
            cipherTextArray = ms.ToArray();
        }

        return ByteArrayToHex(cipherTextArray);
    }

    public static string Decrypt(string input)
    {
        byte[] keyBytes = Encoding.UTF8.GetBytes(key);
        byte[] ivBytes = Encoding.UTF8.GetBytes(iv);

        RijndaelManaged rDel = new RijndaelManaged();
        rDel.KeySize = 256;
        rDel.BlockSize = 128;
        rDel.Mode = CipherMode.CBC;
        rDel.Padding = PaddingMode.PKCS7;
        rDel.IV = ivBytes;
        rDel.Key = keyBytes;

        byte[] cipherTextArray = HexToByteArray(input);

        // The parameterless CreateDecryptor uses the Key and IV set above, matching Encrypt's
        // explicit call.
        ICryptoTransform cTransform = rDel.CreateDecryptor();

        byte[] clearArray = null;

        using (MemoryStream ms = new MemoryStream())
        {
            using (CryptoStream cs = new CryptoStream(ms, cTransform, CryptoStreamMode.Write))
            {
                // A wrong key or damaged hex makes padding removal fail, which throws when the
                // CryptoStream is disposed.
                cs.Write(cipherTextArray, 0, cipherTextArray.Length);
            }

            clearArray = ms.ToArray();
        }

        string cipherText = Encoding.UTF8.GetString(clearArray);

        return cipherText;
    }

    /// <summary>
    /// Reads two hex digits per byte, e.g. "0AFF" gives {0x0A, 0xFF}; either letter case parses, an
    /// odd length throws on the last Substring, and a non-hex digit throws.
    /// </summary>
    public static byte[] HexToByteArray(string hex)
    {
        int len = hex.Length;
        byte[] array = new byte[len / 2];

        for (int ix = 0; ix < len; ix += 2)
        {
            array[ix / 2] = Convert.ToByte(hex.Substring(ix, 2), 16);
        }

        return array;
    }

    public static string ByteArrayToHex(byte[] ba)
    {
        // BitConverter yields "0A-FF" for {0x0A, 0xFF}; dropping the dashes gives "0AFF".
        string hex = BitConverter.ToString(ba);
        return hex.Replace("-", "");
    }
}
