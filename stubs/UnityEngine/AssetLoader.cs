// Stand-in for the engine's asset import: reads the game's assets and views (prefabs) from plain files under
// Resources/ beside the build (src/Resources/ in the repo), for Resources, Addressables and the assets' own fields.
//
// The asset files
// - One file per asset, named by its load path: `Resources.Load("LocalizedLibrary")` reads
//   `Resources/LocalizedLibrary.json`, `Resources.Load("Libraries/Items")` reads `Resources/Libraries/Items.json`.
//   An Addressables key is a project path with its extension, which is dropped:
//   "Assets/Data/Libraries/UICollections/collection13.asset" reads `Resources/Assets/Data/Libraries/UICollections/collection13.json`.
//   Paths are case-sensitive. Comments (//, /* */) and trailing commas are allowed in the JSON.
// - A text asset (TextAsset) is a plain text file, `<path>.txt`; its name is the file's name, its text the file's text.
// - An asset file gives its type, by full name (`Namespace.Class`, `Outer+Nested`; the game's classes are in the
//   assembly Game, mostly without a namespace; the stand-ins' in Stubs), and its fields by name:
//     { "type": "LocalizedLibrary",
//       "fields": { "groups": [ "Localized/LocalizedGroup_Shop", "Localized/LocalizedGroup_Mail" ] } }
//   The asset's name is the file's name (here "LocalizedLibrary"). A ScriptableObject gets Awake and OnEnable once its
//   fields are set.
// - A view (prefab) file has no "type": it is the root object of the tree. An object gives its name (the root's
//   defaults to the file's name), whether it is active (default true), optionally its tag and layer, its components
//   (type and fields, as above) and its children:
//     { "name": "UI_Settings", "active": true,
//       "components": [
//         { "type": "UnityEngine.RectTransform", "fields": { "sizeDelta": [400, 300], "anchoredPosition": [0, 20] } },
//         { "type": "UI_Settings", "fields": { "closeButton": { "ref": "Panel/Close" }, "slotPrefab": "UI/SettingsSlot" } } ],
//       "children": [
//         { "name": "Panel", "children": [
//           { "name": "Close", "components": [
//             { "type": "UnityEngine.UI.Button", "fields": { "onClick": [
//               { "target": "", "component": "UI_Settings", "method": "Close" } ] } } ] } ] } ] }
//   Every object has a Transform; a Transform or RectTransform listed among the components gives its fields
//   (localPosition, localRotation, localScale; anchorMin, anchorMax, pivot, sizeDelta, anchoredPosition).
//   A view is loaded outside the scene (no Awake, OnEnable, Start; not found by GameObject.Find);
//   Instantiate clones it into the scene.
//
// The fields
// - Set as Unity's serializer would: on the game's classes their public fields and their [SerializeField] private
//   ones, up the class chain; on the stand-ins any field not [NonSerialized], then, after the fields, their public
//   properties with a setter (e.g. a Behaviour's "enabled", a RectTransform's "anchoredPosition", which is set after
//   the parent's fields). A field left out keeps the value the class gives it.
// - Numbers, strings, bools as JSON ones; an enum by name ("Flags, Others" for flags) or by number.
// - A struct as the array of its numbers in declaration order: Vector2 [x, y], Vector3 [x, y, z], Vector4 and
//   Quaternion [x, y, z, w] (a Quaternion of three numbers is Euler angles in degrees), Color [r, g, b] or
//   [r, g, b, a] (alpha 1 when left out), Rect [x, y, width, height]; or as an object of its fields by name.
// - Arrays and List<T> as JSON arrays; a nested [Serializable] class or struct as an object of its fields.
// - A field of an asset type gives the load path of another asset file: "Localized/LocalizedGroup_Shop" (loaded on
//   demand, cached: the same object each time). A GameObject field gives a view's path (its root); a component field
//   a view's path too (that component on its root); a TextAsset field a text file's path. null or "" is none.
// - Art: a field of any other stand-in asset type (Sprite, Texture2D, Material, Mesh, AudioClip, Font, TMP_FontAsset,
//   Shader, AnimationClip, ...) gives just a name; no file is read: the loader makes a blank placeholder of the
//   field's type with that name (the same object for the same type and name).
// - In a view, a field that refers to an object or component inside that view gives its path in the tree, relative
//   to the view's root ("" is the root itself), as an object: { "ref": "Panel/Close" }; the component is the one of
//   the field's type on that object, or the one named: { "ref": "Panel/Close", "component": "UnityEngine.UI.Button" }.
// - In a view, a UnityEvent field (a Button's onClick) lists its listeners as the inspector does:
//   [ { "target": "Panel", "component": "UI_Settings", "method": "Close" },
//     { "target": "Panel/Hint", "method": "SetActive", "argument": false } ]
//   target: a path in the tree as for "ref"; component: the component's type on it (left out: the GameObject);
//   method: public or private, by name; argument (optional): one value, read as the method's parameter type.
//
// A mistake in a file (bad JSON, unknown type or field, missing asset) is logged with Debug.LogError and the rest
// loads. The cache does not outlive EngineLoop.Reset(): an object no longer in EngineLoop.Assets is read again.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class AssetLoader
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<string, Object> s_Files = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), Object> s_Art = new Dictionary<(Type, string), Object>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        /// <summary>Where the files are read from: Resources/ beside the build.</summary>
        public static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        /// <summary>The asset at a load path as the given type (a component type on a view gives that component of
        /// its root), or null when there is no such file or it holds something else.</summary>
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            path = path.Replace('\\', '/').Trim('/');
            Object loaded = typeof(TextAsset).IsAssignableFrom(type) ? LoadFile(path, ".txt") : LoadFile(path, ".json") ?? LoadFile(path, ".txt");
            if (loaded == null || type.IsInstanceOfType(loaded)) return loaded;
            if (loaded is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        /// <summary>Addressables keys are project paths with an extension ("Assets/.../collection13.asset").</summary>
        internal static Object LoadAddressable(string key, Type type)
        {
            if (string.IsNullOrEmpty(key)) return null;
            int slash = key.LastIndexOf('/'), dot = key.LastIndexOf('.');
            return Load(dot > slash ? key.Substring(0, dot) : key, type);
        }

        /// <summary>EngineLoop.Reset: what was read from the files goes with the run, so that the next load reads the file
        /// again, as a fresh start of the player would.</summary>
        internal static void Forget()
        {
            s_Files.Clear();
        }

        static bool Cached(Object obj) { return obj && EngineLoop.Assets.Contains(obj); }

        static void Register(string file, Object obj)
        {
            s_Files[file] = obj;
            EngineLoop.Assets.Add(obj);
        }

        static Object LoadFile(string path, string extension)
        {
            string file = Path.Combine(Root, path + extension);
            if (s_Files.TryGetValue(file, out Object cached) && Cached(cached)) return cached;
            s_Files.Remove(file);
            if (!File.Exists(file)) return null;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (extension == ".txt")
            {
                var text = (TextAsset)Activator.CreateInstance(typeof(TextAsset), true);
                text.name = name;
                SetMember(text, "text", File.ReadAllText(file));
                Register(file, text);
                return text;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file),
                    new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
                {
                    JsonElement root = doc.RootElement;
                    return root.TryGetProperty("type", out _) ? ReadAsset(root, file, name) : ReadView(root, file, name);
                }
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException || e is KeyNotFoundException)
            {
                Debug.LogError(file + ": " + e.Message);
                return null;
            }
        }

        static Object ReadAsset(JsonElement root, string file, string name)
        {
            var ctx = new Context { file = file };
            Type type = FindType(root.GetProperty("type").GetString(), ctx);
            if (type == null) return null;
            if (!typeof(Object).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) || type.IsAbstract)
            {
                Debug.LogError(file + ": " + type.FullName + " is not an asset type (a view has no \"type\")");
                return null;
            }
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            Register(file, asset);
            if (root.TryGetProperty("fields", out JsonElement fields)) Fill(asset, fields, ctx);
            Cloner.FillDefaults(asset);
            if (asset is ScriptableObject)
                foreach (string message in new[] { "Awake", "OnEnable" })
                {
                    try { type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(asset, null); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                }
            return asset;
        }

        /// <summary>Builds the tree outside the scene, then sets the components' fields top down. The root stays
        /// inactive while that runs, so that nothing a setter does wakes a component.</summary>
        static Object ReadView(JsonElement root, string file, string name)
        {
            var ctx = new Context { file = file };
            var pending = new List<(Component, JsonElement)>();
            ctx.root = Build(root, null, name, pending, ctx);
            Register(file, ctx.root);
            foreach (var (component, fields) in pending) Fill(component, fields, ctx);
            ctx.root.m_ActiveSelf = Bool(root, "active", true);
            return ctx.root;
        }

        static GameObject Build(JsonElement obj, Transform parent, string defaultName, List<(Component, JsonElement)> pending, Context ctx)
        {
            var components = new List<(Type, JsonElement)>();
            if (obj.TryGetProperty("components", out JsonElement list))
                foreach (JsonElement c in list.EnumerateArray())
                {
                    Type type = FindType(c.GetProperty("type").GetString(), ctx);
                    if (type == null) continue;
                    if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) Debug.LogError(ctx.file + ": " + type.FullName + " is not a component");
                    else components.Add((type, c));
                }
            Type transformType = components.Select(c => c.Item1).FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            var go = new GameObject(Str(obj, "name") ?? defaultName, transformType);
            EngineLoop.GameObjects.Remove(go);
            go.m_ActiveSelf = parent != null && Bool(obj, "active", true);
            if (obj.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (obj.TryGetProperty("layer", out JsonElement layer)) go.layer = layer.GetInt32();
            if (parent != null) go.transform.SetParentRaw(parent);
            foreach (var (type, c) in components)
            {
                Component component = go.transform;
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    component = (Component)Activator.CreateInstance(type, true);
                    Cloner.FillDefaults(component);
                    go.Attach(component);
                }
                if (c.TryGetProperty("fields", out JsonElement fields)) pending.Add((component, fields));
            }
            if (obj.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Build(child, go.transform, "GameObject", pending, ctx);
            return go;
        }

        sealed class Context
        {
            public string file;
            public GameObject root;
        }

        static string Str(JsonElement obj, string key) { return obj.TryGetProperty(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null; }
        static bool Bool(JsonElement obj, string key, bool otherwise) { return obj.TryGetProperty(key, out JsonElement v) ? v.GetBoolean() : otherwise; }

        static Type FindType(string name, Context ctx)
        {
            if (s_Types.TryGetValue(name ?? "", out Type type)) return type;
            for (int pass = 0; pass < 2 && type == null; pass++)
            {
                if (pass == 1)
                    try { System.Reflection.Assembly.Load("Game"); }
                    catch (IOException) { }
                foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                    if ((type = assembly.GetType(name ?? "")) != null) break;
            }
            if (type == null) Debug.LogError(ctx.file + ": no type '" + name + "'");
            else s_Types[name] = type;
            return type;
        }

        static bool IsStandIn(Type type) { return type.Assembly == typeof(Object).Assembly; }

        static bool IsArt(Type type)
        {
            return IsStandIn(type) && type != typeof(Object) && type != typeof(ScriptableObject) && type != typeof(GameObject)
                && !typeof(Component).IsAssignableFrom(type) && !typeof(TextAsset).IsAssignableFrom(type);
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Members);
                if (f == null || (f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || f.IsLiteral) continue;
                if (IsStandIn(t) || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) return f;
            }
            return null;
        }

        static PropertyInfo FindProperty(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (!IsStandIn(t)) continue;
                PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (p != null && p.GetSetMethod(true) != null && p.GetIndexParameters().Length == 0) return p;
            }
            return null;
        }

        static void SetMember(object target, string name, object value)
        {
            FieldInfo f = FindField(target.GetType(), name);
            if (f != null) f.SetValue(target, value);
            else FindProperty(target.GetType(), name)?.SetValue(target, value);
        }

        /// <summary>Sets the fields given in a JSON object on target (a boxed struct is set in place).</summary>
        static void Fill(object target, JsonElement fields, Context ctx)
        {
            Type type = target.GetType();
            if (fields.ValueKind != JsonValueKind.Object)
            {
                Debug.LogError(ctx.file + ": the fields of " + type.FullName + " must be an object");
                return;
            }
            var properties = new List<(PropertyInfo, JsonElement)>();
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                FieldInfo f = FindField(type, p.Name);
                if (f != null)
                {
                    if (TryValue(p.Value, f.FieldType, ctx, f.GetValue(target), out object value)) f.SetValue(target, value);
                    continue;
                }
                PropertyInfo prop = FindProperty(type, p.Name);
                if (prop != null) properties.Add((prop, p.Value));
                else Debug.LogError(ctx.file + ": " + type.FullName + " has no serialized field '" + p.Name + "'");
            }
            foreach (var (prop, json) in properties)
            {
                object current = prop.CanRead && prop.PropertyType.IsValueType ? prop.GetValue(target) : null;
                if (TryValue(json, prop.PropertyType, ctx, current, out object value)) prop.SetValue(target, value);
            }
        }

        static bool TryValue(JsonElement v, Type type, Context ctx, object current, out object value)
        {
            try
            {
                value = Value(v, type, ctx, current);
                return true;
            }
            catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is ArgumentException
                || e is OverflowException || e is InvalidCastException || e is KeyNotFoundException)
            {
                Debug.LogError(ctx.file + ": cannot read " + v.GetRawText() + " as " + type.FullName + ": " + e.Message);
                value = null;
                return false;
            }
        }

        static object Value(JsonElement v, Type type, Context ctx, object current)
        {
            if (v.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (typeof(UnityEventBase).IsAssignableFrom(type)) return Event(v, type, ctx, current);
            if (typeof(Object).IsAssignableFrom(type)) return Reference(v, type, ctx);
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type.IsEnum)
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt64());
            if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
                return Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
            if (type.IsPrimitive) return Convert.ChangeType(v.GetInt64(), type, CultureInfo.InvariantCulture);
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                Array array = Array.CreateInstance(element, v.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in v.EnumerateArray()) array.SetValue(Value(item, element, ctx, null), i++);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in v.EnumerateArray()) list.Add(Value(item, element, ctx, null));
                return list;
            }
            if (type.IsValueType && v.ValueKind == JsonValueKind.Array) return Numbers(v, type);
            if (v.ValueKind == JsonValueKind.Object)
            {
                object obj = current ?? New(type);
                Fill(obj, v, ctx);
                return obj;
            }
            throw new InvalidOperationException("not a form the loader reads for this type");
        }

        static object New(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>A struct from the array of its numbers, in the order its fields are declared.</summary>
        static object Numbers(JsonElement v, Type type)
        {
            float[] n = v.EnumerateArray().Select(e => e.GetSingle()).ToArray();
            if (type == typeof(Quaternion) && n.Length == 3) return Quaternion.Euler(n[0], n[1], n[2]);
            object box = type == typeof(Color) ? new Color(0f, 0f, 0f, 1f) : Activator.CreateInstance(type);
            FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(f => f.MetadataToken).ToArray();
            if (n.Length > fields.Length) throw new InvalidOperationException(type.Name + " has " + fields.Length + " numbers");
            for (int i = 0; i < n.Length; i++) fields[i].SetValue(box, Convert.ChangeType(n[i], fields[i].FieldType, CultureInfo.InvariantCulture));
            return box;
        }

        static Object Reference(JsonElement v, Type type, Context ctx)
        {
            if (v.ValueKind == JsonValueKind.Object) return InView(Str(v, "ref"), Str(v, "component"), type, ctx);
            string path = v.GetString();
            if (string.IsNullOrEmpty(path)) return null;
            if (IsArt(type)) return Placeholder(type, path);
            Object found = Load(path, type);
            if (found == null) Debug.LogError(ctx.file + ": no " + type.Name + " at '" + path + "'");
            return found;
        }

        /// <summary>A blank art object of the given type, named so; one per type and name.</summary>
        static Object Placeholder(Type type, string name)
        {
            if (s_Art.TryGetValue((type, name), out Object cached) && Cached(cached)) return cached;
            var art = (Object)Activator.CreateInstance(type, true);
            art.name = name;
            s_Art[(type, name)] = art;
            EngineLoop.Assets.Add(art);
            return art;
        }

        /// <summary>An object or component inside the view being read, by its path from the root.</summary>
        static Object InView(string path, string componentType, Type type, Context ctx)
        {
            if (ctx.root == null) throw new InvalidOperationException("a reference inside a view, in a file that is not a view");
            Transform t = string.IsNullOrEmpty(path) ? ctx.root.transform : ctx.root.transform.Find(path);
            if (t == null) throw new KeyNotFoundException("no object '" + path + "' in the view");
            Type want = componentType != null ? FindType(componentType, ctx) : type;
            if (want == null) return null;
            Object found = typeof(Component).IsAssignableFrom(want) ? t.gameObject.GetComponent(want) : t.gameObject;
            if (found == null || !type.IsInstanceOfType(found))
                throw new KeyNotFoundException("no " + want.Name + " on '" + path + "' for a field of type " + type.Name);
            return found;
        }

        static object Event(JsonElement v, Type type, Context ctx, object current)
        {
            var ev = (UnityEventBase)(current ?? New(type));
            foreach (JsonElement listener in v.EnumerateArray())
            {
                Object target = InView(Str(listener, "target") ?? "", Str(listener, "component"), typeof(Object), ctx);
                string method = Str(listener, "method");
                object argument = null;
                if (target != null && listener.TryGetProperty("argument", out JsonElement a))
                {
                    MethodInfo m = null;
                    for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                        m = t.GetMethods(Members).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 1);
                    if (m == null) throw new InvalidOperationException(target.GetType().FullName + " has no method " + method + " of one parameter");
                    argument = Value(a, m.GetParameters()[0].ParameterType, ctx, null);
                }
                if (target != null) ev.AddPersistentListener(target, method, argument);
            }
            return ev;
        }
    }
}
