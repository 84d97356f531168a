// Stand-in for Unity's JsonUtility: real JSON (System.Text.Json reads and writes it) over the fields Unity would
// serialize: public or [SerializeField], not static, readonly or [NonSerialized]; of primitive, enum (as its
// number), string, [Serializable] class or struct, or an array or List<T> of those. References to engine objects,
// dictionaries, properties and nested lists are left out. A null string, array or class is written empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream))
                WriteObject(writer, obj, obj.GetType(), 0);
            return System.Text.Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        static object FromJson(string json, Type type)
        {
            if (string.IsNullOrWhiteSpace(json)) return null;
            if (typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + "'.");
            JsonDocument doc;
            try { doc = JsonDocument.Parse(json); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                object result = New(type);
                ReadObject(doc.RootElement, result, type, 0);
                return result;
            }
        }

        /// <summary>The fields Unity would write, base class first; engine bookkeeping is left out.</summary>
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                if (t.Assembly == typeof(Object).Assembly && typeof(Object).IsAssignableFrom(t)) break;
                chain.Insert(0, t);
            }
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool written = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if (written && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Supported(f.FieldType, true))
                        yield return f;
                }
        }

        static bool IsLeaf(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string); }

        static bool IsComposite(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t)
                && !typeof(IEnumerable).IsAssignableFrom(t) && (t.IsValueType || t.IsClass);
        }

        static bool Supported(Type t, bool allowList)
        {
            if (IsLeaf(t) || typeof(Object).IsAssignableFrom(t)) return true;
            if (allowList && ElementType(t) is Type e) return Supported(e, false);
            return IsComposite(t);
        }

        static Type ElementType(Type t)
        {
            if (t.IsArray && t.GetArrayRank() == 1) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        static object New(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        static void WriteObject(Utf8JsonWriter w, object obj, Type type, int depth)
        {
            w.WriteStartObject();
            if (depth <= MaxDepth)
                foreach (FieldInfo f in Fields(type))
                {
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.GetValue(obj), f.FieldType, depth);
                }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object value, Type type, int depth)
        {
            if (type == typeof(string)) { w.WriteStringValue((string)value ?? ""); return; }
            if (type == typeof(bool)) { w.WriteBooleanValue((bool)value); return; }
            if (type.IsEnum) { w.WriteNumberValue(Convert.ToInt64(value)); return; }
            if (type == typeof(float) || type == typeof(double))
            {
                double d = Convert.ToDouble(value);
                if (double.IsNaN(d) || double.IsInfinity(d)) w.WriteStringValue(d.ToString(CultureInfo.InvariantCulture));
                else if (type == typeof(float)) w.WriteNumberValue((float)value);
                else w.WriteNumberValue(d);
                return;
            }
            if (type == typeof(ulong)) { w.WriteNumberValue((ulong)value); return; }
            if (type.IsPrimitive) { w.WriteNumberValue(Convert.ToInt64(value)); return; }
            if (typeof(Object).IsAssignableFrom(type))
            {
                w.WriteStartObject();
                w.WriteNumber("instanceID", value is Object o && o ? o.GetInstanceID() : 0);
                w.WriteEndObject();
                return;
            }
            if (ElementType(type) is Type element)
            {
                w.WriteStartArray();
                if (value != null)
                    foreach (object item in (IEnumerable)value) WriteValue(w, item, element, depth);
                w.WriteEndArray();
                return;
            }
            WriteObject(w, value ?? New(type), type, depth + 1);
        }

        static void ReadObject(JsonElement json, object target, Type type, int depth)
        {
            if (depth > MaxDepth) return;
            foreach (FieldInfo f in Fields(type))
                if (json.TryGetProperty(f.Name, out JsonElement e))
                {
                    object current = f.GetValue(target);
                    if (TryRead(e, f.FieldType, current, depth, out object value)) f.SetValue(target, value);
                }
        }

        /// <summary>Reads a value of the given type; false when the JSON does not fit it (the field keeps its value).</summary>
        static bool TryRead(JsonElement e, Type type, object current, int depth, out object value)
        {
            value = null;
            try
            {
                if (type == typeof(string))
                {
                    if (e.ValueKind != JsonValueKind.String) return false;
                    value = e.GetString();
                    return true;
                }
                if (type == typeof(bool))
                {
                    if (e.ValueKind != JsonValueKind.True && e.ValueKind != JsonValueKind.False) return false;
                    value = e.GetBoolean();
                    return true;
                }
                if (type.IsEnum || type.IsPrimitive)
                {
                    double d;
                    if (e.ValueKind == JsonValueKind.Number) d = e.GetDouble();
                    else if (e.ValueKind != JsonValueKind.String
                        || !double.TryParse(e.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return false;
                    if (type.IsEnum) value = Enum.ToObject(type, e.ValueKind == JsonValueKind.Number && e.TryGetInt64(out long l) ? l : (long)d);
                    else if (type == typeof(float)) value = (float)d;
                    else if (type == typeof(double)) value = d;
                    else if (e.ValueKind == JsonValueKind.Number && e.TryGetInt64(out long n))
                        value = Convert.ChangeType(n, type, CultureInfo.InvariantCulture);
                    else if (type == typeof(ulong) && e.TryGetUInt64(out ulong u)) value = u;
                    else value = Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
                    return true;
                }
                if (typeof(Object).IsAssignableFrom(type)) return false;
                if (ElementType(type) is Type element)
                {
                    if (e.ValueKind != JsonValueKind.Array) return false;
                    var items = new List<object>();
                    object blank = element.IsValueType ? Activator.CreateInstance(element) : null;
                    foreach (JsonElement item in e.EnumerateArray())
                        items.Add(TryRead(item, element, null, depth, out object v) ? v : blank);
                    if (type.IsArray)
                    {
                        Array array = Array.CreateInstance(element, items.Count);
                        for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                        value = array;
                    }
                    else
                    {
                        var list = (IList)Activator.CreateInstance(type);
                        foreach (object item in items) list.Add(item);
                        value = list;
                    }
                    return true;
                }
                if (e.ValueKind != JsonValueKind.Object) return false;
                object target = current ?? New(type);
                ReadObject(e, target, type, depth + 1);
                value = target;
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is InvalidCastException)
            {
                return false;
            }
        }
    }
}
