/*
 * Serializes quantity decimals at a fixed scale of 3 through DecimalsConverter.
 */
namespace Cashier.Infrastructure.Serialization.Converter
{
    /// <summary>
    /// 数量转换器
    /// </summary>
    public class QuantityConverter : DecimalsConverter
    {
        public const int QuantityScale = 3;
        public QuantityConverter() : base(QuantityScale) { }
    }
}
