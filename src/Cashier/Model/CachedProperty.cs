/*
 * Lazily turns a JSON token into a typed value and caches it. Value calls the supplied getter and
 * reparses a string token whose text is JSON. It then converts the token directly, or converts the
 * object's "list" member, depending on the mode.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cashier.Model
{
    public class CachedProperty<T>
    {
        private T _value;
        private bool _loaded;
        private readonly Func<JToken?> _tokenGetter;
        private readonly JsonParseMode _mode;

        public CachedProperty(Func<JToken?> tokenGetter, JsonParseMode mode = JsonParseMode.Direct)
        {
            _tokenGetter = tokenGetter;
            _mode = mode;
        }

        public T Value
        {
            get
            {
                // The value is reconverted whenever nothing non-null is cached, so a null result
                // is retried on the next read. For a non-nullable value type, the result is never
                // null, so the first read sticks.
                if(!_loaded || _value == null)
                {
                    _value = ConvertTo<T>(_tokenGetter());
                    _loaded = _value != null;
                }
                return _value;
            }
            set { _value = value; _loaded = true; }
        }

        private TResult
            ? ConvertTo<TResult>(JToken? token)
        {
            if(token == null) return default;

            if(token.Type == JTokenType.String)
            {
                //可能存在返回值为双引号包围的字符串值
                try
                {
                    // This handles Data sent as a quoted string: text such as {"a":1} held in a
                    // string token is reparsed into a JObject before conversion.
                    token = JToken.Parse(token.ToString());
                }
                catch(JsonReaderException)
                {
                    // Not JSON text: keep the plain string token as it is.
                }
            }
            if(_mode == JsonParseMode.Direct)
            {
                return token.ToObject<TResult>();
            }
            else if(_mode == JsonParseMode.NestedList)
            {
                if(token is JObject tokenObj && tokenObj["list"] is JToken listToken)
                {
                    return listToken.ToObject<TResult>();
                }
                else
                {
                    Console.WriteLine("Invalid JSON structure: 'list' not found or token is not an object.");
                    return default;
                }
            }
            return default;
        }
    }
}
