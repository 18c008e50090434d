// Stand-in for the Unity engine: Resources.Load over Application.dataPath/Resources, with the JSON prefab reader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEngine.Events;

namespace UnityEngine
{
    // <path>.prefab: a JSON node turned into an asset GameObject; <path>.json/.txt: a TextAsset; any
    // other <path>.*: a blank placeholder (Sprite or AudioClip). Every asset is loaded once and cached.
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] audioExtensions = { ".wav", ".mp3", ".ogg" };

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full), baseName = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            var files = Directory.GetFiles(dir, baseName + ".*", new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive })
                .Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), baseName, StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f, StringComparer.Ordinal).ToList();
            string prefab = files.FirstOrDefault(f => Ext(f) == ".prefab");
            string text = files.FirstOrDefault(f => Ext(f) == ".json" || Ext(f) == ".txt");
            string other = files.FirstOrDefault(f => f != prefab && f != text && Ext(f) != ".meta");

            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || (type == typeof(Object) && prefab != null))
            {
                if (prefab == null) return null;
                if (!cache.TryGetValue(prefab, out Object go))
                    go = PrefabReader.Read(prefab, cache);
                return type == typeof(GameObject) || type == typeof(Object) ? go : ((GameObject)go).GetComponent(type);
            }
            if (type == typeof(TextAsset) || (type == typeof(Object) && text != null))
            {
                if (text == null) return null;
                if (!cache.TryGetValue(text, out Object asset))
                    cache[text] = asset = new TextAsset(File.ReadAllText(text)) { name = baseName };
                return asset;
            }
            // Unlike Unity, which imports the file's actual contents, any file here that is not a
            // prefab, JSON or text yields only a placeholder built from its base name, and the
            // file itself is never read.
            if (other == null) return null;
            bool audio = audioExtensions.Contains(Ext(other));
            // When only a plain Object is asked for, a non-audio file becomes a Sprite here,
            // whereas Unity returns an image loaded that way as a Texture2D.
            if (type == typeof(Object)) type = audio ? typeof(AudioClip) : typeof(Sprite);
            string key = other + "|" + type.Name;
            if (cache.TryGetValue(key, out Object placeholder)) return placeholder;
            if (type == typeof(Sprite)) placeholder = new Sprite(baseName);
            else if (type == typeof(AudioClip)) placeholder = new AudioClip(baseName);
            else return null;
            cache[key] = placeholder;
            return placeholder;
        }

        static string Ext(string file) => Path.GetExtension(file).ToLowerInvariant();
    }

    // Builds the asset hierarchy of one prefab file: a node has name, active, position, rotation, scale,
    // components (a type plus field values) and children. All nodes come first, then field values
    // ("#Path" in this prefab, "@Path" another resource, delegate lists), then serialization defaults.
    internal class PrefabReader
    {
        GameObject root;
        readonly List<(Component component, JsonData data)> pending = new List<(Component, JsonData)>();
        string file;

        internal static GameObject Read(string file, Dictionary<string, Object> cache)
        {
            var reader = new PrefabReader { file = file };
            JsonData node = JsonMapper.ToObject(File.ReadAllText(file));
            reader.root = reader.Build(node, null);
            cache[file] = reader.root;   // cached before fields, so prefabs may name each other
            foreach (var (component, data) in reader.pending)
            {
                foreach (string key in data.Keys)
                    if (key != "type") reader.SetMember(component, key, data[key]);
                SerializationDefaults.Apply(component);
            }
            return reader.root;
        }

        GameObject Build(JsonData node, Transform parent)
        {
            var go = new GameObject(Has(node, "name") ? (string)node["name"] : "GameObject", true);
            if (parent != null) go.transform.SetParent(parent, false);
            if (Has(node, "position")) go.transform.localPosition = (Vector3)Convert(node["position"], typeof(Vector3));
            if (Has(node, "rotation")) go.transform.localEulerAngles = (Vector3)Convert(node["rotation"], typeof(Vector3));
            if (Has(node, "scale")) go.transform.localScale = (Vector3)Convert(node["scale"], typeof(Vector3));
            if (Has(node, "components"))
                foreach (JsonData c in node["components"])
                {
                    Type type = FindType((string)c["type"]);
                    if (type == null) { Warn("unknown component type " + (string)c["type"]); continue; }
                    Component component = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                    pending.Add((component, c));
                }
            if (Has(node, "children"))
                foreach (JsonData child in node["children"]) Build(child, go.transform);
            go.SetActive(!Has(node, "active") || (bool)node["active"]);
            return go;
        }

        static bool Has(JsonData data, string key) => data.IsObject && data.Keys.Contains(key) && data[key] != null;

        void Warn(string message) => Debug.LogWarning("[Resources] " + Path.GetFileName(file) + ": " + message);

        // ---- members -------------------------------------------------------------------------

        void SetMember(object target, string name, JsonData value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                FieldInfo field = t.GetField(name, flags);
                // Like Unity, this accepts public or [SerializeField] instance fields, but unlike
                // Unity's serializer it does not skip readonly fields or public fields marked
                // [NonSerialized].
                if (field != null && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                {
                    field.SetValue(target, Convert(value, field.FieldType, field.GetValue(target)));
                    return;
                }
                // Unity's serializer never writes properties, but here a public settable property
                // is filled when the same class level has no serializable field of that name.
                PropertyInfo property = t.GetProperty(name, flags);
                if (property != null && property.SetMethod != null && property.SetMethod.IsPublic)
                {
                    object current = property.GetMethod != null ? property.GetValue(target) : null;
                    property.SetValue(target, Convert(value, property.PropertyType, current));
                    return;
                }
            }
            Warn("no field or settable property " + name + " on " + target.GetType().Name);
        }

        object Convert(JsonData v, Type t, object current = null)
        {
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.IsString ? (string)v : v.ToJson();
            if (t == typeof(bool)) return v.IsBoolean ? (bool)v : v.IsString ? bool.Parse((string)v) : Number(v) != 0;
            if (t.IsEnum)
                return v.IsString ? Enum.Parse(t, (string)v, true) : Enum.ToObject(t, (long)Number(v));
            if (t.IsPrimitive || t == typeof(decimal))
                return System.Convert.ChangeType(v.IsString ? double.Parse((string)v, System.Globalization.CultureInfo.InvariantCulture) : Number(v), t);
            if (t == typeof(Vector3)) { var n = Numbers(v); return new Vector3(At(n, 0), At(n, 1), At(n, 2)); }
            if (t == typeof(Vector2)) { var n = Numbers(v); return new Vector2(At(n, 0), At(n, 1)); }
            if (t == typeof(Quaternion)) { var n = Numbers(v); return Quaternion.Euler(At(n, 0), At(n, 1), At(n, 2)); }
            if (t == typeof(Color)) return ToColor(v);
            if (t == typeof(AnimationCurve) && !v.IsObject) return ToCurve(v);
            if (typeof(UnityEvent).IsAssignableFrom(t)) return ToUnityEvent(v, t, current as UnityEvent);
            if (v.IsString && typeof(Object).IsAssignableFrom(t)) return ToObject((string)v, t);

            Type element = t.IsArray ? t.GetElementType()
                : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            if (element != null && v.IsArray)
            {
                ConstructorInfo delegateCtor = element.GetConstructor(new[] { typeof(MonoBehaviour), typeof(string) });
                var items = new List<object>();
                foreach (JsonData item in v)
                    items.Add(delegateCtor != null && item.IsObject ? ToEventDelegate(item, element, delegateCtor) : Convert(item, element));
                if (t.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in items) list.Add(item);
                return list;
            }
            // Any plain class or struct is filled here, reusing the existing instance when there
            // is one, while Unity serializes a nested custom type only when it is marked
            // [Serializable].
            if (v.IsObject && !typeof(Object).IsAssignableFrom(t))
            {
                object obj = current ?? Activator.CreateInstance(t);
                foreach (string key in v.Keys) SetMember(obj, key, v[key]);
                return obj;
            }
            Warn("cannot convert " + v.ToJson() + " to " + t.Name);
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }

        static double Number(JsonData v) =>
            v.IsInt ? (int)v : v.IsLong ? (long)v : v.IsDouble ? (double)v : v.IsBoolean ? ((bool)v ? 1 : 0) : 0;

        static List<float> Numbers(JsonData v)
        {
            var list = new List<float>();
            if (v.IsArray) foreach (JsonData n in v) list.Add((float)Number(n));
            return list;
        }

        static float At(List<float> n, int i) => i < n.Count ? n[i] : 0;

        // [r,g,b] or [r,g,b,a] (0..1), or "#RRGGBB" / "#RRGGBBAA".
        static Color ToColor(JsonData v)
        {
            if (v.IsString)
            {
                string hex = ((string)v).TrimStart('#');
                float Part(int i) => i + 2 <= hex.Length ? System.Convert.ToInt32(hex.Substring(i, 2), 16) / 255f : 1f;
                return new Color(Part(0), Part(2), Part(4), Part(6));
            }
            var n = Numbers(v);
            return new Color(At(n, 0), At(n, 1), At(n, 2), n.Count > 3 ? n[3] : 1f);
        }

        // "Linear" / "EaseInOut" (0..1 to 0..1), or [[time, value], ...] joined by straight lines,
        // or [[time, value, inTangent, outTangent], ...].
        static AnimationCurve ToCurve(JsonData v)
        {
            if (v.IsString)
            {
                float slope = (string)v == "EaseInOut" ? 0 : 1;
                return new AnimationCurve(new Keyframe(0, 0, slope, slope), new Keyframe(1, 1, slope, slope));
            }
            var keys = new List<Keyframe>();
            foreach (JsonData k in v)
            {
                var n = Numbers(k);
                keys.Add(new Keyframe(At(n, 0), At(n, 1), At(n, 2), At(n, 3)));
            }
            keys.Sort((a, b) => a.time.CompareTo(b.time));
            for (int i = 0; i < keys.Count; i++)
            {
                if (Numbers(v[i]).Count >= 4) continue;
                Keyframe k = keys[i];
                if (i > 0) k.inTangent = Slope(keys[i - 1], keys[i]);
                if (i < keys.Count - 1) k.outTangent = Slope(keys[i], keys[i + 1]);
                keys[i] = k;
            }
            return new AnimationCurve(keys.ToArray());
        }

        static float Slope(Keyframe a, Keyframe b) => b.time == a.time ? 0 : (b.value - a.value) / (b.time - a.time);

        // ---- objects ------------------------------------------------------------------------

        // "#Path" inside this prefab (from the root; "#" is the root) or "@Path" another resource.
        object ToObject(string reference, Type t)
        {
            if (reference.StartsWith("@"))
            {
                Object asset = Resources.Load(reference.Substring(1), t);
                if (asset == null) Warn("no resource " + reference + " of type " + t.Name);
                return asset;
            }
            if (!reference.StartsWith("#")) { Warn("object reference must start with # or @: " + reference); return null; }
            GameObject go = FindPath(reference);
            return go == null ? null : As(go, t, reference);
        }

        object As(GameObject go, Type t, string reference)
        {
            if (t == typeof(GameObject) || t == typeof(Object)) return go;
            if (t == typeof(Transform)) return go.transform;
            Component component = go.GetComponent(t);
            if (component == null) Warn("no " + t.Name + " on " + reference);
            return component;
        }

        GameObject FindPath(string reference)
        {
            Transform current = root.transform;
            foreach (string part in reference.Substring(1).Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                Transform next = null;
                for (int i = 0; i < current.childCount && next == null; i++)
                    if (current.GetChild(i).name == part) next = current.GetChild(i);
                if (next == null) { Warn("no object " + reference); return null; }
                current = next;
            }
            return current.gameObject;
        }

        // The component on the target object that has the method (or the GameObject itself).
        object FindTarget(JsonData call, int argCount, out MethodInfo method)
        {
            string target = Has(call, "target") ? (string)call["target"] : "#";
            string name = (string)call["method"];
            method = null;
            GameObject go = FindPath(target);
            if (go == null) return null;
            foreach (Component c in go.GetComponents<Component>())
                if ((method = UnityEvent.FindMethod(c.GetType(), name, argCount)) != null) return c;
            if ((method = UnityEvent.FindMethod(typeof(GameObject), name, argCount)) != null) return go;
            Warn("no method " + name + "(" + argCount + " args) on " + target);
            return null;
        }

        // NGUI-like delegate: new X(target, method); args into its mParameters (P with ctor(object)).
        object ToEventDelegate(JsonData call, Type type, ConstructorInfo ctor)
        {
            string name = (string)call["method"];
            string target = Has(call, "target") ? (string)call["target"] : "#";
            GameObject go = FindPath(target);
            MonoBehaviour behaviour = go == null ? null : go.GetComponents<MonoBehaviour>()
                .FirstOrDefault(b => b.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Any(m => m.Name == name));
            if (go != null && behaviour == null) Warn("no behaviour with method " + name + " on " + target);
            object del = ctor.Invoke(new object[] { behaviour, name });
            if (!Has(call, "args") || call["args"].Count == 0) return del;
            FieldInfo parameters = type.GetField("mParameters", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (parameters == null || !parameters.FieldType.IsArray) { Warn(type.Name + " has no mParameters array"); return del; }
            Type p = parameters.FieldType.GetElementType();
            ConstructorInfo pCtor = p.GetConstructor(new[] { typeof(object) });
            Array array = Array.CreateInstance(p, call["args"].Count);
            for (int i = 0; i < array.Length; i++) array.SetValue(pCtor.Invoke(new[] { PlainArg(call["args"][i]) }), i);
            parameters.SetValue(del, array);
            return del;
        }

        object PlainArg(JsonData v)
        {
            if (v == null) return null;
            if (v.IsString) { string s = (string)v; return s.StartsWith("#") || s.StartsWith("@") ? ToObject(s, typeof(GameObject)) : s; }
            if (v.IsBoolean) return (bool)v;
            if (v.IsInt) return (int)v;
            if (v.IsLong) return (long)v;
            if (v.IsDouble) return (float)(double)v;
            return v.ToJson();
        }

        // Each listener calls its method on its target with args converted to the method's parameter types.
        UnityEvent ToUnityEvent(JsonData v, Type t, UnityEvent current)
        {
            UnityEvent e = current ?? (UnityEvent)Activator.CreateInstance(t);
            if (!v.IsArray) { Warn("a UnityEvent value must be an array of calls"); return e; }
            foreach (JsonData call in v)
            {
                int argCount = Has(call, "args") ? call["args"].Count : 0;
                object target = FindTarget(call, argCount, out MethodInfo method);
                if (target == null) continue;
                ParameterInfo[] ps = method.GetParameters();
                var args = new object[argCount];
                for (int i = 0; i < argCount; i++) args[i] = Convert(call["args"][i], ps[i].ParameterType);
                e.AddPersistentListener((Object)target, method.Name, args);
            }
            return e;
        }

        // ---- types ----------------------------------------------------------------------------

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
            {
                try { return a.GetTypes(); } catch (ReflectionTypeLoadException ex) { return ex.Types.Where(x => x != null).ToArray(); }
            }).Where(x => typeof(Component).IsAssignableFrom(x));
            found = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name);
            if (found != null) types[name] = found;
            return found;
        }
    }
}
