// Stand-in for UnityEngine's Resources and AsyncOperation (engine not available here): a prefab or asset
// is a JSON file Resources/<path>.json beside the assembly, read into an inactive template.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> dictLoaded = new Dictionary<string, Object>();
        public static string strRoot = Path.Combine(AppContext.BaseDirectory, "Resources");

        // null, as Unity gives, for a path with no asset behind it
        public static Object Load(string path)
        {
            Object o;
            if (dictLoaded.TryGetValue(path, out o) && o) return o;
            string file = Path.Combine(strRoot, path + ".json");
            if (!File.Exists(file)) return null;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                JsonElement e = doc.RootElement;
                Type t = e.TryGetProperty("type", out JsonElement jt) ? FindType(jt.GetString(), typeof(Object)) : typeof(GameObject);
                if (t == null) { Debug.LogError("Resources: no type " + jt.GetString() + " in " + path); return null; }
                if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
                {
                    List<KeyValuePair<Component, JsonElement>> listBind = new List<KeyValuePair<Component, JsonElement>>();
                    GameObject go = Build(e, null, listBind);
                    go.bAsset = true;
                    if (t != typeof(GameObject)) go.AddComponentRaw(t);
                    dictLoaded[path] = go;
                    foreach (KeyValuePair<Component, JsonElement> kv in listBind) Bind(kv.Key, kv.Value, go);
                    o = go;
                }
                else
                {
                    o = (Object)Activator.CreateInstance(t, true);
                    o.name = e.GetProperty("name").GetString();
                    dictLoaded[path] = o;
                }
            }
            return o;
        }

        /// <summary>
        /// This does nothing and the cache keeps the asset, whereas Unity unloads the asset from
        /// memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        /// <summary>
        /// This unloads nothing and returns an operation that is already done, whereas Unity
        /// unloads unused assets over the following frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        internal static void Clear() { dictLoaded.Clear(); }

        static GameObject Build(JsonElement e, Transform parent, List<KeyValuePair<Component, JsonElement>> listBind)
        {
            GameObject go = new GameObject(e.GetProperty("name").GetString());
            if (e.TryGetProperty("active", out JsonElement a)) go.activeSelf = a.GetBoolean();
            if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (parent != null) go.transform.SetParentRaw(parent);
            if (e.TryGetProperty("components", out JsonElement comps))
                foreach (JsonElement c in comps.EnumerateArray())
                {
                    Type t = FindType(c.GetProperty("type").GetString(), typeof(Component));
                    if (t == null) { Debug.LogError("Resources: no component " + c.GetProperty("type").GetString()); continue; }
                    listBind.Add(new KeyValuePair<Component, JsonElement>(t == typeof(Transform) ? go.transform : go.AddComponentRaw(t), c));
                }
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement ch in children.EnumerateArray()) Build(ch, go.transform, listBind);
            return go;
        }

        // a class of this assembly by its full or short name
        internal static Type FindType(string name, Type baseType)
        {
            foreach (Type t in typeof(Object).Assembly.GetTypes())
                if ((t.FullName == name || t.Name == name) && baseType.IsAssignableFrom(t)) return t;
            return null;
        }

        // the inspector's values: serialized fields, or the stand-ins' properties
        static void Bind(Component c, JsonElement e, GameObject root)
        {
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (p.Name == "type") continue;
                string strField = p.Name.TrimStart('@'); // "@type" is a field named type
                FieldInfo f = c.GetType().GetField(strField);
                PropertyInfo pi = f == null ? c.GetType().GetProperty(strField) : null;
                if (f != null && !Object.IsSerialized(f)) f = null;
                if (f == null && (pi == null || !pi.CanWrite)) { Debug.LogError("Resources: " + c.GetType().Name + "." + p.Name + " is not serialized"); continue; }
                Type ft = f != null ? f.FieldType : pi.PropertyType;
                object v = Value(p.Value, ft, root);
                if (f != null) f.SetValue(c, v); else pi.SetValue(c, v);
            }
        }

        static object Value(JsonElement e, Type t, GameObject root)
        {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return e.GetString();
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt32());
            if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t);
            if (t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Color))
            {
                float[] f = new float[4] { 0, 0, 0, 1 };
                int i = 0;
                foreach (JsonElement x in e.EnumerateArray()) f[i++] = x.GetSingle();
                return t == typeof(Vector3) ? new Vector3(f[0], f[1], f[2]) : t == typeof(Vector2) ? (object)new Vector2(f[0], f[1]) : new Color(f[0], f[1], f[2], f[3]);
            }
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList l = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                foreach (JsonElement x in e.EnumerateArray()) l.Add(Value(x, et, root));
                if (!t.IsArray) return l;
                Array arr = Array.CreateInstance(et, l.Count);
                l.CopyTo(arr, 0);
                return arr;
            }
            if (typeof(Object).IsAssignableFrom(t)) return Reference(e.GetString(), t, root);
            object data = Activator.CreateInstance(t, true);
            foreach (JsonProperty p in e.EnumerateObject())
            {
                FieldInfo f = t.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                f.SetValue(data, Value(p.Value, f.FieldType, root));
            }
            return data;
        }

        // an object of the same prefab by its path from the root ("" is the root), else an asset's Resources path
        static Object Reference(string path, Type t, GameObject root)
        {
            Transform tr = path == "" ? root.transform : root.transform.Find(path);
            Object o = tr != null ? tr.gameObject : Load(path);
            if (o == null) { Debug.LogError("Resources: no object or asset " + path + " in " + root.name); return null; }
            if (t == typeof(GameObject) || t == typeof(Object) || !(o is GameObject)) return o;
            return ((GameObject)o).GetComponent(t);
        }
    }
}
