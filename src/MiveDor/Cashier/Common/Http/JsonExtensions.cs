/*
 * Deserializes a JSON string into T and returns default(T) for blank input or when deserialization
 * throws, logging the error with the raw text.
 */
using Newtonsoft.Json;
using NLog;

namespace MiveDor.Cashier.Common.Http
{
    public static class JsonExtensions
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();


        public static T GetObject<T>(this string str)
        {
            try
            {
                // Blank or whitespace text returns before the parser runs, so nothing is logged
                // for it.
                if (string.IsNullOrWhiteSpace(str))
                    return default(T);
                return JsonConvert.DeserializeObject<T>(str);
            }
            catch (JsonException ex)
            {
                _logger.Error(ex, $"JSON字符串格式不正确:{str}");
            }
            catch (Exception e)
            {
                _logger.Error(e, $"反序列化失败：{str}");
            }

            return default(T);
        }
    }
}
