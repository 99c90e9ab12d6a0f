namespace Product.Stock.Model
{
    /// <summary>
    /// 盘点记录详情中的一行商品；数量和金额是已格式化的文字
    /// </summary>
    public class InvCheckProductDetailInfo
    {
        public long? Id { get; set; }
        public string ProductName { get; set; }
        public string ProductBarCode { get; set; }
        public string CoverImageAddress { get; set; }
        public string UnitName { get; set; }
        /// <summary>
        /// 盘点前进货价
        /// </summary>
        public string AvgPurchasePrice { get; set; }
        /// <summary>
        /// 盘点后进货价
        /// </summary>
        public string AvgPurchasePriceAfter { get; set; }
        /// <summary>
        /// 盘点后库存
        /// </summary>
        public string CheckAfterQuantity { get; set; }
        /// <summary>
        /// 盘点前库存
        /// </summary>
        public string CheckQuantity { get; set; }
        /// <summary>
        /// 盈亏金额
        /// </summary>
        public string CheckUpAmount { get; set; }
        /// <summary>
        /// 盈亏数量
        /// </summary>
        public string CheckUpNum { get; set; }
    }
}
