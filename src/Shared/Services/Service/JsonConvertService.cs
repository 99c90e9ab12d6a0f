using Newtonsoft.Json;
using Shared.Services.Interface;

namespace Shared.Services.Service
{
    /// <summary>
    /// JSON behind IJsonConvert: Newtonsoft.Json with its default settings.
    /// </summary>
    public class JsonConvertService : IJsonConvert
    {
        public string SerializeObject(object obj) => JsonConvert.SerializeObject(obj);

        public T DeserializeObject<T>(string value) => JsonConvert.DeserializeObject<T>(value);
    }
}
