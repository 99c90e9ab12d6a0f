/*
 * Builds the rows of two member receipts, a balance top-up slip and a manual balance entry slip,
 * from the payment record passed in. Each builder clears the inherited result list, then appends a
 * centered title, a blank line, the trade details and the member details, and returns that same
 * list. Rows from an earlier call are therefore lost once another call runs on the same instance.
 * Member name, phone and card number pass through MobileReplace, which hides part of the text
 * behind four asterisks.
 */
using Cashier.Common.Global;
using Printer.Core.Models;
using Printer.Template.Receipt.Template;
using Printer.Template.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Printer.Main.PrintTemplateBusiness
{
    /// <summary>
    /// Uses result, ticket and ToFontStyle inherited from AssemenlyBase.
    /// </summary>
    public class MemberPrintAssembly : AssemenlyBase
    {
        public List<RowTemplate> GetTemplate(RechargePay pay,bool isRecover=false)
        {
            result.Clear();
            // A reprint gets a title with an added reprint marker; the rows below are the same
            // either way.
            if (isRecover)
            {
                result.Add(ticket.BuildSingleCenter("会员充值单据 (补打)", ToFontStyle(2)));
            }
            else
            {
                result.Add(ticket.BuildSingleCenter("会员充值单据", ToFontStyle(2)));
            }
            result.Add(ticket.BuildEmpty1LineTemplate());

            result.Add(ticket.BuildSingleLeft("流水号：" + pay.TradeNo, FontStyle.NomalFont));
            // The cashier name is read from the current Global.UserInfo at print time, not from
            // the payment record.
            result.Add(ticket.BuildSingleLeft("收银员：" + Global.UserInfo.accountName, FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("交易时间：" + pay.TradeTime, FontStyle.NomalFont));
            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
            result.Add(ticket.BuildSingleLeft("会员姓名：" + MobileReplace(pay.NickName), FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("会员手机号：" + MobileReplace(pay.Phone), FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("会员卡号：" + MobileReplace(pay.MemberCardNo), FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("支付方式：" + pay.PmSignName, FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("原总余额：" + pay.OldBalance.ToString(), FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("充值余额：" + pay.TotalFee.ToString(), FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("实付金额：" + pay.ActualAmt.ToString(), FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("赠送余额：" + pay.GiveAmt.ToString(), FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("当前总余额：" + pay.Balance.ToString(), FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("赠送积分：" + pay.GiveScore.ToString(), FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("当前总积分：" + pay.RemainScore.ToString(), FontStyle.NomalFont));
            // The print time is the local clock when the rows are built, separate from the trade
            // time printed above.
            result.Add(ticket.BuildSingleLeft("打印时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), FontStyle.NomalFont));

            return result;
        }
        public string MobileReplace(string mobile)
        {
            // Null or empty input prints as an empty string, and text that already contains four
            // asterisks is returned unchanged, so masking it twice has no effect.
            if (string.IsNullOrEmpty(mobile))
            {
                return "";
            }
            if (mobile.Contains("****"))
            {
                return mobile;
            }
            var mobileLength = mobile.Length;
            if (mobileLength > 4)
            {
                var strLength = mobileLength - "****".Length;
                int keepLeft;
                int keepRight;

                // An 11-character value keeps its first 3 and last 4 characters: 12345678901 gives
                // 123****8901.
                if (mobileLength == 11)
                {
                    keepLeft = 3;
                    keepRight = 4;
                }
                else
                {
                    // Other lengths keep about half of the remaining characters on the left, at
                    // most 3, and the rest on the right, at most 4. For example, ABCDEFGH leaves
                    // 4, keeps 2 and 2 and gives AB****GH, while ABCDE gives A****. A 16-character
                    // input keeps 3 and 4, so the output is shorter than the input.
                    keepLeft = Math.Min((int)Math.Ceiling(strLength / 2.0), 3);
                    keepRight = Math.Min((int)strLength - keepLeft, 4);
                }

                var maskedMobile = new StringBuilder();
                if (keepLeft > 0)
                {
                    maskedMobile.Insert(0, mobile.Substring(0, keepLeft));
                }
                maskedMobile.Append("****");
                if (keepRight > 0)
                {
                    maskedMobile.Append(mobile.Substring(mobileLength - keepRight));
                }
                return maskedMobile.ToString();
            }
            else
            {
                var mobileChar = mobile;
                // Inputs of four characters or fewer print as the first character plus two
                // asterisks; for example AB gives A**.
                return mobileChar[0] + "**";
            }
        }


        /// <summary>
        /// 会员补录单据打印组装
        /// </summary>
        /// <param name="pay"></param>
        /// <returns></returns>
        public List<RowTemplate> GetBalanceManualTemplate(RechargeRecordModel pay)
        {

            result.Clear();
            result.Add(ticket.BuildSingleCenter("会员补录单据", ToFontStyle(2)));
            result.Add(ticket.BuildEmpty1LineTemplate());

            result.Add(ticket.BuildSingleLeft("流水号：" + pay.FlowId, FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("收银员：" + Global.UserInfo.accountName, FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("交易时间：" + pay.TransTime, FontStyle.NomalFont));

            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));

            result.Add(ticket.BuildSingleLeft("会员姓名：" + MobileReplace(pay.NickName), FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("会员手机号：" + MobileReplace(pay.Phone), FontStyle.NomalFont));
            // A non-empty physical card number takes precedence over the member card number.
            var cardNo = string.IsNullOrEmpty(pay.PhysicalCardNo) ? pay.MemberCardNo : pay.PhysicalCardNo;
            result.Add(ticket.BuildSingleLeft("会员卡号：" + MobileReplace(cardNo), FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("会员补录金额：" + pay.OrderAmt, FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("补录实充金额：" + pay.ActualAmt, FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft("补录赠送金额：" + pay.GiveBalance, FontStyle.NomalFont));

            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));

            result.Add(ticket.BuildSingleLeft("打印时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), FontStyle.NomalFont));

            return result;
        }

    }
}
