namespace Product.Stock
{
    /// <summary>
    /// 属性名称, for change notifications raised by name
    /// </summary>
    public static class PropName
    {
        public const string BatchSelectedClickCmd = "BatchSelectedClickCmd";
        public const string PurPrice = "PurPrice";
        public const string TotalMoney = "TotalMoney";
        public const string WarehouseInCmd = "WarehouseInCmd";
    }
}
