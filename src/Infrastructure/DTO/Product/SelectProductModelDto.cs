using Infrastructure.Enums;

namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 商品查询列表数据传输对象
    /// </summary>
    public class SelectProductModelDto
    {
        /// <summary>
        /// 编号
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// 数据Id
        /// </summary>
        public long ProductId { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string pName { get; set; }

        /// <summary>
        /// 助记码
        /// </summary>
        public string SubNo { get; set; }

        /// <summary>
        /// 规格
        /// </summary>
        public long SpecId { get; set; }
        
        /// <summary>
        /// 商品类型 -1.组合商品 0.标准商品 1.赠品 2.附加商品
        /// </summary>
        public int pType { get; set; }
        /// <summary>
        /// 子商品类型 2:销售品 3：赠品  4：附加商品
        /// </summary>
        public string slaveProductType { get; set; }

        /// <summary>
        /// 称重方式
        /// </summary>
        public ProductWeightWay WeightWay { get; set; }

        /// <summary>
        /// 条码
        /// </summary>
        public string BarCode { get; set; }

        /// <summary>
        /// 电子秤码
        /// </summary>
        public string? SteelyardCode { get; set; }

        /// <summary>
        /// 电子秤码
        /// </summary>
        public string? ScaleBarCode { get; set; }

        /// <summary>
        /// 拼音码
        /// </summary>
        public string? mnemonicCode { get; set; }

        /// <summary>
        /// 零售价
        /// </summary>
        public decimal SalePrice { get; set; }

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal? VipPrice { get; set; }

        /// <summary>
        /// 进价
        /// </summary>
        public decimal PurPrice { get; set; }

        /// <summary> 
        /// 计量单位名称
        /// </summary>
        public string puName { get; set; }

        /// <summary>
        /// 格式化零售价展示
        /// </summary>
        public string FormatSalePrice => $"￥{SalePrice}/{puName}";

        /// <summary> 
        /// 商品分类编号
        /// </summary>
        public long CategoryId { get; set; }

        /// <summary>
        /// 商品分类路径
        /// </summary>
        public string CategoryPath { get; set; }

        /// <summary>
        /// 覆盖图片路径
        /// </summary>
        public string CoverImageAddress { get; set; }

        /// <summary>
        /// 库存数量
        /// </summary>
        public decimal invQuantity { get; set; }

        /// <summary>
        /// 平均进价
        /// </summary>
        public decimal AvgPurchasePrice { get; set; }

        /// <summary>
        /// 上次进价
        /// </summary>
        public decimal LastPurchasePrice { get; set; }

        /// <summary>
        /// 拼音码
        /// </summary>
        public string PinYinCode { get; set; }

        /// <summary>
        /// 剩余有效天数
        /// </summary>
        public decimal? ExpireDays { get; set; }

        /// <summary>
        /// 商品重量
        /// </summary>
        public decimal ScaleWeight { get; set; }
    }
}
