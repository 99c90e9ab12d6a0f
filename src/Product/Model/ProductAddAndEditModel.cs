using System.Collections.Generic;

namespace Product.Model
{
    /// <summary>
    /// Add or edit payload. Newtonsoft.Json writes property names as they stand, so renaming a
    /// member changes the JSON key.
    /// </summary>
    public class ProductAddAndEditModel
    {

        /// <summary>
        /// 商品条形码集合
        /// </summary>
        public List<string> barCodeList { get; set; }

        /// <summary>
        /// 商品类目ID
        /// </summary>
        public long categoryId { get; set; }

        /// <summary>
        /// 商品封面图片
        /// </summary>
        public string coverImageAddress { get; set; }

        /// <summary>
        /// 库存数量
        /// </summary>
        public decimal invNum { get; set; }

        /// <summary>
        /// 助记码
        /// </summary>
        public string mnemonicCode { get; set; }

        /// <summary>
        /// 秤码
        /// </summary>
        public string scaleBarCode { get; set; }

        /// <summary>
        /// 是否允许超卖：0-否 1-是
        /// </summary>
        public int overSellFlag { get; set; }

        /// <summary>
        /// 商品名
        /// </summary>
        public string pName { get; set; }

        /// <summary>
        /// 商品状态（数据字典）
        /// </summary>
        public int pStatus { get; set; }

        /// <summary>
        /// 商品slave编号
        /// </summary>
        public long productId { get; set; }

        /// <summary>
        /// 商品规格编码
        /// </summary>
        public long productSpecId { get; set; }

        /// <summary>
        /// 商品组合数据
        /// </summary>
        public List<ProductSlaveVo> productConcatList { get; set; }

        /// <summary>
        /// 商品类型(数据字典)
        /// </summary>
        public string productTypeEnum { get; set; }

        /// <summary>
        /// 采购价
        /// </summary>
        public decimal purPrice { get; set; }

        /// <summary>
        /// 零售价
        /// </summary>
        public decimal salePrice { get; set; }

        /// <summary>
        /// slave值
        /// </summary>
        public string slaveProductTypeEnum { get; set; }

        /// <summary>
        /// 称码
        /// </summary>
        public string steelyardCode { get; set; }

        /// <summary>
        /// 标签数据
        /// </summary>
        public List<ProductTagVo> tagList { get; set; }

        /// <summary>
        /// 时价：0-否 1-是
        /// </summary>
        public int timePriceFlag { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        public long unitId { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string unitName { get; set; }

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal? vipPrice { get; set; }

        /// <summary>
        ///称重方式：0-手动输入重量 1-条码自动获取重量
        /// </summary>
        public string weightWay { get; set; }
        /// <summary>
        ///库存更新方式：10-增量更新 11-全量更新
        /// </summary>
        public string updateInvQuantity { get; set; }


        /// <summary>
        ///商品的国家码
        /// </summary>
        public string taxCode { get; set; }
        /// <summary>
        ///商品的税率
        /// </summary>
        public long? taxRate { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string taxGoodsName { get; set; }



    }
}
