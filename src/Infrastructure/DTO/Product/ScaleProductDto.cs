using Infrastructure.Enums;


namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 电子秤数据对象
    /// </summary>
    public class ScaleProductDto
    {
        /// <summary>
        /// PLU编号
        /// </summary>
        public string PluCode { get; set; }

        /// <summary>
        /// 热键编号
        /// </summary>
        public string HotKey { get; set; }

        /// <summary>
        /// 电子秤码（来自product）
        /// </summary>
        public string BarCode { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 称重方式
        /// </summary>
        public int WeightWay { get; set; }

        /// <summary>
        /// 称重方式
        /// </summary>
        public ProductWeightWay WeightWayEnum => (ProductWeightWay)WeightWay;

        /// <summary>
        /// 计量单位名称
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// 单价(如果是称重商品 为折扣价，如果是非称重单品 为零售价)
        /// </summary>
        public decimal UnitPrice { get; set; }

        /// <summary>
        /// 零售价(原价)
        /// </summary>
        public decimal OriginalPrice { get; set; }

        /// <summary>
        /// 会员价格
        /// </summary>
        public decimal VipPrice { get; set; }

        /// <summary>
        /// 最终会员价格
        /// </summary>
        public decimal FinalVipPrice => GetCheaperPriceNotZero(VipPrice, UnitPrice);
        

        /// <summary>
        /// 保质期天数
        /// 电子秤定义已临期 / 即将临期的时间
        /// 显示给用户的数据可能为小于0 的整数
        /// </summary>
        public int ValidDays { get; set; }

        /// <summary>
        /// 不可为负数的保质期
        /// </summary>
        public int NotNegativeValidDays
        {
            get
            {
                // Negative days can reach the user display, so anything at or below zero becomes
                // 0. For example, -3 gives 0 and 7 gives 7.
                if (ValidDays <= 0) return 0;

                return ValidDays;
            }
        }

        /// <summary>
        /// 预砍价
        /// </summary>
        public int ForeBargain { get; set; }

        /// <summary>
        /// 预折扣比例
        /// </summary>
        public int ForeDiscount { get; set; }

        /// <summary>
        /// 返回优先电子秤PLU（如果没有值，返回条码）
        /// </summary>
        public string RightPluCode
        {
            get
            {
                // An empty PluCode falls back to BarCode just as null does, and BarCode may itself
                // be null.
                if (string.IsNullOrEmpty(PluCode)) return BarCode;

                return PluCode;
            }
        }

        /// <summary>
        /// 规格编号
        /// </summary>
        public long SpecId { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        public long ProductId { get; set; }

        /// <summary>
        /// 打印次数
        /// </summary>
        public string? labelNo { get; set; }

        /// <summary>
        /// 修改日期
        /// </summary>
        public DateTime ModifyDate { get; set; }

        /// <summary>
        /// 助记符
        /// </summary>
        public string MnemonicCode { get; set; }

        /// <summary>
        /// 得到两者之间最低价
        /// </summary>
        /// <param name="expectedPrice"></param>
        /// <param name="fallbackPrice"></param>
        /// <returns></returns>
        public static decimal GetCheaperPriceNotZero(decimal expectedPrice, decimal fallbackPrice)
        {
            // FinalVipPrice calls this with VipPrice and UnitPrice. An expected price of zero or
            // below counts as unset: (0, 12.5) gives 12.5.
            if (expectedPrice <= 0) return fallbackPrice;
            // Ties go to fallbackPrice: (15, 12.5) gives 12.5 and (10, 12.5) gives 10.
            // fallbackPrice is never checked, so a zero or negative fallback can still be
            // returned.
            if (expectedPrice >= fallbackPrice) return fallbackPrice;

            return expectedPrice;
        }
    }
}
