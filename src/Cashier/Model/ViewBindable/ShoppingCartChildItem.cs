using PropertyChanged;

namespace Cashier.Model.ViewBindable
{
    /// <summary>
    /// Fody adds change notification to every auto-property here at build time, so the plain
    /// get/set properties still raise PropertyChanged.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class ShoppingCartChildItem
    {
        public long Id { get; set; }

        /// <summary>
        /// productSaleNo
        /// </summary>
        public string ProductSaleNo { get; set; }

        /// <summary>
        /// productId
        /// </summary>
        public long ProductId { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// 分组规则
        /// </summary>
        public string groupRule { get; set; }

        /// <summary>
        /// 称重方式
        /// </summary>
        public int WeightWay { get; set; }

        /// <summary>
        /// 商品条形码
        /// </summary>
        public string BarCode { get; set; }

        /// <summary>
        /// 商品图片URL
        /// </summary>
        public string ProductImgUrl { get; set; }
    }
}
