// The game's message base: reflection (de)serialisation of message fields, the reply step and the session values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Base of every message and of each message's nested _Data. A message's fields (all instance
/// fields, by their C# names) become the JSON object sent to the server, and a reply's JSON object
/// is written back into the fields of the class that the request's ResponseProtocol names.
/// </summary>
public class Protocol
{
    // Session and account values, set by the login reply and sent in each request header.
    public static string Session0 = string.Empty;
    public static string Session1 = string.Empty;
    public static long AccountIdx = 0;
    public static string Id = string.Empty;
    public static string LoginKey = string.Empty;
    public static string NickName = string.Empty;
    /// <summary>
    /// The last personal info a reply carried; nIdx stays 0 until a login has succeeded.
    /// </summary>
    public static _PCInfo PCInfo = new _PCInfo();

    static string channelName = string.Empty;
    static string appName = "com.example.app";

    public static string GetChannelName() { return channelName; }
    public static void SetChannelName(string name) { channelName = name; }
    public static string GetAppName() { return appName; }

    /// <summary>
    /// Forgets the session before a new login, so the login request carries no old session.
    /// </summary>
    public static void ResetSession()
    {
        Session0 = string.Empty;
        Session1 = string.Empty;
        AccountIdx = 0;
        Id = string.Empty;
    }

    /// <summary>
    /// The reply class that the server's answer is read into; a request without one cannot be answered.
    /// </summary>
    public virtual Protocol ResponseProtocol() { return null; }

    public virtual void PostProcess() { }

    /// <summary>
    /// Runs PostProcess, then, on a successful reply carrying m_Data.m_PCInfo, refreshes the user data from it.
    /// </summary>
    public virtual void PostProcess(IDictionary dic)
    {
        PostProcess();
        if (!IsSuccess(dic))
            return;
        IDictionary pcDic = Child(Child(dic, "m_Data"), "m_PCInfo");
        if (pcDic == null)
            return;
        _PCInfo pc = new _PCInfo();
        pc.DeserializeField(pcDic);
        PCInfo = pc;
        UserData.Instance.UpdateData(pc);
    }

    /// <summary>
    /// Merges the reply's m_Data entries into the current personal info where the names match
    /// (e.g. m_PlayerCardInven entries), then refreshes the user data from it.
    /// </summary>
    protected void UpdateSimpleUserData(IDictionary dic)
    {
        _PCInfo pc = UserData.Instance.PCInfo;
        IDictionary data = Child(dic, "m_Data");
        if (pc == null || data == null || !IsSuccess(dic))
            return;
        pc.DeserializeField(data);
        UserData.Instance.UpdateData(pc);
    }

    /// <summary>
    /// Builds the request's reply object, fills it from the reply dictionary and post-processes it.
    /// </summary>
    public static Protocol Process(Protocol request, IDictionary response)
    {
        Protocol reply = request.ResponseProtocol();
        if (reply == null)
            throw new InvalidOperationException(request.GetType().Name + " names no reply class");
        reply.DeserializeField(response);
        reply.PostProcess(response);
        return reply;
    }

    public IDictionary SerializeField() { return SerializeObject(this); }

    public void DeserializeField(IDictionary dic) { Fill(this, dic); }

    public override string ToString() { return MiniJSON.Json.Serialize(SerializeField()); }

    static bool IsSuccess(IDictionary dic)
    {
        IDictionary header = Child(dic, "MSGHeader");
        return header != null && header["bResult"] is bool && (bool)header["bResult"];
    }

    static IDictionary Child(IDictionary dic, string key)
    {
        return dic == null ? null : dic[key] as IDictionary;
    }

    // Instance fields of the type and its bases, skipping compiler-made backing fields.
    static List<FieldInfo> Fields(Type type)
    {
        List<FieldInfo> fields = new List<FieldInfo>();
        for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.Name.Contains("<") && !f.IsNotSerialized)
                    fields.Add(f);
            }
        }
        return fields;
    }

    static Dictionary<string, object> SerializeObject(object obj)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        foreach (FieldInfo f in Fields(obj.GetType()))
            dic[f.Name] = ToJsonValue(f.GetValue(obj));
        return dic;
    }

    // Gives MiniJSON's shapes: long for integers and enums, double for reals, lists and string-keyed dictionaries.
    static object ToJsonValue(object v)
    {
        if (v == null || v is string || v is bool || v is ulong)
            return v;
        if (v is Enum)
            return Convert.ToInt64(v, CultureInfo.InvariantCulture);
        if (v is float)
            return double.Parse(((float)v).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        if (v is double || v is decimal)
            return Convert.ToDouble(v, CultureInfo.InvariantCulture);
        if (v.GetType().IsPrimitive)
            return Convert.ToInt64(v, CultureInfo.InvariantCulture);
        IDictionary dic = v as IDictionary;
        if (dic != null)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            foreach (DictionaryEntry e in dic)
                result[Convert.ToString(e.Key, CultureInfo.InvariantCulture)] = ToJsonValue(e.Value);
            return result;
        }
        IEnumerable list = v as IEnumerable;
        if (list != null)
        {
            List<object> result = new List<object>();
            foreach (object item in list)
                result.Add(ToJsonValue(item));
            return result;
        }
        return SerializeObject(v);
    }

    // Sets each field whose name is a key of dic; fields without a key keep their value.
    static void Fill(object target, IDictionary dic)
    {
        if (dic == null)
            return;
        foreach (FieldInfo f in Fields(target.GetType()))
        {
            if (dic.Contains(f.Name))
                f.SetValue(target, FromJsonValue(dic[f.Name], f.FieldType, f.GetValue(target)));
        }
    }

    // Converts a MiniJSON value to the declared type. Nested objects and dictionaries are filled in place when they exist.
    static object FromJsonValue(object v, Type type, object existing)
    {
        if (v == null)
            return type.IsValueType ? existing : null;
        if (type == typeof(object) || type.IsInstanceOfType(v) && !(v is IDictionary) && !(v is IList))
            return v;
        if (type.IsEnum)
            return v is string ? Enum.Parse(type, (string)v) : Enum.ToObject(type, Convert.ToInt64(v, CultureInfo.InvariantCulture));
        if (type == typeof(string))
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        if (type.IsPrimitive || type == typeof(decimal))
            return Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
        if (type.IsArray)
        {
            IList src = (IList)v;
            Type elem = type.GetElementType();
            Array array = Array.CreateInstance(elem, src.Count);
            for (int i = 0; i < src.Count; i++)
                array.SetValue(FromJsonValue(src[i], elem, null), i);
            return array;
        }
        if (typeof(IDictionary).IsAssignableFrom(type))
        {
            IDictionary dic = (IDictionary)(existing ?? Activator.CreateInstance(type, true));
            Type[] args = type.IsGenericType ? type.GetGenericArguments() : new Type[] { typeof(object), typeof(object) };
            foreach (DictionaryEntry e in (IDictionary)v)
                dic[FromJsonValue(e.Key, args[0], null)] = FromJsonValue(e.Value, args[1], null);
            return dic;
        }
        if (typeof(IList).IsAssignableFrom(type))
        {
            IList list = (IList)Activator.CreateInstance(type, true);
            Type elem = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
            foreach (object item in (IList)v)
                list.Add(FromJsonValue(item, elem, null));
            return list;
        }
        object obj = existing ?? Activator.CreateInstance(type, true);
        Fill(obj, v as IDictionary);
        return obj;
    }
}
