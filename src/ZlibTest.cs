/*
 * Deflate experiments with Ionic.Zlib on fixed local file paths. Start runs TestUnzip, which
 * inflates one file into another, and TestDecrypt, which is empty. TestZip compresses a file after
 * decoding and re-encoding its bytes as UTF-16. Test logs the Base64 form of a compressed constant
 * string.
 */
using UnityEngine;
using System.IO;

using Ionic.Zlib;

public class ZlibTest : MonoBehaviour {

    public static byte[] compressed;

    public static string restored = string.Empty;

	// Use this for initialization
	void Start () {

        TestUnzip();
        TestDecrypt();
	}

    public static void TestDecrypt()
    {
       
    }

    public static void Test()
    {
        string input = ".................................";

        // The deflated bytes are shown as Base64 so they print as text.
        DebugEx.Log(System.Convert.ToBase64String(
        DeflateStream.CompressString(input)));
    }

    public static void TestZip()
    {
       

        using (FileStream fsin = File.OpenRead("D:/Test/ItemInfoz.json"))
        {
            using (FileStream fsOut = File.OpenWrite("D:/Test/ItemInfozDeflateUnicode"))
            {
                // Nested usings dispose inner streams first, so the compressor writes its final
                // block before the output file is disposed.
                using (DeflateStream compressor = new DeflateStream(fsOut, CompressionMode.Compress))
                {
                    // The whole file is buffered first because decoding needs all the bytes at
                    // once.
                    using (MemoryStream msToCompress = new MemoryStream())
                    {
                        byte[] data = new byte[1024];
                        int fSizeToCompress;
                        // Copies in 1 KB chunks until Read returns 0 at end of file.
                        while ((fSizeToCompress = fsin.Read(data, 0, data.Length)) != 0)
                        {
                            msToCompress.Write(data, 0, fSizeToCompress);
                        }

                        // Decodes as UTF-16 and encodes back with the same encoding before
                        // compressing.
                        string str = System.Text.Encoding.Unicode.GetString(msToCompress.ToArray());
                        var sourceByte = System.Text.Encoding.Unicode.GetBytes(str);
                        compressor.Write(sourceByte, 0, sourceByte.Length);
                    }
                }
            }
        }
    }

    public static void TestUnzip()
    {
        using (FileStream fsin = File.OpenRead("D:/Test/222.zip"))
        {
            using (DeflateStream decompressor = new DeflateStream(fsin, CompressionMode.Decompress))
            {
                using (FileStream fsOut = File.OpenWrite("D:/Test/inflate222"))
                {
                    byte[] data = new byte[1024];
                    int length;
                    // Inflates in 1 KB chunks until the decompressor returns 0.
                    while ((length = decompressor.Read(data, 0, data.Length)) != 0)
                    {
                        fsOut.Write(data, 0, length);
                    }
                }
            }
        }
    }
}
