/*
 * Reads JSON files or strings into objects using one shared Json.NET configuration, and writes
 * objects to JSON files. It also supplies a converter that writes decimals as they print when
 * CommonMethods.IsInterger accepts them, and with two decimal places otherwise. The shared
 * settings are built once in the static constructor and reused by every Deserialize call.
 */
using System;
using System.IO;
using System.Text;
using Cashier.Common.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using Cashier.Infrastructure.Serialization.Converter;
using Cashier.Infrastructure.ExceptionHandling;
using System.Globalization;

namespace Cashier.Infrastructure.Helper
{
    public class JsonHelper
    {
        private static readonly JsonSerializerSettings _serializerSettings;

        static JsonHelper()
        {
            // Unknown JSON members are skipped rather than failing, and reference loops are
            // ignored instead of throwing. These settings reach only the Deserialize path.
            _serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                DateFormatString = "yyyy-MM-dd HH:mm:ss",
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
            };
            _serializerSettings.Converters.Add(new BoolConverter());
        }
        public static T DeserializeFromFile<T>(string filePath)
        {
            return DeserializeFromFile<T>(filePath, Encoding.UTF8);
        }

        public static T DeserializeFromFile<T>(string filePath, Encoding encoding)
        {
            using (StreamReader streamReader = new StreamReader(filePath, encoding))
            {
                return Deserialize<T>(streamReader.ReadToEnd());
            }
        }

        public static T Deserialize<T>(string json)
        {
            // Null or empty input returns default(T), which is null for reference types, without
            // calling Json.NET.
            if (json.IsNullOrEmpty())
            {
                return default(T);
            }

            var settings = _serializerSettings;
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static void SaveToJson(string path, Object obj)
        {
            try
            {
                if (!File.Exists(path))
                {
                    FileStream fileStream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    fileStream.Close();
                }
                // Serializes without passing _serializerSettings. Any I/O or serialization error
                // goes to ExceptionHandler.Handle and is not rethrown.
                File.WriteAllText(path, JsonConvert.SerializeObject(obj));
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex, "");
            }


        }
    }


    public class DecimalJsonConverter : JsonConverter
    {
        //控制此转换器是否支持反序列化,这里强制不反序列化
        public override bool CanRead
        {
            get
            {
                return false;
            }
        }
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(decimal);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Not reached while CanRead is false, because Json.NET then reads decimals itself.
            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            try
            {
                // Text accepted by CommonMethods.IsInterger, such as 5, is written unchanged.
                // Other values become two-decimal invariant text, so 3.14159 writes 3.14 and 2.5
                // writes 2.50. Any exception falls back to writing value.ToString() as is.
                if (CommonMethods.IsInterger(value.ToString()))
                {
                    writer.WriteRawValue(value.ToString());
                }
                else
                {
                    writer.WriteRawValue(((decimal)value).ToString("F2", CultureInfo.InvariantCulture));
                }
            }
            catch (Exception)
            {
                writer.WriteRawValue(value.ToString());
            }
        }
    }
}
