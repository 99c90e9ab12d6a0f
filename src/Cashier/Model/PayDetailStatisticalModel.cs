/*
 * Holds one row of payment statistics: PmName, Quantity, a text Amount, a decimal WalletAmount,
 * OrderSource, PmSign and OrderStatus. It uses the same compare, store and OnPropertyChanged
 * pattern inherited from BaseModel.
 */
namespace Cashier.Model
{
    using Cashier.Infrastructure.Model;
    public class PayDetailStatisticalModel : BaseModel
    {
        /// <summary>
        /// 支付方式名称
        /// </summary>
        string pmName;
        public string PmName
        {
            get { return pmName; }
            set
            {
                if (string.Equals(pmName, value))
                {
                    return;
                }

                pmName = value;
                OnPropertyChanged(nameof(PmName));
            }
        }

        /// <summary>
        /// 数量
        /// </summary>
        decimal quantity;
        /// <summary>
        /// Quantity is decimal, so partial counts are kept unchanged.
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
        string amount;
        /// <summary>
        /// Amount is text while WalletAmount is decimal, so the two cannot be added without
        /// parsing. The ordinal comparison treats "1.0" and "1.00" as different values, so each
        /// assignment between them is reported.
        /// </summary>
        public string Amount
        {
            get { return amount; }
            set
            {
                if (string.Equals(amount, value))
                {
                    return;
                }

                amount = value;
                OnPropertyChanged(nameof(Amount));
            }
        }

        /// <summary>
        /// 钱包合计
        /// </summary>
        decimal walletAmount;
        public decimal WalletAmount
        {
            get { return walletAmount; }
            set
            {
                if (decimal.Equals(walletAmount, value))
                {
                    return;
                }

                walletAmount = value;
                OnPropertyChanged(nameof(WalletAmount));
            }
        }
        /// <summary>
        /// 订单来源
        /// </summary>
        int orderSource;
        /// <summary>
        /// OrderSource and OrderStatus are plain ints compared with == and start at 0. The class
        /// gives no meaning to any number and accepts any int, negatives included.
        /// </summary>
        public int OrderSource
        {
            get { return orderSource; }
            set
            {
                if (orderSource == value)
                {
                    return;
                }

                orderSource = value;
                OnPropertyChanged(nameof(OrderSource));
            }
        }

        /// <summary>
        /// Like the other strings here, this field starts null, so assigning null to a new instance
        /// is silent.
        /// </summary>
        string pmSign;
        public string PmSign
        {
            get { return pmSign; }
            set
            {
                if (string.Equals(pmSign, value))
                {
                    return;
                }

                pmSign = value;
                OnPropertyChanged(nameof(PmSign));
            }
        }
        /// <summary>
        /// 状态
        /// </summary>
        int orderStatus;
        public int OrderStatus
        {
            get { return orderStatus; }
            set
            {
                if (orderStatus == value)
                {
                    return;
                }

                orderStatus = value;
                OnPropertyChanged(nameof(OrderStatus));
            }
        }
    }
}
