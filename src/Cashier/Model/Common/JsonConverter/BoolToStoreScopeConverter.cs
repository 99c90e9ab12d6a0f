/*
 * Converts a JSON flag to StoreScope when reading: text equal to "true" in any case becomes
 * HeadStore, and anything else becomes SomeStore.
 */
using Cashier.Model.Enums;
using Newtonsoft.Json;
using System;

namespace Cashier.Model.Common.JsonConverter
{
    public class BoolToStoreScopeConverter : Newtonsoft.Json.JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A null reader or null token value becomes an empty string, which falls through to
            // SomeStore. A boolean token true gives "True", which lowercases to "true" and yields
            // HeadStore; "1" yields SomeStore.
            var val = reader?.Value?.ToString() ?? "";
            return val.ToLower() == "true" ? StoreScope.HeadStore : StoreScope.SomeStore;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writes a StoreScope as true for HeadStore and false otherwise; other values are written as given.
            if (value is StoreScope scope)
                writer.WriteValue(scope == StoreScope.HeadStore);
            else
                writer.WriteValue(value);
        }
    }
}
