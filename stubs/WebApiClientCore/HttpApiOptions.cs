// Stand-in for WebApiClientCore: only the members this program calls.
using Newtonsoft.Json;

namespace WebApiClientCore
{
    /// <summary>Settings of one declared HTTP interface.</summary>
    public class HttpApiOptions
    {
        /// <summary>The scheme and host the methods' paths are relative to; null uses HttpClient.BaseAddress.</summary>
        public Uri HttpHost { get; set; }

        /// <summary>Serializes request bodies and reads JSON responses.</summary>
        public JsonSerializerSettings JsonSettings { get; set; } = new JsonSerializerSettings();

        /// <summary>Tried in order before a response is read as JSON.</summary>
        public IList<IApiResponseConverter> ResponseConverters { get; } = new List<IApiResponseConverter>();
    }
}
