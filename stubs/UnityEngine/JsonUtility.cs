// Stand-in for Unity's JsonUtility (UnityEngine); not Unity's code. Newtonsoft.Json with Unity's field rules.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine;

public static class JsonUtility
{
    // Public and [SerializeField] fields (not readonly, static or [NonSerialized]) of a type Unity serializes: primitives,
    // strings, enums (as ints), [Serializable] non-Unity-object types, and arrays/List<T> of those. No properties.
    sealed class FieldsOnly : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type type)
        {
            var fields = new List<MemberInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                fields.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly && Serialized(f.FieldType)));
            return fields;
        }

        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization) =>
            GetSerializableMembers(type).Select(m =>
            {
                var p = CreateProperty(m, memberSerialization);
                p.Readable = p.Writable = true;
                p.Ignored = false;
                return p;
            }).ToList();

        static bool Serialized(Type t) => t.IsArray ? t.GetArrayRank() == 1 && Element(t.GetElementType())
            : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? Element(t.GetGenericArguments()[0]) : Element(t);
        static bool Element(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string)
            || !typeof(Object).IsAssignableFrom(t) && !t.IsGenericType && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false);
    }

    static readonly JsonSerializerSettings settings = new()
    {
        ContractResolver = new FieldsOnly(),
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
    };

    public static string ToJson(object obj, bool prettyPrint = false) =>
        obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);

    public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
    public static object FromJson(string json, Type type)
    {
        if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
        return string.IsNullOrEmpty(json) ? null : Parse(() => JsonConvert.DeserializeObject(json, type, settings));
    }

    public static void FromJsonOverwrite(string json, object objectToOverwrite)
    {
        if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
        if (!string.IsNullOrEmpty(json)) Parse(() => { JsonConvert.PopulateObject(json, objectToOverwrite, settings); return null; });
    }

    // Malformed JSON throws ArgumentException, as Unity's does.
    static object Parse(Func<object> read)
    {
        try { return read(); }
        catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
    }
}
