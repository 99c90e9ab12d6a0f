/*
 * Holds one set of cashier statistics as change-notifying properties. For each kind of money there
 * is a decimal amount and a separately set formatted string: cash takings, refunds, stored-value
 * card, stored-value card refunds, wallet, single-use card, coupon package, points exchange,
 * membership purchase, gift card and the current shift. The imprest value exists only as a string.
 * Every setter compares the new value with its backing field and returns on equality; otherwise it
 * stores the value and passes the property name to OnPropertyChanged, inherited from BaseModel.
 * Nothing links an amount to its formatted partner, so whoever sets one must set the other.
 */
#nullable enable
using Cashier.Infrastructure.Model;
namespace Cashier.Model
{
    /// <summary>
    /// A new instance has every amount at 0 and every string null, so assigning 0 or null to a
    /// fresh instance changes nothing and reports nothing.
    /// </summary>
    public class CashStaticsModel : BaseModel
    {
        /// <summary>
        /// 收银金额
        /// </summary>
        private decimal cashAmount;
        /// <summary>
        /// decimal.Equals compares numeric value, not scale. With the field at 1.0, assigning 1.00
        /// counts as equal, so the field keeps 1.0 and no name is reported. Anything that formats
        /// the stored value by its scale still sees one decimal place.
        /// </summary>
        public decimal CashAmount
        {
            get { return cashAmount; }
            set
            {
                if (decimal.Equals(cashAmount, value))
                {
                    return;
                }

                // Storing before calling OnPropertyChanged means the property already returns the
                // new value by the time its name is reported.
                cashAmount = value;
                OnPropertyChanged(nameof(CashAmount));
            }
        }

        /// <summary>
        /// 收银显示金额【格式化金额】
        /// </summary>
        private string? showCashAmount;
        /// <summary>
        /// The setter does no formatting, so this text can disagree with CashAmount whenever only
        /// one of the two is updated.
        /// </summary>
        public string? ShowCashAmount
        {
            get { return showCashAmount; }
            set
            {
                // Static string.Equals is ordinal and accepts null on either side. Null to null is
                // no change, but null to an empty string, or "a" to "A", is a change and is
                // reported.
                if (string.Equals(showCashAmount, value))
                {
                    return;
                }

                showCashAmount = value;
                OnPropertyChanged(nameof(ShowCashAmount));
            }
        }

        /// <summary>
        /// 退货金额
        /// </summary>
        private decimal refundCashAmount;
        /// <summary>
        /// The refund is stored exactly as given: no sign or rounding rule is applied, so whether
        /// it arrives positive or negative is set by the caller.
        /// </summary>
        public decimal RefundCashAmount
        {
            get { return refundCashAmount; }
            set
            {
                if (decimal.Equals(refundCashAmount, value))
                {
                    return;
                }

                refundCashAmount = value;
                OnPropertyChanged(nameof(RefundCashAmount));
            }
        }

        /// <summary>
        /// 退货金格式化额
        /// </summary>
        private string? showRefundCashAmount;
        public string? ShowRefundCashAmount
        {
            get { return showRefundCashAmount; }
            set
            {
                if (string.Equals(showRefundCashAmount, value))
                {
                    return;
                }

                showRefundCashAmount = value;
                OnPropertyChanged(nameof(ShowRefundCashAmount));
            }
        }

        /// <summary>
        /// 储值卡金额
        /// </summary>
        private decimal storeCardAmount;
        public decimal StoreCardAmount
        {
            get { return storeCardAmount; }
            set
            {
                if (decimal.Equals(storeCardAmount, value))
                {
                    return;
                }

                storeCardAmount = value;
                OnPropertyChanged(nameof(StoreCardAmount));
            }
        }

        /// <summary>
        /// 储值卡格式化金额
        /// </summary>
        private string? showStoreCardAmount;
        public string? ShowStoreCardAmount
        {
            get { return showStoreCardAmount; }
            set
            {
                if (string.Equals(showStoreCardAmount, value))
                {
                    return;
                }

                showStoreCardAmount = value;
                OnPropertyChanged(nameof(ShowStoreCardAmount));
            }
        }

