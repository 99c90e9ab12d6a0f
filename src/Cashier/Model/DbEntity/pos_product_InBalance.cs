namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// Product loaded into an electronic scale; balanceId names the scale. weightWay defaults to 1.
    /// vipPrice is nullable, so "no member price" (null) differs from a member price of 0.
    /// </summary>
    public class pos_product_InBalance
    {

        /// <summary>
        /// 主键
        /// </summary>
        public long id { get; set; }

        /// <summary>
        /// 电子称设备ID
        /// </summary>
        public long balanceId { get; set; }

        /// <summary>
        /// 电子称快捷键
        /// </summary>
        public string hotKey { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string productBarCode { get; set; }

        /// <summary>
        /// 内置码
        /// </summary>
        public string inBalanceCode { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string prodtceName { get; set; }

        /// <summary>
        /// 商品单位
        /// </summary>
        public string productUnit { get; set; }

        /// <summary>
        /// 商品单位ID
        /// </summary>
        public long productUnitId { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public decimal salePrice { get; set; }

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal? vipPrice { get; set; }

        /// <summary>
        /// 商品分类ID
        /// </summary>
        public string productCatorgryId { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        public string productId { get; set; }

        /// <summary>
        /// 有效天数
        /// </summary>
        public int validDays { get; set; }

        /// <summary>
        /// 删除标志
        /// </summary>
        public bool deleteFlag { get; set; }

        /// <summary>
        /// 标签码
        /// </summary>
        public string labelNo { get; set; }
        /// <summary>
        /// 称重方式
        /// </summary>
        public int weightWay { get; set; } = 1;

        /// <summary>
        /// 电子秤是否推送商品的  ，  规格ID
        /// </summary>
        public long SpecId { get; set; }
    }
}
