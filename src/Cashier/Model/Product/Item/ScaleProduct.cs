/*
 * Plain product record with PLU code, hot key, prices, weighing mode and shelf-life days, plus
 * derived read-only values that normalise the raw fields for callers.
 */
using System;
using Infrastructure.Enums;

namespace Cashier.Model.Product.Item
{
    public class ScaleProduct
    {
        public string PluCode { get; set; }
        public string HotKey { get; set; }
        public string BarCode { get; set; }
        public string Name { get; set; }


        public int WeightWay { get; set; }

        /// <summary>
        /// Casts the stored int without checking it, so a number with no matching member yields an
        /// unnamed enum value.
        /// </summary>
        public ProductWeightWay WeightWayEnum => (ProductWeightWay)WeightWay;


        public string UnitName { get; set; }

        public decimal UnitPrice { get; set; }

        public decimal OriginalPrice { get; set; }

        public decimal? VipPrice { get; set; }

        public int ValidDays { get; set; }

        /// <summary>
        /// Clamps to zero: -3 gives 0, 0 gives 0, 15 gives 15.
        /// </summary>
        public int NotNegativeValidDays => ValidDays <= 0 ? 0 : ValidDays;

        /// <summary>
        /// 0=没议价，1=已议价,下面字段同理
        /// </summary>
        /// <value></value>
        public int ForeBargain { get; set; }

        public int ForeDiscount { get; set; }

        public string RightPluCode
        {
            get
            {
                // Falls back to BarCode when PluCode is null or empty; a null PluCode with BarCode
                // "A1" returns "A1".
                if (string.IsNullOrEmpty(PluCode))
                {
                    return BarCode;
                }

                return PluCode;
            }
        }

        public long SpecId { get; set; }

        public long ProductId { get; set; }


        public string labelNo { get; set; }


        public DateTime ModifyDate { get; set; }

        public string MnemonicCode { get; set; }
    }
}
