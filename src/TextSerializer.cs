using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Diagnostics;

public class TextSerializer : MonoBehaviour    
{
    static private string _deserializeErrorString = string.Empty;

    /// <summary>
    /// Returns an empty string on a missing or unreadable file, so callers cannot tell it apart
    /// from an empty file; the reason is left in the shared error string.
    /// </summary>
    public static string LoadXmlFromFile(string _filePath)
    {
        if (false == File.Exists(_filePath))
        {
            _deserializeErrorString = string.Format("File({0}) does not exists", _filePath);
            return string.Empty;
        }

        using (StreamReader reader = new StreamReader(_filePath, Encoding.UTF8))
        {
            try
            {
                return reader.ReadToEnd();
            }
            catch (Exception ex)
            {
                DebugEx.LogWarning(ex.ToString());
                _deserializeErrorString = ex.ToString();
            }
            finally
            {
                reader.Close();
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// The key must match the algorithm, key and IV used by SerializeEncryptObject. A read that
    /// throws yields an empty string.
    /// </summary>
    public static string LoadXmlFromEncryptFile(string _filePath, SymmetricAlgorithm key)
    {
        if (false == File.Exists(_filePath))
        {
            _deserializeErrorString = string.Format("File({0}) does not exists", _filePath);
            return string.Empty;
        }
        
        using (FileStream fs = File.Open(_filePath, FileMode.Open))
        using (CryptoStream cs = new CryptoStream(fs, key.CreateDecryptor(), CryptoStreamMode.Read))
        using (StreamReader reader = new StreamReader(cs, Encoding.UTF8))
        {
            try
            {
                return reader.ReadToEnd();
            }
            catch (Exception ex)
            {
				DebugEx.LogWarning(ex.ToString());
				_deserializeErrorString = ex.ToString();
            }
            finally
            {
                reader.Close();
                cs.Close();
                fs.Close();
            }
        }
        return string.Empty;
    }

    public static string LoadXmlFromResource(string resourcePath, string txtName)
    {
        // The two parts are joined by plain concatenation, so resourcePath must end with its own
        // separator.
        TextAsset text = Resources.Load(resourcePath + txtName, typeof(TextAsset)) as TextAsset;
        if (text == null)
        {
            _deserializeErrorString = string.Format("Resource({0}) does not exists", txtName);
            return string.Empty;
        }
        return text.text;
    }

    /**
	 * Deserialize the type from a file.
	 * 	 
	 * 	@params 	path The XML file path.
	 * 	@params 	type The type which will be deserialized.
	 */
    public static object DeserializeObjectFromFile(string _filePath, Type _type)
    {
        // Cleared first so that an error left by an earlier call does not make this load return
        // null.
        _deserializeErrorString = string.Empty;
        string xml = LoadXmlFromFile(_filePath);
        // A missing file and an empty file both yield null.
        if (xml.Length <= 0)
        {
            return null;
        }

        return DeserializeObjectFromString(_filePath, xml, _type);        
    }

    public static object DeserializeObjectFromResource(string resourcePath, string txtName, Type _type)
    {
        _deserializeErrorString = string.Empty;
        string xml = LoadXmlFromResource(resourcePath, txtName);
        if (xml.Length <= 0)
        {
            return null;
        }

        return DeserializeObjectFromString(txtName, xml, _type);
    }

    /// <summary>
    /// Does not clear the shared error string itself. Any message already there, or any unknown
    /// node, element or attribute met while reading, makes this return null.
    /// </summary>
    public static object DeserializeObjectFromString(string source, string text, Type _type)
    {
        object result = null;
        StringReader xmlStringReader = null;
        XmlTextReader xmlTextReader = null;

        try
        {
            xmlStringReader = new StringReader(text);
            xmlTextReader = new XmlTextReader(xmlStringReader);
            // No resolver, so DTDs and external entities in the text are never fetched.
            xmlTextReader.XmlResolver = null;
            XmlSerializer serializer = new XmlSerializer(_type);
            // These handlers overwrite the error string, so only the last unknown item is kept,
            // yet any one of them discards the whole result.
            serializer.UnknownNode += new XmlNodeEventHandler(serializer_UnknownNode);
            serializer.UnknownElement += new XmlElementEventHandler(serializer_UnknownElement);
            serializer.UnknownAttribute += new XmlAttributeEventHandler(serializer_UnknownAttribute);

            result = serializer.Deserialize(xmlTextReader);
        }
        catch (Exception ex)
        {
            DebugEx.Log(ex.ToString());
            _deserializeErrorString += ex.ToString();
        }
        finally
        {
            if (xmlTextReader != null)
            {
                xmlTextReader.Close();
            }
            xmlTextReader = null;

            if (xmlStringReader != null)
            {
                xmlStringReader.Close();
            }
            xmlStringReader = null;
        }

        if (true == string.IsNullOrEmpty(_deserializeErrorString))
        {
            return result;
        }

        // The source is appended for the log, e.g. "Unknown Element : (3) foo::save.xml".
        _deserializeErrorString = _deserializeErrorString + "::" + source;
        return null;
    }

    public static object DeserializeObjectFromEncryptFile(string _filePath, Type _type, SymmetricAlgorithm key)
    {
        _deserializeErrorString = string.Empty;
        string xml = LoadXmlFromEncryptFile(_filePath, key);
        if (xml.Length <= 0)
        {
            return null;
        }

        return DeserializeObjectFromString(_filePath, xml, _type);
    }

    public static string GetDeserializedErrorString()
    {
        return _deserializeErrorString;
    }

    /**
	 * Serialize the object to an XML file.
	 * 
	 * 	@params 	path The output xml path.
	 * 	@params 	obj The object which will be serialized.
	 * 	@params 	type The Type to serialize.
	 */ 
    public static void SerializeObject(string path, object obj, Type type)
    {
        // The XML is built in memory and the file is written only when Serialize succeeds. A
        // failure inside Serialize is only logged and leaves the existing file untouched.
        using (MemoryStream buffer = new MemoryStream())
        using (TextWriter textWriter = new StreamWriter(buffer, Encoding.UTF8))
        {
            try
            {
                XmlSerializerNamespaces _namespaces = new XmlSerializerNamespaces();
                // An empty prefix and namespace stop the xsi and xsd declarations from being
                // written on the root element.
                _namespaces.Add("", "");
                XmlSerializer serializer = new XmlSerializer(type);
                serializer.Serialize(textWriter, obj, _namespaces);
            }
            catch (Exception ex)
            {
				DebugEx.LogWarning(ex.ToString());
                return;
            }
            finally
            {
                textWriter.Close();
            }
            File.WriteAllBytes(path, buffer.ToArray());
        }
    }

    public static void SerializeEncryptObject(string path, object obj, Type type, SymmetricAlgorithm key)
    {
        using (MemoryStream fs = new MemoryStream())
        using (CryptoStream cs = new CryptoStream(fs, key.CreateEncryptor(), CryptoStreamMode.Write))
        using (StreamWriter textWriter = new StreamWriter(cs, Encoding.UTF8))
        {
            try
            {
                XmlSerializerNamespaces _namespaces = new XmlSerializerNamespaces();
                _namespaces.Add("", "");
                XmlSerializer serializer = new XmlSerializer(type);
                serializer.Serialize(textWriter, obj, _namespaces);
            }
            catch (Exception ex)
            {
				DebugEx.LogWarning(ex.ToString());
                return;
            }
            finally
            {
                // Close order is writer, then crypto stream, then buffer. The crypto stream writes
                // its final padded block only on close, and without it the file cannot be
                // decrypted.
                textWriter.Close();
                cs.Close();
                fs.Close();
            }
            File.WriteAllBytes(path, fs.ToArray());
        }
    }

    static void serializer_UnknownNode(object sender, XmlNodeEventArgs e)
    {
        _deserializeErrorString = string.Format("Unknown Node : ({0}) {1} / {2}", e.LineNumber, e.Name, e.Text);
    }

    static void serializer_UnknownElement(object sender, XmlElementEventArgs e)
    {
        _deserializeErrorString = string.Format("Unknown Element : ({0}) {1}", e.LineNumber, e.Element.Name);
    }

    static void serializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
    {
        _deserializeErrorString = string.Format("Unknown Attribute : ({0}) {1} / {2}", e.LineNumber, e.Attr.Name, e.Attr.Value);
    }

    public static string UTF8ByteArrayToString(Byte[] _characters)
    {
        UTF8Encoding _encoder = new UTF8Encoding();
        string _string = _encoder.GetString(_characters);
        return _string;
    }

    public static Byte[] StringToUTF8ByteArray(string _string)
    {
        UTF8Encoding _encoder = new UTF8Encoding();
        Byte[] _byteArray = _encoder.GetBytes(_string);
        return _byteArray;
    }

    public static string GetDocumentsFilePath(string fileName)
    {
        if (true == Application.isEditor)
        {
            var editorAssetPath = "Assets";
            // Strips the trailing "Assets" from dataPath to get the project root, e.g.
            // "/proj/Assets" gives "/proj/".
            var editorDataPath = Application.dataPath.Substring(0, Application.dataPath.Length - editorAssetPath.Length);         
            return Path.Combine(editorDataPath, fileName);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            return Path.Combine(Application.persistentDataPath, fileName);
        }

        return Path.Combine(Application.dataPath, fileName);
    }

    public static string GetTemporaryCachedPath(string filename)
    {
        // On other platforms this falls back to the documents path, so cache and documents then
        // share a folder.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            return Path.Combine(Application.temporaryCachePath, filename);
        }

        return GetDocumentsFilePath(filename);
    }

    /**
     * Format the time to [Minutes:Seconds.Milliseconds(2)]
     */    
    public static string ConvertMillisecondsToRecord(Stopwatch watch)
    {        
        return ConvertMillisecondsToRecord((int)watch.ElapsedMilliseconds);
    }
    
    public static string ConvertMillisecondsToRecord(TimeSpan span)
    {
        return ConvertMillisecondsToRecord((int)span.TotalMilliseconds);
    }

    /// <summary>
    /// Zero or negative gives "-:--.--". Hours are dropped, so 83456 ms gives "1:23.45" and 3723000
    /// ms gives "2:03.00".
    /// </summary>
    public static string ConvertMillisecondsToRecord(int millisecond)
    {
        string record = "-:--.--";
        if (millisecond > 0)
        {
            TimeSpan span = TimeSpan.FromMilliseconds(millisecond);
            record = string.Format("{0}:{1:D2}.{2:D2}", span.Minutes, span.Seconds, span.Milliseconds / 10);
        }

        return record;
    }

    public static string DateTimeNow()
    {
        return System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss");
    }
}
