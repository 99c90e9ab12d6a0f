/*
 * Models one product for printing pre-package labels and keeps the line amount in step with weight
 * and price. Setting StrPrice parses it into Price, and setting Price or Weight recomputes Amount
 * as their product rounded to two places. Each setter first ignores an equal value and otherwise
 * stores and notifies. A direct write to Amount stands until the next change of weight or price
 * overwrites it.
 */
using System;
using Cashier.Infrastructure.Model;

namespace Cashier.Model
{
    /// <summary>
    /// 打标签商品模型
    /// </summary>
    public class PrePackageProductModel : BaseModel
    {
        private string? pname;
        private decimal weight;
        private string? unitName;
        private int printSheets;
        private decimal price;
        private string? strPrice;
        private decimal amount;
        private string? barCode;
        private int weightWay;

        /// <summary>
        /// 商品名称
        /// </summary>
        public string? Pname
        {
            get => pname;
            set
            {
                if (string.Equals(pname, value, StringComparison.Ordinal))
                {
                    return;
                }
                pname = value;
                OnPropertyChanged(nameof(Pname));
            }
        }

        /// <summary>
        /// 重量
        /// </summary>
        public decimal Weight
        {
            get => weight;
            set
            {
                if (weight == value)
                {
                    return;
                }
                weight = value;
                OnPropertyChanged(nameof(Weight));
                // Math.Round on decimal rounds half to even. Weight 0.125 at price 1 gives 0.12,
                // and weight 1.5 at price 3.99 gives 5.985, which is stored as 5.98.
                Amount = Math.Round(value * Price, 2);
            }
        }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string? UnitName
        {
            get => unitName;
            set
            {
                if (string.Equals(unitName, value, StringComparison.Ordinal))
                {
                    return;
                }
                unitName = value;
                OnPropertyChanged(nameof(UnitName));
            }
        }

        /// <summary>
        /// 打印份数
        /// </summary>
        public int PrintSheets
        {
            get => printSheets;
            set
            {
                if (printSheets == value)
                {
                    return;
                }
                printSheets = value;
                OnPropertyChanged(nameof(PrintSheets));
            }
        }

        /// <summary>
        /// 单价
        /// </summary>
        public decimal Price
        {
            get => price;
            set
            {
                if (price == value)
                {
                    return;
                }
                price = value;
                OnPropertyChanged(nameof(Price));
                // Uses the same formula as Weight. Setting Price directly leaves StrPrice as it
                // was, so the string and the number can disagree.
                Amount = Math.Round(value * Weight, 2);
            }
        }

        /// <summary>
        /// 价格字符串形式
        /// </summary>
        public string? StrPrice
        {
            get => strPrice;
            set
            {
                if (string.Equals(strPrice, value, StringComparison.Ordinal))
                {
                    return;
                }
                strPrice = value;
                OnPropertyChanged(nameof(StrPrice));
                // TryParse uses the current culture, and on failure, including null, newValue is
                // 0, so an unreadable string sets Price and Amount to 0. Example: "12.5" with
                // weight 2 gives Price 12.5 and Amount 25.
                _ = decimal.TryParse(value, out var newValue);
                Price = newValue;
            }
        }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal Amount
        {
            get => amount;
            set
            {
                if (amount == value)
                {
                    return;
                }
                amount = value;
                OnPropertyChanged(nameof(Amount));
            }
        }

        /// <summary>
        /// 条码
        /// </summary>
        public string? BarCode
        {
            get => barCode;
            set
            {
                if (string.Equals(barCode, value, StringComparison.Ordinal))
                {
                    return;
                }
                barCode = value;
                OnPropertyChanged(nameof(BarCode));
            }
        }

        /// <summary>
        /// 称重方式 0 计重 1 计件
        /// </summary>
        public int WeightWay
        {
            get => weightWay;
            set
            {
                // Only stored here; Amount is computed from Weight the same way whatever this
                // value is.
                if (weightWay == value)
                {
                    return;
                }
                weightWay = value;
                OnPropertyChanged(nameof(WeightWay));
            }
        }
    }
}
