/*
 * Each constant's value equals its identifier, so renaming a target property means renaming the
 * matching constant too.
 */
namespace Product.Stock
{
    /// <summary>
    /// 属性名称，用于按名称发出属性变更通知
    /// </summary>
    public static class PropName
    {
        public const string BatchSelectedClickCmd = "BatchSelectedClickCmd";
        public const string PurPrice = "PurPrice";
        public const string TotalMoney = "TotalMoney";
        public const string WarehouseInCmd = "WarehouseInCmd";
    }
}
