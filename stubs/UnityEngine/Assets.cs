// Stand-in for UnityEngine.Resources, AssetBundle and AssetBundleRequest, reading plain files, plus the engine's
// field serialization (what Instantiate copies, what an empty scene fills in).
//
// File formats, looked up under EngineHost.DataPath + "/Resources/<path>" or "/AssetBundles/<bundle>/<name>":
// - <name>.prefab.json — a prefab: {"name": "Root", "active": true, "tag": "Untagged", "layer": 0,
//     "position": [x,y,z], "rotation": [x,y,z] (euler), "scale": [x,y,z],       (all optional, local)
//     "components": [{"$type": "UILabel", "$enabled": true, "text": "Hi", "target": "Panel/Icon"}, ...],
//     "children": [ <same shape> ]}
//   Component fields are the serialized ones (public or [SerializeField]); null leaves one unassigned (no blank child
//   is made for it). A value for a UnityEngine.Object field is a string: a path inside the prefab ("" = the root,
//   "A/B" = a descendant; gives the GameObject, or its component of the field's type) or else the name of an asset in
//   the same bundle or under Resources.
//   Loading gives an inactive template (no life cycle); Instantiate gives live copies.
// - <name>.asset.json — a ScriptableObject (data table): {"$type": "ClassName", <serialized fields>}. Without "$type"
//   the requested type is used, else the class named like the file. Filled with Newtonsoft (PopulateObject).
// - <name>.txt | .xml | .json | .bytes — a TextAsset.
// - Art (textures, sounds, fonts, materials, clips): a file of any content named <name>.png/.jpg/.tga/.wav/.ogg/
//   .mp3/.ttf/.otf/.mat/.anim, or, when an art type is asked for, nothing at all: a blank placeholder named after it.
//   A .anim file may hold the clip's length in seconds (an Animation's "clips" name them).
// A missing prefab, data table or text gives null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return AssetFiles.Load(Path.Combine(EngineHost.DataPath, "Resources"), path, systemTypeInstance, null);
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }

        internal static void ClearCache() { AssetFiles.cache.Clear(); }
    }

    public class AssetBundle : Object
    {
        readonly string folder;

        AssetBundle(string folder) { this.folder = folder; }

        // The bundle stored under DataPath/AssetBundles/<bundleName>/, or null if there is no such folder.
        public static AssetBundle OpenBundle(string bundleName)
        {
            string dir = Path.Combine(EngineHost.DataPath, "AssetBundles", bundleName);
            // A bundle with no folder holds only art: every load from it is a blank placeholder.
            return new AssetBundle(dir) { name = bundleName };
        }

        public Object Load(string name, Type type) { return AssetFiles.Load(folder, name, type, this); }

        public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest(Load(name, type)); }

        public Object[] LoadAll()
        {
            return (Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0]).Select(AssetFiles.AssetName).Distinct()
                .Select(n => Load(n, typeof(Object))).Where(o => o != null).ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            foreach (string key in AssetFiles.cache.Keys.Where(k => k.StartsWith(folder + "|")).ToArray()) AssetFiles.cache.Remove(key);
            destroyed = true;
        }
    }

    // Loads at once: done by the next frame a coroutine waits on it.
    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset) { this.asset = asset; isDone = true; progress = 1f; }
        public Object asset { get; }
    }

    internal static class AssetFiles
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".txt", ".xml", ".json", ".bytes" };
        static readonly Dictionary<string, Type> artExtensions = new Dictionary<string, Type>
        {
            [".png"] = typeof(Texture), [".jpg"] = typeof(Texture), [".tga"] = typeof(Texture),
            [".wav"] = typeof(AudioClip), [".ogg"] = typeof(AudioClip), [".mp3"] = typeof(AudioClip),
            [".ttf"] = typeof(Font), [".otf"] = typeof(Font), [".mat"] = typeof(Material), [".anim"] = typeof(AnimationClip),
        };

        internal static string AssetName(string file)
        {
            string n = Path.GetFileName(file);
            foreach (string ext in new[] { ".prefab.json", ".asset.json" })
                if (n.EndsWith(ext)) return n.Substring(0, n.Length - ext.Length);
            return Path.GetFileNameWithoutExtension(n);
        }

        static bool Wants(Type requested, Type found) { return requested.IsAssignableFrom(found); }

        internal static Object Load(string folder, string name, Type type, AssetBundle bundle)
        {
            string basePath = Path.Combine(folder, name);
            bool componentAsked = typeof(Component).IsAssignableFrom(type);
            if ((Wants(type, typeof(GameObject)) || componentAsked) && File.Exists(basePath + ".prefab.json"))
            {
                var root = (GameObject)Cached(folder, name, "prefab", () => BuildPrefab(basePath + ".prefab.json", bundle));
                return componentAsked ? root.GetComponent(type) : root;
            }
            if ((type == typeof(Object) || typeof(ScriptableObject).IsAssignableFrom(type)) && File.Exists(basePath + ".asset.json"))
                return Checked(Cached(folder, name, "asset", () => LoadScriptable(basePath + ".asset.json", type, bundle)), type);
            if (Wants(type, typeof(TextAsset)))
                foreach (string ext in textExtensions)
                    if (File.Exists(basePath + ext))
                        return Cached(folder, name, "text", () => new TextAsset(Path.GetFileName(name), File.ReadAllBytes(basePath + ext)));
            string dir = Path.GetDirectoryName(basePath);
            if (Directory.Exists(dir))
                foreach (string file in Directory.GetFiles(dir, Path.GetFileName(name) + ".*"))
                    if (artExtensions.TryGetValue(Path.GetExtension(file).ToLowerInvariant(), out Type art) && AssetName(file) == Path.GetFileName(name) && Wants(type, art))
                    {
                        Object placeholder = Placeholder(folder, name, art);
                        // A clip's file may hold its length in seconds.
                        if (placeholder is AnimationClip clip && float.TryParse(File.ReadAllText(file), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float length))
                            clip.length = length;
                        return placeholder;
                    }
            if (type != typeof(Object) && !Wants(type, typeof(GameObject)) && !componentAsked && !typeof(ScriptableObject).IsAssignableFrom(type) && !Wants(type, typeof(TextAsset)))
                return Placeholder(folder, name, type);
            // An art-only bundle (no folder) holds models: a model asked for is a blank object named after it.
            if (bundle != null && !Directory.Exists(folder) && (type == typeof(Object) || Wants(type, typeof(GameObject))))
                return Cached(folder, name, "prefab", () => new GameObject(Path.GetFileName(name)) { isAsset = true });
            return null;
        }

        static Object Checked(Object o, Type type) { return o != null && type.IsInstanceOfType(o) ? o : null; }

        static Object Cached(string folder, string name, string kind, Func<Object> make)
        {
            string key = folder + "|" + name + "|" + kind;
            if (!cache.TryGetValue(key, out Object o) || o == null) cache[key] = o = make();
            return o;
        }

        // A blank art asset of the type asked for (a concrete engine subclass if that type is abstract).
        static Object Placeholder(string folder, string name, Type type)
        {
            if (type.IsAbstract)
                type = typeof(Object).Assembly.GetTypes().FirstOrDefault(t => type.IsAssignableFrom(t) && !t.IsAbstract);
            if (type == null || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return null;
            return Cached(folder, name, type.FullName, () =>
            {
                var o = (Object)Activator.CreateInstance(type, true);
                o.name = Path.GetFileName(name);
                return o;
            });
        }

        static Object LoadScriptable(string file, Type requested, AssetBundle bundle)
        {
            JObject j = JObject.Parse(File.ReadAllText(file));
            string typeName = (string)j["$type"];
            j.Remove("$type");
            string fileName = AssetName(file);
            Type t = typeName != null ? Serialization.FindType(typeName)
                : typeof(ScriptableObject).IsAssignableFrom(requested) && !requested.IsAbstract ? requested
                : Serialization.FindType(fileName);
            if (t == null || !typeof(ScriptableObject).IsAssignableFrom(t))
            {
                Debug.LogError("No ScriptableObject type for " + file);
                return null;
            }
            var so = (ScriptableObject)Activator.CreateInstance(t, true);
            so.name = fileName;
            Serialization.Populate(j, so, new ReferenceConverter(null, bundle));
            so.Loaded();
            return so;
        }

        static GameObject BuildPrefab(string file, AssetBundle bundle)
        {
            var fills = new List<KeyValuePair<Component, JObject>>();
            GameObject root;
            using (EngineHost.Suspend())
            {
                root = BuildNode(JObject.Parse(File.ReadAllText(file)), null, fills);
                var refs = new ReferenceConverter(root, bundle);
                foreach (var pair in fills) Serialization.Populate(pair.Value, pair.Key, refs);
                // A field the prefab gives as null stays unassigned, as in Unity, in the prefab and its copies.
                foreach (var pair in fills) pair.Key.unassigned = pair.Value.Properties().Where(f => f.Value.Type == JTokenType.Null).Select(f => f.Name).ToArray();
                foreach (GameObject go in GameObject.Walk(root, true).ToArray())
                    foreach (Component c in go.components.ToArray()) Serialization.FillBlanks(c, 0);
                foreach (GameObject go in GameObject.Walk(root, true)) go.isAsset = true;
            }
            return root;
        }

        static GameObject BuildNode(JObject node, Transform parent, List<KeyValuePair<Component, JObject>> fills)
        {
            var go = new GameObject((string)node["name"] ?? "GameObject");
            go.isAsset = true;
            if (parent != null) go.transform.AttachTo(parent);
            go.SetActiveFlag((bool?)node["active"] ?? true);
            go.tag = (string)node["tag"] ?? "Untagged";
            go.layer = (int?)node["layer"] ?? 0;
            if (node["position"] is JArray p) go.transform.localPosition = Vec(p);
            if (node["rotation"] is JArray r) go.transform.localRotation = Quaternion.Euler(Vec(r));
            if (node["scale"] is JArray s) go.transform.localScale = Vec(s);
            foreach (JObject comp in node["components"] ?? new JArray())
            {
                string typeName = (string)comp["$type"];
                Type t = Serialization.FindType(typeName);
                if (t == null || !typeof(Component).IsAssignableFrom(t)) { Debug.LogError("Unknown component type " + typeName); continue; }
                if (t == typeof(Transform)) continue;
                Component c = go.AddComponent(t);
                if (c is Behaviour b && comp["$enabled"] != null) b.SetEnabledFlag((bool)comp["$enabled"]);
                var fields = (JObject)comp.DeepClone();
                fields.Remove("$type");
                fields.Remove("$enabled");
                fills.Add(new KeyValuePair<Component, JObject>(c, fields));
            }
            foreach (JObject child in node["children"] ?? new JArray()) BuildNode(child, go.transform, fills);
            return go;
        }

        static Vector3 Vec(JArray a) { return new Vector3((float)a[0], (float)a[1], (float)a[2]); }
    }

    // Reads a UnityEngine.Object field from a string: a path inside the prefab being built, else an asset name.
    internal sealed class ReferenceConverter : JsonConverter
    {
        readonly GameObject root;
        readonly AssetBundle bundle;

        internal ReferenceConverter(GameObject root, AssetBundle bundle) { this.root = root; this.bundle = bundle; }

        public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }
        public override bool CanWrite { get { return false; } }
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            string s = (string)reader.Value;
            if (root != null)
            {
                Transform t = s == "" || s == "." ? root.transform : root.transform.Find(s);
                if (t != null)
                {
                    if (objectType.IsAssignableFrom(typeof(GameObject))) return t.gameObject;
                    Component c = t.gameObject.GetComponent(objectType);
                    if (c != null) return c;
                }
            }
            return bundle?.Load(s, objectType) ?? Resources.Load(s, objectType);
        }
    }

    // Unity's field serialization rules: which fields a component or data class carries, copying them for
    // Instantiate, filling them from JSON, and the blank values an empty scene gives.
    internal static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(Transform) };
        static readonly JsonSerializerSettings baseSettings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        static bool IsEngine(Type t) { return t.Assembly == typeof(Object).Assembly; }

        // Serialized fields: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type.
        // The engine's own value components keep all their fields.
        internal static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out FieldInfo[] result)) return result;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && !engineBases.Contains(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly && !IsEngine(t)) continue;
                    if (IsEngine(t) ? !f.IsInitOnly : (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType, false))
                        list.Add(f);
                }
            return fields[type] = list.ToArray();
        }

        static bool IsSerializable(Type t, bool element)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (!element && t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), true);
            if (!element && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0], true);
            if (IsEngine(t) && t.IsValueType) return true;
            return !t.IsGenericType && !t.IsAbstract && !t.IsInterface && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(t);
        }

        internal static Type FindType(string name)
        {
            if (name == null) return null;
            if (types.TryGetValue(name, out Type found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
                found = all.FirstOrDefault(t => t.FullName == name) ?? all.FirstOrDefault(t => t.Name == name && typeof(Object).IsAssignableFrom(t));
                if (found != null) break;
            }
            return types[name] = found;
        }

        internal static void Populate(JObject data, object target, JsonConverter references)
        {
            var settings = new JsonSerializerSettings
            {
                ContractResolver = baseSettings.ContractResolver,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                Converters = { references },
            };
            using (JsonReader reader = data.CreateReader()) JsonSerializer.Create(settings).Populate(reader, target);
        }

        // ---- Instantiate ----
        internal static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            // Fields of types Unity would not serialize keep the copy's own (constructed) value.
            foreach (FieldInfo f in Fields(source.GetType()))
                if (f.FieldType.IsValueType || IsSerializable(f.FieldType, false))
                    f.SetValue(target, CopyValue(f.GetValue(source), map, 0));
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out object mapped) ? mapped : o;
                case string _: return v;
                case Array a:
                    Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    return copy;
                case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object item in list) newList.Add(CopyValue(item, map, depth));
                    return newList;
            }
            if (v.GetType().IsValueType || depth > 7 || !IsSerializable(v.GetType(), true)) return v;
            object clone = Activator.CreateInstance(v.GetType(), true);
            foreach (FieldInfo f in Fields(v.GetType())) f.SetValue(clone, CopyValue(f.GetValue(v), map, depth + 1));
            return clone;
        }

        // ---- blank scene values: a child object for each unassigned component/GameObject reference, empty arrays
        // and lists, "" for strings, new instances of serializable classes ----
        internal static void FillBlanks(Component c, int depth)
        {
            if (!IsEngine(c.GetType())) FillBlanks(c, c.transform, depth, c.unassigned);
        }

        static void FillBlanks(object target, Transform host, int depth, ICollection<string> unassigned = null)
        {
            // Past the depth limit no more blank children are made (that stops cycles), but arrays, lists and strings
            // are still given their empty values.
            bool deep = depth > 3;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null || f.IsDefined(typeof(HideInInspector), true) || unassigned != null && unassigned.Contains(f.Name)) continue;
                Type t = f.FieldType;
                object value = null;
                if (deep && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))) continue;
                if (t == typeof(GameObject) || t == typeof(Transform) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
                    && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour))
                {
                    var child = new GameObject(f.Name);
                    child.transform.AttachTo(host);
                    child.isAsset = host.gameObject.isAsset;
                    if (t == typeof(GameObject)) value = child;
                    else if (t == typeof(Transform)) value = child.transform;
                    else
                    {
                        value = child.AddComponent(t);
                        foreach (Component c in child.components.ToArray()) if (!IsEngine(c.GetType())) FillBlanks(c, child.transform, depth + 1);
                    }
                }
                else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                else if (t == typeof(string)) value = "";
                else if (typeof(Object).IsAssignableFrom(t)) continue;
                else if (t.IsClass)
                {
                    value = Activator.CreateInstance(t, true);
                    if (!(value is IList) && !deep) FillBlanks(value, host, depth + 1);
                }
                if (value != null) f.SetValue(target, value);
            }
        }

        sealed class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Fields(objectType).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }
    }
}
