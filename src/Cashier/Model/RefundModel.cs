/*
 * A bindable refund line. Every property setter returns early when the new value equals the stored
 * one; otherwise it stores the value and raises OnPropertyChanged with the property's own name.
 * Some setters chain. ShowQuantity forwards to RefundQuantity unless WeightWay is 1.
 * RefundQuantity recomputes RefundAmount from Quantity, RefundedQuantity, Receivedamount,
 * RefunedAmount and Price, then invokes the static RefundQuantityChangedAction, which IsChecked
 * also invokes. Set those inputs before RefundQuantity or ShowQuantity, or RefundAmount is
 * computed from stale values. The action is a single static delegate field shared by every
 * instance: assigning it replaces any earlier handler, while += adds one.
 */
using Cashier.Infrastructure.Model;

namespace Cashier.Model
{
    /// <summary>
    /// Relies on BaseModel for OnPropertyChanged; this class only decides when to raise it and
    /// which dependent values to update.
    /// </summary>
    public class RefundModel : BaseModel
    {
        private long id;
        private long specId;
        private string specName;
        private string barCode;
        /// <summary>
        /// Backing field of ProductName.
        /// </summary>
        private string productAabbreviate;
        private decimal amount;
        private decimal refundAmount;
        private decimal price;
        private decimal salePrice;
        private decimal quantity;
        private decimal discountPrice;
        private decimal painAmount;
        private decimal receivedamount;
        private bool isChecked;
        private int weightWay;
        private decimal addPoint;
        private decimal refundPoint;
        /// <summary>
        /// Backing field of RefundedQuantity; read by the RefundQuantity setter to detect the final
        /// refund.
        /// </summary>
        private decimal refundedQuantity;
        private decimal refunedAmount;
        private decimal refundQuantity;
        private string unitName;
        private string showWeightUnitName;
        /// <summary>
        /// Backing field of the lower-case showName property.
        /// </summary>
        private string showProductName;
        private decimal showQuantity;

        /// <summary>
        /// 全部选中后的全部金额
        /// </summary>
        public static System.Action RefundQuantityChangedAction;

        /// <summary>
        /// 退单id
        /// </summary>
        public long Id
        {
            set
            {
                // The equality guard means assigning the same value twice raises no second
                // notification and runs no side effects.
                if (id == value)
                {
                    return;
                }
                id = value;
                OnPropertyChanged(nameof(Id));
            }
            get => id;
        }

        /// <summary>
        /// 关联规格编号
        /// </summary>
        public long SpecId
        {
            set
            {
                if (specId == value)
                {
                    return;
                }
                specId = value;
                OnPropertyChanged(nameof(SpecId));
            }
            get => specId;
        }

