using System.Text.RegularExpressions;
using Xunit;

// The request cipher that every message to the server goes through.
public class CryptographyTests
{
    [Fact]
    public void EncryptGivesUppercaseHexAndDecryptsBack()
    {
        string json = "{\"Msg\":{\"MSGHeader\":{\"nCmd\":10101}}}";
        string hex = Cryptography.Encrypt(json);
        Assert.Matches(new Regex("^[0-9A-F]+$"), hex);
        Assert.Equal(0, hex.Length % 32);
        Assert.Equal(hex, Cryptography.Encrypt(json));
        Assert.Equal(json, Cryptography.Decrypt(hex));
    }
}
