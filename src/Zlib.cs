// The game's Zlib helper: raw deflate over DotNetZip, as the network body and ZlibTest use it.
public static class Zlib
{
    public static byte[] Zip(byte[] data)
    {
        return Ionic.Zlib.DeflateStream.CompressBuffer(data);
    }

    public static byte[] Unzip(byte[] data)
    {
        return Ionic.Zlib.DeflateStream.UncompressBuffer(data);
    }
}
