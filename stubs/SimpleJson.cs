// Small replacement for org.flame.SimpleJson, which no package registry serves: the JsonName
// attribute and one call that writes an object as JSON, handing the work on to Newtonsoft.Json.
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace org.flame.SimpleJson {

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonName : Attribute {
        public string Name { get; }

        public JsonName(string name) {
            Name = name;
        }
    }

    public static class Json {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings {
            ContractResolver = new JsonNameResolver()
        };

        // Each property is written under the key of its JsonName, nested models and lists alike.
        public static string Serialize(object value) {
            return JsonConvert.SerializeObject(value, settings);
        }

        private class JsonNameResolver : DefaultContractResolver {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization) {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                JsonName name = member.GetCustomAttribute<JsonName>();
                if (name != null) {
                    property.PropertyName = name.Name;
                }
                return property;
            }
        }
    }
}
