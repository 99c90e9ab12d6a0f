using Cashier.Common.Global;
using Cashier.Common.Util;
using Newtonsoft.Json;
using System.Globalization;

namespace Cashier.Infrastructure.Serialization.Converter
{
    /// <summary>
    /// 小数转换器
    /// </summary>
    public class DecimalsConverter : JsonConverter
    {
        /// <summary>
        /// 转换格式化字符串
        /// </summary>
        private readonly string _fotmater;

        /// <summary>
        /// 默认构造
        /// </summary>
        /// <param name="decimals"></param>
        public DecimalsConverter(int decimals)
        {
            _fotmater = IPAddressUtils.BuildScaleFixedFormat(decimals);
        }

        /// <summary>
        /// 是否允许转换
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public override bool CanConvert(Type? objectType)
        {
            if (objectType == null) return false;
            return objectType == typeof(decimal);
        }

        /// <summary>
        /// 自定义读取
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="objectType"></param>
        /// <param name="existingValue"></param>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
        {
            decimal dollar = reader.Value.ToDecimal(0M, NumberStyles.Currency);
            return dollar.ToString(_fotmater).ToDecimal(0M, NumberStyles.Currency);
        }

        /// <summary>
        /// 自定义写入
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="value"></param>
        /// <param name="serializer"></param>
        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
        {
            decimal dollar = value.ToDecimal(0M, NumberStyles.Currency);
            decimal yuan = dollar.ToString(_fotmater).ToDecimal(0, NumberStyles.Currency);
            writer.WriteValue(yuan);
        }
    }
}
