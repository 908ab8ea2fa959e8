// Stand-in for Unity's JsonUtility (UnityEngine); not Unity's code. Newtonsoft.Json with Unity's field rules.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine;

public static class JsonUtility
{
    // Public and [SerializeField] fields of primitives, strings, enums (ints), [Serializable] types, arrays/lists of those.
    sealed class FieldsOnly : DefaultContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization ms)
        {
            var chain = new List<Type>();
            for (var t = type; t != typeof(object) && t != typeof(Object) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly && Serialized(f.FieldType))
                .Select(f =>
                {
                    var p = CreateProperty(f, ms);
                    (p.Readable, p.Writable, p.Ignored) = (true, true, false);
                    return p;
                }).ToList();
        }

        // Like Unity, builds objects that have no parameterless constructor without calling one.
        protected override JsonObjectContract CreateObjectContract(Type type)
        {
            var c = base.CreateObjectContract(type);
            c.DefaultCreator ??= () => RuntimeHelpers.GetUninitializedObject(type);
            return c;
        }

        static bool Serialized(Type t) => t.IsArray ? Element(t.GetElementType())
            : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? Element(t.GetGenericArguments()[0]) : Element(t);
        static bool Element(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string)
            || !typeof(Object).IsAssignableFrom(t) && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false);
    }

    static readonly JsonSerializerSettings settings = new()
    {
        ContractResolver = new FieldsOnly(),
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
    };

    /// <summary>
    /// A top-level array, list or primitive is written the way Newtonsoft writes it, while Unity's
    /// ToJson supports only objects at the top level and gives "{}" for an array.
    /// </summary>
    public static string ToJson(object obj, bool prettyPrint = false) =>
        obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
    /// <summary>
    /// A top-level array parses in this stub, while Unity throws an ArgumentException because the
    /// JSON must represent an object type.
    /// </summary>
    public static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default : Parse(() => JsonConvert.DeserializeObject<T>(json, settings));
    public static void FromJsonOverwrite(string json, object objectToOverwrite) => Parse(() => { JsonConvert.PopulateObject(json, objectToOverwrite, settings); return 0; });

    static T Parse<T>(Func<T> read)
    {
        try { return read(); }
        catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
    }
}
