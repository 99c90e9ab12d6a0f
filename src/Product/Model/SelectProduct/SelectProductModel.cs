using Infrastructure.Enums;
using PropertyChanged;

namespace Product.Model.SelectProduct
{
    /// <summary>
    ///   选中的商品
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class SelectProductModel
    {
        /// <summary>
        ///     主键id
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        ///     平台商品id
        /// </summary>
        public long ProductId { get; set; }

        /// <summary>
        ///     是否选中状态
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        ///     商品名称
        /// </summary>
        public string pName { get; set; }

        /// <summary>
        ///     子编号
        /// </summary>
        public string SubNo { get; set; }

        /// <summary>
        ///     规格名称
        /// </summary>
        public string SpecName { get; set; }

        /// <summary>
        ///     规格id
        /// </summary>
        public long SpecId { get; set; }

        /// <summary>
        ///     商品类型（0标品 1非标品）
        /// </summary>
        public int pType { get; set; }

        /// <summary>
        /// 商品类型中文描述
        /// </summary>
        public string pTypeMsg
        {
            // Reads only pType, so PropertyChanged.Fody also raises change for pTypeMsg when pType
            // is set.
            get
            {
                // Start from empty so any unmapped code, such as 2, gives an empty string rather
                // than null.
                var pTypeMsg = string.Empty;
                // Besides the 0 and 1 noted on pType, code 3 is also shown here, as a combined
                // product.
                pTypeMsg = pType switch
                {
                    0 => "标品",
                    1 => "非标品",
                    3 => "组合商品",
                    _ => pTypeMsg
                };
                return pTypeMsg;
            }
        }

        /// <summary>
        ///     称重方式
        /// </summary>
        public ProductWeightWay WeightWay { get; set; }

        /// <summary>
        ///     商品条码
        /// </summary>
        public string BarCode { get; set; }

        /// <summary>
        ///     秤码
        /// </summary>
        public string ScaleBarCode { get; set; }

        /// <summary>
        ///     商品助记码
        /// </summary>
        public string mnemonicCode { get; set; }

        /// <summary>
        ///     店铺售价
        /// </summary>
        public decimal SalePrice { get; set; }

        /// <summary>
        ///     含税的采购价
        /// </summary>
        public decimal PurPrice { get; set; }

        /// <summary>
        ///     基本单位名称
        /// </summary>
        public string? puName { get; set; }

        /// <summary>
        ///     格式化展示售价
        /// </summary>
        public string FormatSalePrice => $"￥{SalePrice}/{puName}";

        /// <summary>
        ///     类目id
        /// </summary>
        public long CategoryId { get; set; }

        /// <summary>
        ///     类目全路径  逗号,分割
        /// </summary>
        public string CategoryPath { get; set; }

        /// <summary>
        ///     商品封面图片地址
        /// </summary>
        public string CoverImageAddress { get; set; }

        #region 库存标签

        /// <summary>
        ///     库存数量
        /// </summary>
        public decimal invQuantity { get; set; }

        /// <summary>
        ///     库存平均成本价
        /// </summary>
        public decimal AvgPurchasePrice { get; set; }

        /// <summary>
        ///     库存最后进价成本价
        /// </summary>
        public decimal LastPurchasePrice { get; set; }

        /// <summary>
        /// 称重计量的总重量
        /// </summary>
        public decimal ScaleWeight { get; set; }

        #endregion
    }
}
