// Stand-in for Unity's assets: Resources.Load, the asset types, placeholder prefabs and
// Instantiate. Art is missing, so a texture, material, sprite or clip is a blank placeholder
// named after its path; a TextAsset is read from the game's Resources folder; a prefab is a
// placeholder carrying the MonoBehaviour named after the path's last part, or the classes
// that Resources/<path>.prefab names one a line ("child/path: Class" puts one on a child of the
// placeholder; "field.path N" gives that list N blank elements; "Method()" is an event of the
// clip its Animator plays; "field.path.onFinished Method()" wires that event to a method of the
// placeholder's components; "field.path = value" sets a value), with its serialized fields filled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public byte[] bytes { get; internal set; }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }

        public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }

        readonly Dictionary<string, float> numbers = new Dictionary<string, float>();

        public void SetFloat(string propertyName, float value) { numbers[propertyName] = value; }

        public void SetInt(string propertyName, int value) { numbers[propertyName] = value; }

        public int GetInt(string propertyName) { return numbers.TryGetValue(propertyName, out float v) ? (int)v : 0; }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Resources.Load leaves this null on the sprites it makes, unlike Unity, where a sprite
        /// always has a texture.
        /// </summary>
        public Texture2D texture { get; internal set; }
    }

    /// <summary>
    /// This stub has none of Unity's clip members, such as length, samples or channels.
    /// </summary>
    public class AudioClip : Object
    {
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static void Clear() { loaded.Clear(); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            if (typeof(Component).IsAssignableFrom(type))
                return (Load(path, typeof(GameObject)) as GameObject)?.GetComponent(type);
            if (type == typeof(Object)) type = Guess(path);
            string key = type.Name + ":" + path;
            if (loaded.TryGetValue(key, out Object cached)) return cached;
            Object asset;
            // A texture, material, sprite or other art type is made fresh for any path, even one
            // with no asset behind it, so such a load never gives null here, unlike Unity, which
            // returns null for a missing asset.
            if (type == typeof(TextAsset)) asset = ReadText(path);
            else if (type == typeof(GameObject)) asset = Prefabs.Asset(path);
            else asset = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type, true);
            if (asset == null) return null;
            asset.name = Path.GetFileName(path);
            loaded[key] = asset;
            return asset;
        }

        /// <summary>An untyped load: a text file, else a prefab with a known component, else art.</summary>
        static Type Guess(string path)
        {
            if (TextFile(path) != null) return typeof(TextAsset);
            if (Prefabs.ComponentTypes(path).Length > 0) return typeof(GameObject);
            return typeof(Texture2D);
        }

        static string TextFile(string path)
        {
            string full = Path.Combine(Engine.ResourcesPath, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault(f => !f.EndsWith(".prefab"));
        }

        static TextAsset ReadText(string path)
        {
            string file = TextFile(path);
            if (file == null) return null;
            byte[] bytes = File.ReadAllBytes(file);
            return new TextAsset { bytes = bytes, text = System.Text.Encoding.UTF8.GetString(bytes) };
        }
    }

    internal static class Prefabs
    {
        static Dictionary<string, Type> componentTypes;

        static Type FindType(string name)
        {
            if (componentTypes == null)
            {
                componentTypes = new Dictionary<string, Type>();
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (Type t in types)
                        if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !componentTypes.ContainsKey(t.Name))
                            componentTypes[t.Name] = t;
                }
            }
            componentTypes.TryGetValue(name, out Type found);
            return found;
        }

        /// <summary>The lines of Resources/path.prefab: "Class" for the root, "child/path: Class" for a child.</summary>
        static string[] PrefabLines(string path)
        {
            string list = Path.Combine(Engine.ResourcesPath, path + ".prefab");
            return File.Exists(list)
                ? File.ReadAllLines(list).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray()
                : new[] { Path.GetFileName(path) };
        }

        internal static Type[] ComponentTypes(string path)
        {
            return PrefabLines(path).Where(l => !l.Contains(':')).Select(FindType).Where(t => t != null).ToArray();
        }

        internal static GameObject Asset(string path)
        {
            GameObject go = BuildPrefab(path);
            go.prefabPath = path;
            return go;
        }

        static GameObject BuildPrefab(string path)
        {
            GameObject go = Build(Path.GetFileName(path), ComponentTypes(path));
            foreach (string line in PrefabLines(path))
            {
                if (line.Contains('=')) SetValue(go, line);
                else if (line.Contains(':')) AttachToChild(go, line);
                else if (line.Contains(' ') && line.EndsWith("()")) Wire(go, line);
                else if (line.Contains(' ')) Lengthen(go, line);
                else if (line.EndsWith("()")) go.GetComponent<Animator>()?.events.Add(line.Substring(0, line.Length - 2));
            }
            return go;
        }

        /// <summary>"child/path: Class": the child at that path carries the class, its fields filled.</summary>
        static void AttachToChild(GameObject go, string line)
        {
            string[] parts = line.Split(':');
            Transform child = go.transform.Find(parts[0].Trim());
            Type type = FindType(parts[1].Trim());
            if (child == null || type == null) return;
            Component c = child.gameObject.Attach(type);
            Fill(c, c, new List<Component> { c }, 0);
        }

        /// <summary>
        /// Follows "a.b.c" from the placeholder's components: each part is a field or property, an
        /// element's index, or, on an object, one of its components by class, a child by name or a
        /// member of its transform. Gives the owner of the last part and the member itself.
        /// </summary>
        static bool Resolve(GameObject go, string path, out object owner, out MemberInfo member)
        {
            string[] parts = path.Split('.');
            owner = go.components.FirstOrDefault(c => Member(c, parts[0]) != null) ?? (object)go;
            member = null;
            for (int i = 0; owner != null; i++)
            {
                member = Member(owner, parts[i]);
                if (member == null && (owner is Component || owner is GameObject))
                {
                    GameObject on = owner is Component c ? c.gameObject : (GameObject)owner;
                    Component part = on.components.FirstOrDefault(k => k.GetType().Name == parts[i]);
                    Transform child = on.transform.Find(parts[i]);
                    if (part != null || child != null)
                    {
                        owner = (object)part ?? child;
                        if (i == parts.Length - 1) return false;
                        continue;
                    }
                    owner = on.transform;
                    member = Member(owner, parts[i]);
                }
                if (member == null) return false;
                if (i == parts.Length - 1) return true;
                owner = owner is IList list ? list[int.Parse(parts[i])] : member is FieldInfo f ? f.GetValue(owner) : ((PropertyInfo)member).GetValue(owner);
            }
            return false;
        }

        /// <summary>A field or property of the object by name, or, in a list, an element by index.</summary>
        static MemberInfo Member(object owner, string name)
        {
            if (owner is IList list)
                return int.TryParse(name, out int index) && index >= 0 && index < list.Count ? typeof(IList).GetProperty("Item") : null;
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                MemberInfo m = (MemberInfo)t.GetField(name, flags | BindingFlags.DeclaredOnly) ?? t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>
        /// "field.path = value": a number, a word, an enum's name, a vector as "x y z", or a list of
        /// these parted by commas; for an object, the object at another field path
        /// ("GiftTrans.parent = GiftObj" moves GiftTrans under GiftObj), or null.
        /// </summary>
        static void SetValue(GameObject go, string line)
        {
            int at = line.IndexOf('=');
            string path = line.Substring(0, at).Trim(), text = line.Substring(at + 1).Trim();
            if (!Resolve(go, path, out object owner, out MemberInfo member)) return;
            if (member is PropertyInfo p && typeof(Object).IsAssignableFrom(p.PropertyType) && Resolve(go, text, out object on, out MemberInfo other))
            {
                object value = other is FieldInfo of ? of.GetValue(on) : ((PropertyInfo)other).GetValue(on);
                p.SetValue(owner, value is GameObject g && p.PropertyType == typeof(Transform) ? g.transform : value);
            }
            else if (member is FieldInfo n && text == "null" && n.GetValue(owner) is Component blank)
            {
                // The prefab left the field empty: the blank object made for it goes.
                Object.DestroyImmediate(blank.gameObject);
                n.SetValue(owner, null);
            }
            else if (member is FieldInfo f) f.SetValue(owner, Parse(f.FieldType, text));
            else if (owner is IList list) list[int.Parse(path.Substring(path.LastIndexOf('.') + 1))] = Parse(list.GetType().IsArray ? list.GetType().GetElementType() : list.GetType().GetGenericArguments()[0], text);
            else ((PropertyInfo)member).SetValue(owner, Parse(((PropertyInfo)member).PropertyType, text));
        }

        static object Parse(Type type, string text)
        {
            System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4))
            {
                float[] v = text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => float.Parse(n, inv)).Concat(new float[4]).ToArray();
                return type == typeof(Vector2) ? new Vector2(v[0], v[1]) : type == typeof(Vector3) ? (object)new Vector3(v[0], v[1], v[2]) : new Vector4(v[0], v[1], v[2], v[3]);
            }
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element == null) return Convert.ChangeType(text, type, inv);
            object[] values = text.Split(',').Select(v => Parse(element, v.Trim())).ToArray();
            IList items = type.IsArray ? (IList)Array.CreateInstance(element, values.Length) : (IList)Activator.CreateInstance(type);
            for (int i = 0; i < values.Length; i++)
                if (type.IsArray) items[i] = values[i];
                else items.Add(values[i]);
            return items;
        }

        /// <summary>
        /// "field.path.onFinished Method()": the event list at that path calls the method of that
        /// name on the placeholder's components, as the prefab's inspector wired it.
        /// </summary>
        static void Wire(GameObject go, string line)
        {
            string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string name = parts[1].Substring(0, parts[1].Length - 2);
            if (!Resolve(go, parts[0], out object owner, out MemberInfo member) || !(member is FieldInfo f) || !(f.GetValue(owner) is IList list)) return;
            foreach (Component c in go.components)
            {
                MethodInfo method = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (method == null) continue;
                Type entry = list.GetType().GetGenericArguments()[0];
                Type callback = entry.GetConstructors().Select(k => k.GetParameters()).First(p => p.Length == 1)[0].ParameterType;
                list.Add(Activator.CreateInstance(entry, Delegate.CreateDelegate(callback, c, method)));
                return;
            }
        }

        /// <summary>
        /// "field.path N": the list at that field path of the placeholder's components gets N blank
        /// elements (a prefab's list of its own child items); "field.path N other.path" puts them
        /// under the object at the other path.
        /// </summary>
        static void Lengthen(GameObject go, string line)
        {
            string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2 || !int.TryParse(parts[1], out int count)) return;
            if (!Resolve(go, parts[0], out object owner, out MemberInfo member) || !(member is FieldInfo field) || !(owner is Component host)) return;
            Transform under = null;
            if (parts.Length > 2 && Resolve(go, parts[2], out object on, out MemberInfo at) && at is FieldInfo f)
                under = f.GetValue(on) is GameObject g ? g.transform : (f.GetValue(on) as Component)?.transform;
            Type element = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType.GetGenericArguments().FirstOrDefault();
            if (element == null) return;
            IList items = field.FieldType.IsArray ? (IList)Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(field.FieldType);
            for (int i = 0; i < count; i++)
            {
                object item = Blank(element, field.Name + i, host, new List<Component> { host }, 1);
                if (under != null) (item is GameObject g ? g.transform : (item as Component)?.transform)?.SetParent(under, false);
                if (field.FieldType.IsArray) items[i] = item;
                else items.Add(item);
            }
            field.SetValue(owner, items);
        }

        /// <summary>Builds a placeholder outside the world: its components with their serialized fields filled.</summary>
        internal static GameObject Build(string name, Type[] types)
        {
            GameObject go = new GameObject(name, false);
            List<Component> chain = new List<Component>();
            foreach (Type t in types) chain.Add(go.Attach(t));
            foreach (Component c in chain.ToArray()) Fill(c, c, chain, 0);
            return go;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField));
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) yield return f;
        }

        static void Fill(object target, Component host, List<Component> chain, int depth)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null && !(f.GetValue(target) is Object o && !o)) continue;
                object value = Blank(f.FieldType, f.Name, host, chain, depth);
                if (value != null) f.SetValue(target, value);
            }
        }

        static object Blank(Type type, string name, Component host, List<Component> chain, int depth)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            // A Unity prefab leaves an unassigned reference field null, but here each GameObject,
            // Transform or concrete component field gets a new child of the host named after the
            // field. A field of a type already on the chain gets that component instead.
            if (type == typeof(GameObject)) return Child(name, host).gameObject;
            if (type == typeof(Transform)) return Child(name, host);
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
                Component above = chain.FirstOrDefault(type.IsInstanceOfType);
                if (above != null) return above;
                Component c = Child(name, host).gameObject.Attach(type);
                chain.Add(c);
                Fill(c, c, chain, depth + 1);
                chain.Remove(c);
                return c;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (type.IsAbstract || type == typeof(Object)) return null;
                Object asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                return asset;
            }
            // This stub stops nesting plain serializable classes at a depth of 7, counted with
            // component nesting, where Unity's serializer allows 10 levels.
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && depth < 7 && type.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(type))
            {
                object plain = Activator.CreateInstance(type);
                Fill(plain, host, chain, depth + 1);
                return plain;
            }
            return null;
        }

        static Transform Child(string name, Component host)
        {
            GameObject child = new GameObject(name, false);
            child.transform.SetParent(host.transform, false);
            return child.transform;
        }

        internal static Object Instantiate(Object original, Transform parent)
        {
            if (original is Component component)
            {
                GameObject copy = (GameObject)Instantiate(component.gameObject, parent);
                return copy.components[component.gameObject.components.IndexOf(component)];
            }
            if (!(original is GameObject source))
            {
                // This stub makes a new blank instance of the asset's type with none of the
                // original's data, unlike Unity, which clones the asset's contents (a cloned
                // Material keeps its textures and values).
                Object asset = (Object)Activator.CreateInstance(original.GetType(), true);
                asset.name = original.name + "(Clone)";
                return asset;
            }
            GameObject made;
            // A loaded prefab is rebuilt from its description, so changes made at runtime to the
            // loaded prefab object don't reach the copy, unlike Unity, which clones the prefab
            // asset as it stands.
            if (source.prefabPath != null)
                made = BuildPrefab(source.prefabPath);
            else
            {
                Dictionary<Object, Object> map = new Dictionary<Object, Object>();
                made = Copy(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component c && !(c is Transform))
                        foreach (FieldInfo f in SerializedFields(c.GetType()))
                            f.SetValue(pair.Value, Remap(f.GetValue(c), map));
            }
            made.name = source.name + "(Clone)";
            if (parent != null) made.transform.SetParent(parent, false);
            if (!made.live) Engine.Register(made);
            if (made.activeInHierarchy) Engine.Activate(made);
            return made;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component made = go.Attach(c.GetType());
                if (c is Behaviour b) ((Behaviour)made).enabled = b.enabled;
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // An instance of a plain serializable class is handed back as is, so the clone shares
            // it with the original, unlike Unity, which copies such values field by field into the
            // clone.
            return value;
        }
    }
}
