/*
 * Serializes money decimals at a fixed scale of 2 through DecimalsConverter.
 */
namespace Cashier.Infrastructure.Serialization.Converter
{
    /// <summary>
    /// 金额转换器
    /// </summary>
    public class AmountConverter: DecimalsConverter
    {
        public const int AmountScale = 2;
        public AmountConverter() : base(AmountScale) { }
    }
}
