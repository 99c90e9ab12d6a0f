/*
 * Bindable view model for one group-buy voucher line in an order: the voucher's name, image,
 * amounts, count and verification code, plus the product lines it covers. Each setter returns
 * early on an equal value and otherwise hands off to Prism's SetProperty, which stores the value
 * and raises PropertyChanged for that property. No property is derived from another, so callers
 * keep the amounts and ProductDetails consistent themselves.
 */
using System.Collections.Generic;
using Prism.Mvvm;

namespace Order.Main.Models.StoreOrder
{
    /// <summary>
    /// 团购券订单商品明细
    /// </summary>
    public class GroupBuyOrderProductDetail : BindableBase
    {
        /// <summary>
        /// 团购券名称
        /// </summary>
        private string voucherName;

        /// <summary>
        /// 团购券图片
        /// </summary>
        private string voucherImg;

        /// <summary>
        /// 团购券分摊金额
        /// </summary>
        private decimal voucherAmt;

        /// <summary>
        /// 团购券商品实付金额
        /// </summary>
        private decimal voucherProductAmt;

        /// <summary>
        /// 团购券购买数量
        /// </summary>
        private int voucherCount;

        /// <summary>
        /// 团购券核销码
        /// </summary>
        private string verifyNo;

        /// <summary>
        /// 团购券订单包含的商品集合
        /// </summary>
        private List<OrderProductDetail> productDetails = new List<OrderProductDetail>();

        /// <summary>
        /// 团购券名称
        /// </summary>
        public string VoucherName
        {
            get => voucherName;
            set
            {
                if (voucherName == value) return;
                SetProperty(ref voucherName, value);
            }
        }

        /// <summary>
        /// 团购券图片
        /// </summary>
        public string VoucherImg
        {
            get => voucherImg;
            set
            {
                if (voucherImg == value) return;
                SetProperty(ref voucherImg, value);
            }
        }

        /// <summary>
        /// 团购券分摊金额（订单优惠后）
        /// </summary>
        public decimal VoucherAmt
        {
            get => voucherAmt;
            set
            {
                // Decimal equality ignores scale: if 5.0 is stored, setting 5.00 returns here, so
                // the stored value keeps its old scale and no change is raised.
                if (voucherAmt == value) return;
                SetProperty(ref voucherAmt, value);
            }
        }

        /// <summary>
        /// 团购券商品实付金额
        /// </summary>
        public decimal VoucherProductAmt
        {
            get => voucherProductAmt;
            set
            {
                if (voucherProductAmt == value) return;
                SetProperty(ref voucherProductAmt, value);
            }
        }

        /// <summary>
        /// 团购券购买数量
        /// </summary>
        public int VoucherCount
        {
            get => voucherCount;
            set
            {
                if (voucherCount == value) return;
                SetProperty(ref voucherCount, value);
            }
        }

        /// <summary>
        /// 团购券核销码
        /// </summary>
        public string VerifyNo
        {
            get => verifyNo;
            set
            {
                if (verifyNo == value) return;
                SetProperty(ref verifyNo, value);
            }
        }

        /// <summary>
        /// 团购券订单包含的商品集合
        /// </summary>
        public List<OrderProductDetail> ProductDetails
        {
            // Starts as an empty list, so it stays non-null until a caller assigns null.
            get => productDetails;
            set
            {
                // Equals on List<T> compares references, so only assigning a different list
                // notifies; adding or removing items in the current list raises nothing.
                if (Equals(productDetails, value)) return;
                SetProperty(ref productDetails, value);
            }
        }
    }
}
