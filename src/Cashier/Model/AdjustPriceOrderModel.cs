using Cashier.Infrastructure.Model;

namespace Cashier.Model
{
    /// <summary>
    /// 修改商品售价model
    /// </summary>
    public class AdjustPriceOrderModel
    {
        /// <summary>
        /// 商品Id
        /// </summary>
        public long productId { get; set; }

        /// <summary>
        /// 商品规格Id
        /// </summary>
        public long specId { get; set; }

        /// <summary>
        /// 操作者工号
        /// </summary>
        public string createUser { get; set; }

        /// <summary>
        /// 销售价
        /// </summary>
        public decimal? salePrice { get; set; }

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal? vipPrice { get; set; }

        /// <summary>
        /// 商城价格
        /// </summary>
        public decimal? mallSalePrice { get; set; }

        /// <summary>
        /// 商城会员价格
        /// </summary>
        public decimal? mallVipPrice { get; set; }
    }

    /// <summary>
    /// A plain class with no change notification, pairing one level id with one member price.
    /// </summary>
    public class LevelIdMapVipPrice
    {
        /// <summary>
        /// 等级Id
        /// </summary>
        public string LevelId { get; set; }

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal VipPrice { get; set; }

    }
}