        /// <summary>
        /// 规格
        /// </summary>
        public string SpecName
        {
            set
            {
                // Ordinal comparison is case- and culture-sensitive, so "Kg" and "kg" count as
                // different and raise a notification. Two nulls count as equal.
                if (string.Equals(specName, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                specName = value;
                OnPropertyChanged(nameof(SpecName));
            }
            get => specName;
        }

        public string BarCode
        {
            set
            {
                if (string.Equals(barCode, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                barCode = value;
                OnPropertyChanged(nameof(BarCode));
            }
            get => barCode;
        }

        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName
        {
            set
            {
                // Compares against the ProductName backing field, so a repeated name is ignored.
                if (string.Equals(productAabbreviate, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                productAabbreviate = value;
                OnPropertyChanged(nameof(ProductName));
            }
            get => productAabbreviate;
        }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal Amount
        {
            set
            {
                // decimal.Equals compares numeric value and ignores scale, so changing 1.0 to 1.00
                // raises nothing.
                if (decimal.Equals(amount, value))
                {
                    return;
                }
                amount = value;
                OnPropertyChanged(nameof(Amount));
            }
            get => amount;
        }

        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal RefundAmount
        {
            set
            {
                if (decimal.Equals(refundAmount, value))
                {
                    return;
                }
                refundAmount = value;
                OnPropertyChanged(nameof(RefundAmount));
            }
            get => refundAmount;
        }

        /// <summary>
        /// 单价
        /// </summary>
        public decimal Price
        {
            set
            {
                if (decimal.Equals(price, value))
                {
                    return;
                }
                price = value;
                OnPropertyChanged(nameof(Price));
            }
            get => price;
        }

        /// <summary>
        /// 销售价
        /// </summary>
        public decimal SalePrice
        {
            set
            {
                if (decimal.Equals(salePrice, value))
                {
                    return;
                }
                salePrice = value;
                OnPropertyChanged(nameof(SalePrice));
            }
            get => salePrice;
        }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal Quantity
        {
            set
            {
                if (decimal.Equals(quantity, value))
                {
                    return;
                }
                quantity = value;
                OnPropertyChanged(nameof(Quantity));
            }
            get => quantity;
        }

        /// <summary>
        /// 优惠后金额
        /// </summary>
        public decimal DiscountPrice
        {
            set
            {
                if (decimal.Equals(discountPrice, value))
                {
                    return;
                }
                discountPrice = value;
                OnPropertyChanged(nameof(DiscountPrice));
            }
            get => discountPrice;
        }

        /// <summary>
        /// 信用金额
        /// </summary>
        public decimal PainAmount
        {
            set
            {
                if (decimal.Equals(painAmount, value))
                {
                    return;
                }
                painAmount = value;
                OnPropertyChanged(nameof(PainAmount));
            }
            get => painAmount;
        }

        /// <summary>
        /// 已收金额
        /// </summary>
        public decimal Receivedamount
        {
            set
            {
                if (decimal.Equals(receivedamount, value))
                {
                    return;
                }
                receivedamount = value;
                OnPropertyChanged(nameof(Receivedamount));
            }
            get => receivedamount;
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            // The notification and the shared action run only when the checked state actually
            // flips, on both check and uncheck.
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                OnPropertyChanged(nameof(IsChecked));

                // Invoked after the notification, so a handler that totals the rows already sees
                // this row's new IsChecked value.
                RefundQuantityChangedAction?.Invoke();
            }
            get => isChecked;
        }

        /// <summary>
        ///  称重方式（0无称重，1称重，2面值型）
        /// </summary>
        public int WeightWay
        {
            set
            {
                if (weightWay == value)
                {
                    return;
                }
                weightWay = value;
                OnPropertyChanged(nameof(WeightWay));
            }
            get => weightWay;
        }

        /// <summary>
        /// 获得积分
        /// </summary>
        public decimal AddPoint
        {
            set
            {
                if (decimal.Equals(addPoint, value))
                {
                    return;
                }
                addPoint = value;
                OnPropertyChanged(nameof(AddPoint));
            }
            get => addPoint;
        }

        /// <summary>
        /// 退回积分
        /// </summary>
        public decimal RefundPoint
        {
            set
            {
                if (decimal.Equals(refundPoint, value))
                {
                    return;
                }
                refundPoint = value;
                OnPropertyChanged(nameof(RefundPoint));
            }
            get => refundPoint;
        }

        /// <summary>
        /// 已退商品数量
        /// </summary>
        public decimal RefundedQuantity
        {
            set
            {
                if (decimal.Equals(refundedQuantity, value))
                {
                    return;
                }
                refundedQuantity = value;
                OnPropertyChanged(nameof(RefundedQuantity));
            }
            get => refundedQuantity;
        }

        /// <summary>
        /// 已退金额
        /// </summary>
        public decimal RefunedAmount
        {
            set
            {
                if (decimal.Equals(refunedAmount, value))
                {
                    return;
                }
                refunedAmount = value;
                OnPropertyChanged(nameof(RefunedAmount));
            }
            get => refunedAmount;
        }

        /// <summary>
        /// 可退商品数量
        /// </summary>
        public decimal RefundQuantity
        {
            set
            {
                if (decimal.Equals(refundQuantity, value))
                {
                    return;
                }
                refundQuantity = value;
                OnPropertyChanged(nameof(RefundQuantity));
                // Uses the field already updated above. If this refund plus what was refunded
                // before covers the whole sold quantity, the row refunds whatever money is left.
                // Example: Quantity 5, RefundedQuantity 2, new value 3 gives 3 + 2 = 5, so
                // RefundAmount is Receivedamount minus RefunedAmount.
                if (this.refundQuantity + this.RefundedQuantity == this.Quantity)
                {
                    // Worked case: Receivedamount 47.50 and RefunedAmount 19.00 give RefundAmount
                    // 28.50, whatever Price is. This path uses received money, not unit price.
                    RefundAmount = this.Receivedamount - this.RefunedAmount;
                }
                else
                {
                    // Partial refund: quantity times Price with no rounding. Example: 0.355 ×
                    // 12.80 = 4.544. Setting 0 yields 0 unless 0 plus RefundedQuantity equals
                    // Quantity.
                    this.RefundAmount = value * Price;
                }

                // Runs after RefundAmount is recalculated, so a handler reading RefundAmount gets
                // the new figure.
                RefundQuantityChangedAction?.Invoke();
            }
            get => refundQuantity;
        }

        /// <summary>
        /// 单位
        /// </summary>
        public string UnitName
        {
            set
            {
                if (string.Equals(unitName, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                unitName = value;
                OnPropertyChanged(nameof(UnitName));
            }
            get => unitName;
        }

        /// <summary>
        /// 显示数量单位
        /// </summary>
        public string ShowWeightUnitName
        {
            set
            {
                if (string.Equals(showWeightUnitName, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                showWeightUnitName = value;
                // Only stores and notifies; it does not affect any amount.
                OnPropertyChanged(nameof(ShowWeightUnitName));
            }
            get => showWeightUnitName;
        }

        /// <summary>
        /// 显示产品名称
        /// </summary>
        public string showName
        {
            set
            {
                if (string.Equals(showProductName, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                showProductName = value;
                // The notification carries the lower-case name "showName", so bindings must use
                // exactly that name.
                OnPropertyChanged(nameof(showName));
            }
            get => showProductName;
        }

        /// <summary>
        /// 展示数量
        /// </summary>
        public decimal ShowQuantity
        {
            set
            {
                if (decimal.Equals(showQuantity, value))
                {
                    return;
                }
                showQuantity = value;
                OnPropertyChanged(nameof(ShowQuantity));
                // For WeightWay 1 the displayed quantity stays display-only, and RefundQuantity
                // must be set directly. For any other value, such as 0 or 2, setting ShowQuantity
                // to 2 also sets RefundQuantity to 2, which recalculates RefundAmount and fires
                // the shared action.
                if (this.WeightWay != 1)
                {
                    // Not reached when ShowQuantity is unchanged, because of the early return
                    // above. Re-entering the same displayed quantity does not recompute
                    // RefundAmount.
                    this.RefundQuantity = value;
                }
            }
            get => showQuantity;
        }
    }
}
