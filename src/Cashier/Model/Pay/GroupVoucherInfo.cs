/*
 * Holds one group-buy voucher's number, channel, type, name, prices, image, verification number
 * and local trace as bindable properties. Every setter first compares the incoming value with its
 * backing field and returns when they match, so SetProperty from ModelBase is reached only on a
 * real change. Strings are compared ordinally and decimals by decimal.Equals. PayTypeModel keeps a
 * list of these in GroupVoucherList, and GroupBuyObject pairs one with coupon check data.
 */
using Cashier.Model.InpcBase;
using Infrastructure.Enums;
using System;

namespace Cashier.Model.Pay
{
    /// <summary>
    /// Derives from ModelBase, which provides the SetProperty used by each setter below.
    /// </summary>
    public class GroupVoucherInfo : ModelBase
    {
        /// <summary>
        /// 券编号
        /// </summary>
        private string voucherNo;
        public string VoucherNo
        {
            get => voucherNo;
            set
            {
                // Ordinal comparison treats case as significant, so changing "ab12" to "AB12"
                // counts as a change. Two nulls compare equal and return early.
                if (string.Equals(voucherNo, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref voucherNo, value, propertyName: nameof(VoucherNo));
            }
        }

        /// <summary>
        /// 团购渠道
        /// </summary>
        private GroupBuyChannelType voucherChannel;
        public GroupBuyChannelType VoucherChannel
        {
            get => voucherChannel;
            set
            {
                // Enum values compare by their underlying number, so reassigning the current
                // channel does nothing.
                if (voucherChannel == value)
                {
                    return;
                }
                SetProperty(ref voucherChannel, value, propertyName: nameof(VoucherChannel));
            }
        }

        /// <summary>
        /// 团购类型
        /// </summary>
        private int voucherType;
        public int VoucherType
        {
            get => voucherType;
            set
            {
                // VoucherType is a plain int with no range check here, so any value is stored,
                // including zero or a negative number.
                if (voucherType == value)
                {
                    return;
                }
                SetProperty(ref voucherType, value, propertyName: nameof(VoucherType));
            }
        }

        /// <summary>
        /// 团购名称
        /// </summary>
        private string voucherName;
        public string VoucherName
        {
            get => voucherName;
            set
            {
                if (string.Equals(voucherName, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref voucherName, value, propertyName: nameof(VoucherName));
            }
        }
        /// <summary>
        /// 门市原价
        /// </summary>
        private decimal voucherOrigPrce;
        public decimal VoucherOrigPrce
        {
            get => voucherOrigPrce;
            set
            {
                // decimal.Equals compares numeric value, not scale. With 12.5 stored, setting
                // 12.50 returns here and the field keeps 12.5, so text formatted from it keeps one
                // decimal place.
                if (decimal.Equals(voucherOrigPrce, value))
                {
                    return;
                }
                SetProperty(ref voucherOrigPrce, value, propertyName: nameof(VoucherOrigPrce));
            }
        }
        /// <summary>
        /// 团购售价
        /// </summary>
        private decimal voucherSalePrice;
        public decimal VoucherSalePrice
        {
            get => voucherSalePrice;
            set
            {
                // No check ties the sale price to the original price; either may be set first and
                // neither is derived from the other.
                if (decimal.Equals(voucherSalePrice, value))
                {
                    return;
                }
                SetProperty(ref voucherSalePrice, value, propertyName: nameof(VoucherSalePrice));
            }
        }

        /// <summary>
        /// 优惠金额
        /// </summary>
        private decimal voucherDiscAmt;
        public decimal VoucherDiscAmt
        {
            get => voucherDiscAmt;
            set
            {
                // VoucherDiscAmt is stored as given and is not computed from VoucherOrigPrce minus
                // VoucherSalePrice, so callers must keep the three consistent themselves.
                if (decimal.Equals(voucherDiscAmt, value))
                {
                    return;
                }
                SetProperty(ref voucherDiscAmt, value, propertyName: nameof(VoucherDiscAmt));
            }
        }
         
        /// <summary>
        /// 图片
        /// </summary>
        private string voucherTypeImg;
        public string VoucherTypeImg
        {
            get => voucherTypeImg;
            set
            {
                if (string.Equals(voucherTypeImg, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref voucherTypeImg, value, propertyName: nameof(VoucherTypeImg));
            }
        }

        /// <summary>
        /// 核销信息
        /// </summary>
        private string verifyNo;
        public string VerifyNo
        {
            get => verifyNo;
            set
            {
                // Setting null after a non-null value counts as a change and is passed to
                // SetProperty.
                if (string.Equals(verifyNo, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref verifyNo, value, propertyName: nameof(VerifyNo));
            }
        }

        /// <summary>
        /// 本地流水号
        /// </summary>
        private string terminalTrace;
        public string TerminalTrace
        {
            get => terminalTrace;
            set
            {
                // Same ordinal guard as above: a trace that differs only in letter case is stored
                // as a new value.
                if (string.Equals(terminalTrace, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref terminalTrace, value, propertyName: nameof(TerminalTrace));
            }
        }

        /// <summary>
        /// 商品总原价
        /// </summary>
        private decimal totalOriginalPrice;
        public decimal TotalOriginalPrice
        {
            get => totalOriginalPrice;
            set
            {
                // Same value check as the other amounts, so 100 and 100.00 count as equal.
                if (decimal.Equals(totalOriginalPrice, value))
                {
                    return;
                }
                SetProperty(ref totalOriginalPrice, value, propertyName: nameof(TotalOriginalPrice));
            }
        }

        /// <summary>
        /// 团购实收金额
        /// </summary>
        private decimal voucherProductSumAmt;
        /// <summary>
        /// Has its own backing value, voucherProductSumAmt, separate from TotalOriginalPrice.
        /// </summary>
        public decimal VoucherProductSumAmt
        {
            get => voucherProductSumAmt;
            set
            {
                // Same decimal guard; this amount is not summed from any other property here.
                if (decimal.Equals(voucherProductSumAmt, value))
                {
                    return;
                }
                SetProperty(ref voucherProductSumAmt, value, propertyName: nameof(VoucherProductSumAmt));
            }
        }
    }
}
