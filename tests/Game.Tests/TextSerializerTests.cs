/*
 * Tests cover TextSerializer's file and string reads, including the shared error string that each
 * read leaves behind.
 */
using System.IO;
using Xunit;

// TextSerializer reads the game's XML data from files and strings.
public class TextSerializerTests
{
    /// <summary>
    /// Public fields with no attributes map to child elements of the same names.
    /// </summary>
    public class Sample { public int Id; public string Name; }

    [Fact]
    public void MissingFileReadsAsEmptyAndDeserializesToNull()
    {
        // The GUID makes sure the path names no existing file.
        string path = Path.Combine(Path.GetTempPath(), "no-such-file-" + System.Guid.NewGuid() + ".xml");
        Assert.Equal(string.Empty, TextSerializer.LoadXmlFromFile(path));
        Assert.Null(TextSerializer.DeserializeObjectFromFile(path, typeof(Sample)));
        // The failed read leaves its message in shared state for GetDeserializedErrorString.
        Assert.Contains("does not exists", TextSerializer.GetDeserializedErrorString());
    }

    [Fact]
    public void XmlStringDeserializesAndUnknownElementDiscardsTheResult()
    {
        string empty = Path.GetTempFileName();
        TextSerializer.DeserializeObjectFromFile(empty, typeof(Sample)); // an empty file clears the shared error
        File.Delete(empty);
        var ok = (Sample)TextSerializer.DeserializeObjectFromString("s", "<Sample><Id>7</Id><Name>Kim</Name></Sample>", typeof(Sample));
        Assert.Equal(7, ok.Id);
        Assert.Equal("Kim", ok.Name);
        // An element the type lacks makes the whole read return null, although Id parsed.
        Assert.Null(TextSerializer.DeserializeObjectFromString("s", "<Sample><Id>7</Id><Extra/></Sample>", typeof(Sample)));
        // The error message ends with "::" and the name passed as the first argument.
        Assert.EndsWith("::s", TextSerializer.GetDeserializedErrorString());
    }
}