        /// <summary>
        /// 储值卡退款金额
        /// </summary>
        private decimal refundStoreCardAmount;
        /// <summary>
        /// Card refunds have their own pair of fields and are never folded into RefundCashAmount by
        /// this class.
        /// </summary>
        public decimal RefundStoreCardAmount
        {
            get { return refundStoreCardAmount; }
            set
            {
                if (decimal.Equals(refundStoreCardAmount, value))
                {
                    return;
                }

                refundStoreCardAmount = value;
                OnPropertyChanged(nameof(RefundStoreCardAmount));
            }
        }

        /// <summary>
        /// 储值卡格式化退款金额
        /// </summary>
        private string? showRefundStoreCardAmount;
        public string? ShowRefundStoreCardAmount
        {
            get { return showRefundStoreCardAmount; }
            set
            {
                if (string.Equals(showRefundStoreCardAmount, value))
                {
                    return;
                }

                showRefundStoreCardAmount = value;
                OnPropertyChanged(nameof(ShowRefundStoreCardAmount));
            }
        }

        /// <summary>
        /// 备用金
        /// </summary>
        private string? amountOfImprest;
        /// <summary>
        /// Unlike the other figures, the imprest value has no decimal counterpart. Arithmetic on it
        /// needs the caller to parse it, and an unparsable or null string is stored without
        /// complaint.
        /// </summary>
        public string? AmountOfImprest
        {
            get { return amountOfImprest; }
            set
            {
                if (string.Equals(amountOfImprest, value))
                {
                    return;
                }

                amountOfImprest = value;
                OnPropertyChanged(nameof(AmountOfImprest));
            }
        }

        /// <summary>
        /// 当前班结金额
        /// </summary>
        private decimal shiftAmount;
        /// <summary>
        /// The class never sums the other amounts, so the shift figure stays whatever was last
        /// assigned to it.
        /// </summary>
        public decimal ShiftAmount
        {
            get { return shiftAmount; }
            set
            {
                if (decimal.Equals(shiftAmount, value))
                {
                    return;
                }

                shiftAmount = value;
                OnPropertyChanged(nameof(ShiftAmount));
            }
        }

        /// <summary>
        /// 当前班结格式化金额
        /// </summary>
        private string? showShiftAmount;
        public string? ShowShiftAmount
        {
            get { return showShiftAmount; }
            set
            {
                if (string.Equals(showShiftAmount, value))
                {
                    return;
                }

                showShiftAmount = value;
                OnPropertyChanged(nameof(ShowShiftAmount));
            }
        }

        /// <summary>
        /// 钱包金额
        /// </summary>
        private decimal walletAmount;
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
        /// 钱包格式化金额
        /// </summary>
        private string? showWalletAmount;
        public string? ShowWalletAmount
        {
            get { return showWalletAmount; }
            set
            {
                if (string.Equals(showWalletAmount, value))
                {
                    return;
                }

                showWalletAmount = value;
                OnPropertyChanged(nameof(ShowWalletAmount));
            }
        }

        /// <summary>
        /// 单次卡总金额
        /// </summary>
        private decimal buyOnceCardAmount;
        public decimal BuyOnceCardAmount
        {
            get { return buyOnceCardAmount; }
            set
            {
                if (decimal.Equals(buyOnceCardAmount, value))
                {
                    return;
                }

                buyOnceCardAmount = value;
                OnPropertyChanged(nameof(BuyOnceCardAmount));
            }
        }

        /// <summary>
        /// 单次卡格式化金额
        /// </summary>
        private string? showBuyOnceCardAmount;
        public string? ShowBuyOnceCardAmount
        {
            get { return showBuyOnceCardAmount; }
            set
            {
                if (string.Equals(showBuyOnceCardAmount , value))
                {
                    return;
                }

                showBuyOnceCardAmount = value;
                OnPropertyChanged(nameof(ShowBuyOnceCardAmount));
            }
        }

