/*
 * JSON converter for bool and int properties. Reading converts the raw token value with the
 * ToBoolean or ToIntEx extension, chosen by the target type, and any non-bool target is treated as
 * int. Writing emits the value unchanged.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Cashier.Infrastructure.Serialization.Converter
{
    public class BoolConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(bool) || objectType == typeof(int);
        }

        public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
        {
            if (objectType == typeof(bool)) return reader.Value.ToBoolean();
            return reader.Value.ToIntEx();
        }

        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
        {
            writer.WriteValue(value);
        }
    }
}
