/*
 * Holds one entry of a payment split as a set of properties whose setters store the value unless
 * it equals the current one. Name is the only setter that changes its input: it stores the
 * localized text looked up for the key it is given. The enable flags and MaxAmount are only held
 * here, so whatever reorders entries or caps amounts has to read them and apply them itself.
 */
using PropertyChanged;
using Shared.Language.Helper;
using System;
using System.Text;

namespace Order.Main.Models.Entities
{
    /// <summary>
    /// One payment split entry. Each setter returns early on an unchanged value. Strings compare
    /// ordinally, so a change of case counts as a change.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class MoneyDragModel
    {
        /// <summary>
        /// Holds the localized text returned by LocalizationHelper, not the key that was assigned.
        /// </summary>
        private string name;
        private decimal amount;
        private string payType;
        private decimal maxAmount;
        private string pmSign;
        private int no;
        private string payFlowNo;
        private string groupVoucherImg;
        private int num;
        private string outTraceNoD;

        public string Name
        {
            get => name;
            set
            {
                // The stored localized text is compared with the incoming key, so the early return
                // only fires when a string equals its own translation. For a key K that localizes
                // to "Cash", the first assignment stores "Cash". Assigning K again compares "Cash"
                // with K, finds them unequal, and runs the lookup again.
                if (string.Equals(name, value, StringComparison.Ordinal))
                {
                    return;
                }

                //value为固定的中文key 通过LocalizationHelper.GetString转为本地化字符,所以判断相等要加在前面
                name = LocalizationHelper.GetString(value);
            }
        }


        /// <summary>
        /// A new instance starts at 0m, so assigning 0m or 0.00m leaves the field as it is.
        /// </summary>
        public decimal Amount
        {
            get => amount;
            set
            {
                // Decimal equality ignores scale, so changing 1.0m to 1.00m returns here.
                if (decimal.Equals(amount, value))
                {
                    return;
                }

                // Amount is not checked against MaxAmount here, so any limit has to be applied by
                // the caller.
                amount = value;
            }
        }

        public string PayType
        {
            get => payType;
            set
            {
                // string.Equals treats two nulls as equal, so assigning null to a new instance
                // returns here.
                if (string.Equals(payType, value, StringComparison.Ordinal))
                {
                    return;
                }

                payType = value;
            }
        }

        public decimal MaxAmount
        {
            get => maxAmount;
            set
            {
                // Decimal equality ignores scale here as it does in Amount.
                if (decimal.Equals(maxAmount, value))
                {
                    return;
                }

                maxAmount = value;
            }
        }

        public string PmSign
        {
            get => pmSign;
            set
            {
                if (string.Equals(pmSign, value, StringComparison.Ordinal))
                {
                    return;
                }

                pmSign = value;
            }
        }

        public int No
        {
            get => no;
            set
            {
                if (no == value)
                {
                    return;
                }

                no = value;
            }
        }

        public string PayFlowNo
        {
            get => payFlowNo;
            set
            {
                if (string.Equals(payFlowNo, value, StringComparison.Ordinal))
                {
                    return;
                }

                payFlowNo = value;
            }
        }

        /// <summary>
        /// The backing field is declared further down, but field initializers run before any
        /// constructor, so a new instance already reads true.
        /// </summary>
        public bool IsEnableUp
        {
            get { return isEnableUp; }
            set
            {
                if (isEnableUp == value)
                {
                    return;
                }
                isEnableUp = value;
            }
        }

        public bool IsEnableDown
        {
            get { return isEnableDown; }
            set
            {
                if (isEnableDown == value)
                {
                    return;
                }
                isEnableDown = value;
            }
        }

        public string GroupVoucherImg
        {
            get => groupVoucherImg;
            set
            {
                if (string.Equals(groupVoucherImg, value, StringComparison.Ordinal))
                {
                    return;
                }

                groupVoucherImg = value;
            }
        }

        /// <summary>
        /// Both flags start true until a caller sets them otherwise.
        /// </summary>
        private bool isEnableUp = true;
        private bool isEnableDown = true;

        public int Num
        {
            get => num;
            set
            {
                // Num and No are separate ints and neither setter reads or writes the other.
                if (num == value)
                {
                    return;
                }

                num = value;
            }
        }

        /// <summary>
        /// The lower-case name stays as written. Bindings refer to it exactly so.
        /// </summary>
        public string outTraceNo
        {
            // Backing field outTraceNoD starts as null until the property is set.
            get => outTraceNoD;
            set
            {
                if (string.Equals(outTraceNoD, value, StringComparison.Ordinal))
                {
                    return;
                }

                outTraceNoD = value;
            }
        }
    }
}