        /// <summary>
        /// 优惠券包总金额
        /// </summary>
        private decimal buyCouponPackageAmount;
        public decimal BuyCouponPackageAmount
        {
            get { return buyCouponPackageAmount; }
            set
            {
                if (decimal.Equals(buyCouponPackageAmount, value))
                {
                    return;
                }

                buyCouponPackageAmount = value;
                OnPropertyChanged(nameof(BuyCouponPackageAmount));
            }
        }

        /// <summary>
        /// 优惠券包格式化金额
        /// </summary>
        private string? showCouponPackageAmount;
        /// <summary>
        /// Pairs with BuyCouponPackageAmount although its name lacks the Buy prefix, so code that
        /// binds or copies by name must use ShowCouponPackageAmount.
        /// </summary>
        public string? ShowCouponPackageAmount
        {
            get { return showCouponPackageAmount; }
            set
            {
                if (string.Equals(showCouponPackageAmount, value))
                {
                    return;
                }

                showCouponPackageAmount = value;
                OnPropertyChanged(nameof(ShowCouponPackageAmount));
            }
        }

        /// <summary>
        /// 积分兑换总金额
        /// </summary>
        private decimal pointExchangeAmount;
        public decimal PointExchangeAmount
        {
            get { return pointExchangeAmount; }
            set
            {
                if (decimal.Equals(pointExchangeAmount, value))
                {
                    return;
                }

                pointExchangeAmount = value;
                OnPropertyChanged(nameof(PointExchangeAmount));
            }
        }

        /// <summary>
        /// 积分兑换格式化金额
        /// </summary>
        private string? showPointExchangeAmount;
        public string? ShowPointExchangeAmount
        {
            get { return showPointExchangeAmount; }
            set
            {
                if (string.Equals(showPointExchangeAmount, value))
                {
                    return;
                }

                showPointExchangeAmount = value;
                OnPropertyChanged(nameof(ShowPointExchangeAmount));
            }
        }

        /// <summary>
        /// 开通会员总金额
        /// </summary>
        private decimal buyPlusMemberAmount;
        public decimal BuyPlusMemberAmount
        {
            get { return buyPlusMemberAmount; }
            set
            {
                if (decimal.Equals(buyPlusMemberAmount, value))
                {
                    return;
                }

                buyPlusMemberAmount = value;
                OnPropertyChanged(nameof(BuyPlusMemberAmount));
            }
        }

        /// <summary>
        /// 开通会员格式化金额
        /// </summary>
        private string? showBuyPlusMemberAmount;
        public string? ShowBuyPlusMemberAmount
        {
            get { return showBuyPlusMemberAmount; }
            set
            {
                if (string.Equals(showBuyPlusMemberAmount, value))
                {
                    return;
                }

                showBuyPlusMemberAmount = value;
                OnPropertyChanged(nameof(ShowBuyPlusMemberAmount));
            }
        }

        /// <summary>
        /// 礼品卡总金额
        /// </summary>
        private decimal giftCardAmount;
        /// <summary>
        /// Adding another kind of money means repeating this same shape of field, equality check
        /// and OnPropertyChanged(nameof(...)). Using nameof keeps the reported name in step with
        /// any rename.
        /// </summary>
        public decimal GiftCardAmount
        {
            get { return giftCardAmount; }
            set
            {
                if (decimal.Equals(giftCardAmount, value))
                {
                    return;
                }

                giftCardAmount = value;
                OnPropertyChanged(nameof(GiftCardAmount));
            }
        }

        /// <summary>
        /// 礼品卡格式化金额
        /// </summary>
        private string? showGiftCardAmount;
        public string? ShowGiftCardAmount
        {
            get { return showGiftCardAmount; }
            set
            {
                if (string.Equals(showGiftCardAmount, value))
                {
                    return;
                }

                showGiftCardAmount = value;
                OnPropertyChanged(nameof(ShowGiftCardAmount));
            }
        }
    }
}
