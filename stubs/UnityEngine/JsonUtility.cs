// Stand-in for the Unity engine: JsonUtility (Unity's field rules) on Newtonsoft.Json, and ISerializationCallbackReceiver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldResolver(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            if (obj == null)
                return "";
            // Newtonsoft writes the fields of each value's runtime type, so a subclass in a
            // base-typed field gets its extra fields written. Unity writes only the declared
            // type's fields. A top-level array or list is also written as a JSON array here, where
            // Unity gives an empty object.
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, _settings);
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
                return null;
            // Any type Newtonsoft can read is accepted here, including a top-level array or list.
            // Unity's FromJson throws unless the type is a plain class or struct and the JSON is
            // an object.
            return JsonConvert.DeserializeObject(json, type, _settings);
        }

        private class UnityFieldResolver : DefaultContractResolver
        {
            private static readonly ObjectReferenceConverter _references = new ObjectReferenceConverter();

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                if (!objectType.IsAbstract && !objectType.IsInterface)
                {
                    contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                    contract.DefaultCreatorNonPublic = false;
                }
                contract.OnDeserializedCallbacks.Add((o, c) => Fill(o, 0));
                if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
                {
                    contract.OnSerializingCallbacks.Add((o, c) => ((ISerializationCallbackReceiver)o).OnBeforeSerialize());
                    contract.OnDeserializedCallbacks.Add((o, c) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
                }
                return contract;
            }

            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                var properties = new List<JsonProperty>();
                foreach (var field in Fields(type))
                {
                    var property = CreateProperty(field, memberSerialization);
                    property.Readable = property.Writable = true;
                    property.PropertyName = field.Name;
                    property.ValueProvider = new EmptyForNull(property.ValueProvider, field.FieldType);
                    if (IsObjectReference(field.FieldType))
                        property.Converter = _references;
                    else if (IsObjectReference(ElementType(field.FieldType)))
                        property.ItemConverter = _references;
                    properties.Add(property);
                }
                return properties;
            }

            // Unity's serialized fields: public or [SerializeField], not readonly or [NonSerialized], of a type it can serialize.
            private static List<FieldInfo> Fields(Type type)
            {
                var fields = new List<FieldInfo>();
                var names = new HashSet<string>();
                var chain = new List<Type>();
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    if (!(t.Namespace == "UnityEngine" && IsObjectReference(t)))
                        chain.Insert(0, t);
                foreach (var t in chain)
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && IsSerializable(field.FieldType)
                            && (field.IsPublic || field.IsDefined(typeof(SerializeField))) && names.Add(field.Name))
                            fields.Add(field);
                return fields;
            }

            // Unity never keeps null in a serialized string, array, list or serializable class: it holds an empty one.
            private static object Empty(Type type, int depth)
            {
                if (type == typeof(string))
                    return "";
                if (type.IsArray)
                    return Array.CreateInstance(type.GetElementType(), 0);
                if (ElementType(type) != null)
                    return Activator.CreateInstance(type);
                if (depth > 7 || type.IsValueType || type.IsAbstract || IsObjectReference(type))
                    return null;
                var empty = RuntimeHelpers.GetUninitializedObject(type);
                Fill(empty, depth + 1);
                return empty;
            }

            private static void Fill(object target, int depth)
            {
                foreach (var field in Fields(target.GetType()))
                    if (field.GetValue(target) == null)
                        field.SetValue(target, Empty(field.FieldType, depth));
            }

            private class EmptyForNull : IValueProvider
            {
                private readonly IValueProvider _inner;
                private readonly Type _type;

                public EmptyForNull(IValueProvider inner, Type type)
                {
                    _inner = inner;
                    _type = type;
                }

                public object GetValue(object target) => _inner.GetValue(target) ?? Empty(_type, 0);
                public void SetValue(object target, object value) => _inner.SetValue(target, value);
            }

            private static bool IsObjectReference(Type type) => type != null && typeof(Object).IsAssignableFrom(type);

            private static Type ElementType(Type type)
            {
                if (type.IsArray)
                    return type.GetElementType();
                return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            }

            private static bool IsSerializable(Type type)
            {
                var element = ElementType(type);
                if (element != null)
                    return ElementType(element) == null && IsSerializable(element);
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || IsObjectReference(type))
                    return true;
                if (type.IsGenericType || type.IsInterface || type.IsPointer || typeof(Delegate).IsAssignableFrom(type)
                    || typeof(IEnumerable).IsAssignableFrom(type) || (type.Namespace ?? "").StartsWith("System"))
                    return false;
                return type.IsDefined(typeof(SerializableAttribute), false) || type.Namespace == "UnityEngine";
            }
        }

        // Unity writes a reference to an engine object as its instance id and never reads one back into a new object.
        private class ObjectReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => true;

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteStartObject();
                writer.WritePropertyName("instanceID");
                writer.WriteValue((Object)value == null ? 0 : ((Object)value).GetInstanceID());
                writer.WriteEndObject();
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                reader.Skip();
                return existingValue;
            }
        }
    }
}
