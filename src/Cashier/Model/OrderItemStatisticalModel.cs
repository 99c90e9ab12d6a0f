/*
 * Holds one row of item statistics as the Pname, Price, Quantity, Amount, Pmsign, SpecID and
 * AmoutSrt values. Each setter skips equal values and otherwise stores the value and reports its
 * name through OnPropertyChanged from BaseModel. The System import serves Math.Round, which only
 * Amount uses.
 */
using System;

namespace Cashier.Model
{
    using Cashier.Infrastructure.Model;
    public class OrderItemStatisticalModel : BaseModel
    {
        /// <summary>
        /// 商品名称
        /// </summary>
        string pname;
        public string Pname
        {
            get { return pname; }
            set
            {
                if (string.Equals(pname, value))
                {
                    return;
                }

                pname = value;
                OnPropertyChanged(nameof(Pname));
            }
        }

        /// <summary>
        /// 价格
        /// </summary>
        decimal price;
        public decimal Price
        {
            get { return price; }
            set
            {
                if (decimal.Equals(price, value))
                {
                    return;
                }

                price = value;
                OnPropertyChanged(nameof(Price));
            }
        }

        /// <summary>
        /// 数量
        /// </summary>
        decimal quantity;
        /// <summary>
        /// Quantity is decimal, so fractional counts such as 0.5 are kept exactly, and nothing here
        /// multiplies it by Price to fill Amount.
        /// </summary>
        public decimal Quantity
        {
            get { return quantity; }
            set
            {
                if (decimal.Equals(quantity, value))
                {
                    return;
                }

                quantity = value;
                OnPropertyChanged(nameof(Quantity));
            }
        }

        /// <summary>
        /// 合计
        /// </summary>
        decimal amount;
        public decimal Amount
        {
            get { return amount; }
            set
            {
                if (decimal.Equals(amount, value))
                {
                    return;
                }

                // The equality check uses the unrounded input, but the field stores
                // Math.Round(value, 2), which rounds halves to even. With the field at 2.34,
                // assigning 2.344 or 2.345 stores 2.34 again yet still reports the change, while
                // 2.355 stores 2.36.
                this.amount = Math.Round(value, 2);
                OnPropertyChanged(nameof(Amount));
            }
        }

        /// <summary>
        /// 支付方式标志
        /// </summary>
        string pmsign;
        public string Pmsign
        {
            get { return pmsign; }
            set
            {
                if (string.Equals(pmsign, value))
                {
                    return;
                }

                pmsign = value;
                OnPropertyChanged(nameof(Pmsign));
            }
        }

        /// <summary>
        /// 规格ID
        /// </summary>
        long specID;
        /// <summary>
        /// SpecID is compared with == and starts at 0, so assigning 0 to a new instance is silent.
        /// </summary>
        public long SpecID
        {
            get { return specID; }
            set
            {
                if (specID == value)
                {
                    return;
                }

                specID = value;
                OnPropertyChanged(nameof(SpecID));
            }
        }
        /// <summary>
        /// 金额字符串
        /// </summary>
        string amoutSrt;
        /// <summary>
        /// AmoutSrt is set on its own rather than derived from Amount, so it can disagree with the
        /// rounded figure.
        /// </summary>
        public string AmoutSrt
        {
            get { return amoutSrt; }
            set
            {
                if (string.Equals(amoutSrt, value))
                {
                    return;
                }

                amoutSrt = value;
                OnPropertyChanged(nameof(AmoutSrt));
            }
        }
    }
}
