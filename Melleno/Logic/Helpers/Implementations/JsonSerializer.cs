/*
 * Thin wrapper over Newtonsoft.Json's JsonConvert with default settings; HttpApi uses it for
 * request bodies and non-string replies.
 */
using Melleno.Logic.Helpers.Interfaces;
using Newtonsoft.Json;

namespace Melleno.Logic.Helpers.Implementations
{
    public class JsonSerializer : ISerializer
    {
        public string Serialize<TData>(TData data)
        {
            return JsonConvert.SerializeObject(data);
        }

        public TReturn DeSerialize<TReturn>(string serializedData)
        {
            return JsonConvert.DeserializeObject<TReturn>(serializedData);
        }
    }
}
