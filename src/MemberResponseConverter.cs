using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dorrorel
{
    /// <summary>
    /// Reads a group's member list as names. A member may come as a plain name or as an object
    /// that holds the name under the key given to the constructor, e.g. {"member": "alice"}.
    /// </summary>
    public class MemberResponseConverter : JsonConverter
    {
        private readonly string key;

        public MemberResponseConverter(string key)
        {
            this.key = key;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(List<string>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken token = JToken.Load(reader);
            if (token.Type != JTokenType.Array)
            {
                return null;
            }
            return token.Select(member => member is JObject entry ? (string)entry[key] : (string)member).ToList();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            JArray.FromObject(value).WriteTo(writer);
        }
    }
}
