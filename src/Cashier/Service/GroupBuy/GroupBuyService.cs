/*
 * Turns verified group-buy coupons into voucher records for payment. BulidVoucherInfo makes one
 * GroupVoucherInfo per coupon, taking type and product name from the query response and prices,
 * numbers and traces from each coupon. It calls GetGroupVoucherChannel to match the response's
 * channel against LocalCouponInfo.CouponCompanyInfos and get the channel type and image.
 * GetGroupBuyTotalAmount sums the original prices of a voucher list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cashier.ApplicationLayer.Models.Coupon.Response;
using Cashier.Common.Config;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Infrastructure.ExceptionHandling;
using Infrastructure.Enums;
using Cashier.Service.Models;
using Cashier.Model.Pay;
using Cashier.Service;
using Cashier.Common.Model;
using Newtonsoft.Json;
using Cashier.Common.Http;
using Cashier.Infrastructure.Http.Request;

namespace Cashier.Service.GroupBuy
{
    public class GroupBuyService
    {
        public VoucherChannelInfo GetGroupVoucherChannel(GroupBuyQueryCouponResp param)
        {
            // The channel is matched by comparing its int value. With no match the result is
            // channel None with a null image.
            var couponType = LocalCouponInfo.CouponCompanyInfos.FirstOrDefault(a => (int)a.ChannelType == param.ChannelType);
            if (couponType == null)
                return new VoucherChannelInfo()
                {
                    ChannelType = GroupBuyChannelType.None,
                    ImageAddress = null
                };

            return new VoucherChannelInfo()
            {
                ChannelType = couponType.ChannelType,
                ImageAddress = couponType.ImageAddress
            };
        }

        public decimal GetGroupBuyTotalAmount(IEnumerable<GroupVoucherInfo> groupVoucherInfos)
        {
            if (groupVoucherInfos == null)
                throw new ArgumentNullException(nameof(groupVoucherInfos));
            // An empty list gives 0; only a null list throws.
            return groupVoucherInfos.Sum(o => o.VoucherOrigPrce);
        }

        public VoucherBuildResult BulidVoucherInfo(List<CouponUseReBean> ResuleVoucher, GroupBuyQueryCouponResp CouponData)
        {
            VoucherBuildResult result = new VoucherBuildResult();
            result.TotalAmount = 0;
            // An empty coupon list returns TotalAmount 0 and adds no vouchers.
            foreach (var voucher in ResuleVoucher)
            {
                GroupVoucherInfo voucherInfo = new GroupVoucherInfo();
                voucherInfo.VoucherChannel = GroupBuyChannelType.None;
                voucherInfo.VoucherType = CouponData.CouponType;
                voucherInfo.VoucherNo = voucher.CouponNo;
                voucherInfo.VoucherName = CouponData.ProductName;
                voucherInfo.VoucherSalePrice = voucher.ActPrice;
                voucherInfo.VoucherOrigPrce = voucher.OrgPrice;
                // Example: OrgPrice 50 and ActPrice 39.9 give a discount of 10.1.
                voucherInfo.VoucherDiscAmt = voucher.OrgPrice - voucher.ActPrice;
                voucherInfo.VerifyNo = voucher.VerifyNo;
                voucherInfo.TerminalTrace = voucher.TerminalTrace;
                voucherInfo.VoucherTypeImg = string.Empty;

                // The lookup depends only on CouponData, so every voucher gets the same channel.
                // It overwrites the defaults set above.
                var channel = GetGroupVoucherChannel(CouponData);
                voucherInfo.VoucherChannel = channel.ChannelType;
                voucherInfo.VoucherTypeImg = channel.ImageAddress;

                // The total adds original prices, not actual ones. Two coupons at OrgPrice 50 and
                // ActPrice 39.9 give TotalAmount 100.
                result.TotalAmount += voucher.OrgPrice;
                result.Vouchers.Add(voucherInfo);
            }
            return result;
        }
    }
}
