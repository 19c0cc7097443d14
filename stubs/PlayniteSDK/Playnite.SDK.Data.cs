// Stand-in for the host's SDK (Playnite.SDK.Data): JSON on Newtonsoft.Json, leaving out every member
// marked DontSerialize.
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.IO;
using System.Reflection;

namespace Playnite.SDK.Data
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class DontSerializeAttribute : Attribute
    {
    }

    public static class Serialization
    {
        private class ContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Ignored |= member.IsDefined(typeof(DontSerializeAttribute), true);
                return property;
            }
        }

        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new ContractResolver(),
            Formatting = Formatting.Indented
        };

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }

        public static T FromJsonFile<T>(string filePath) where T : class
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(filePath), settings);
        }

        public static T GetClone<T>(T obj) where T : class
        {
            return JsonConvert.DeserializeObject<T>(ToJson(obj), settings);
        }
    }
}
