/*
 * Builds and posts gateway order operations for this terminal: cancel, close, query, refund and
 * refund query. Each method fills a string dictionary with pay_ver "201", pay_type "000", its own
 * service_id, and the merchant and terminal from PosInfo. It names the order either by
 * out_trade_no or by pay_trace with pay_time, appends key_sign last and POSTs the JSON to a path
 * joined onto url. The raw response string is returned unparsed as an unawaited task, so callers
 * interpret the result and see any send exception when they await.
 */
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Infrastructure;
using Cashier.Interfaces.Pay;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Cashier.Service.Pay.PayProcess
{
    public class Payament : IPayament
    {
        /// <summary>
        /// 撤销支付
        /// </summary>
        /// <param name="url"></param>
        /// <param name="out_trade_no">交易号，当out_trade_no不为空时，此参数可不传，为空时此参数不能为空</param>
        /// <param name="pay_trace">商户终端网站终端流水，当out_trade_no不为空时，此参数可不传，为空时此参数不能为空</param>
        /// <param name="pay_time">终端时间，格式yyyyMMddHHmmss，当out_trade_no不为空时，此参数可不传，为空时此参数不能为空</param>
        /// <param name="terminal_trace"></param>
        /// <param name="terminal_time"></param>
        /// <returns></returns>
        public Task<string> Cancel(string url, string out_trade_no, string terminal_trace, string terminal_time, string pay_trace = "", string pay_time = "")
        {
            // terminal_trace and terminal_time come from the caller here, unlike Close, QueryAsync
            // and RefundQuery, which generate a fresh Guid trace and the current time.
            var data = new Dictionary<string, string>()
            {
                { "pay_ver", "201" },
                { "pay_type", "000" },
                { "service_id", "040" },
                { "merchant_no", PosInfo.MerchantNo },
                {"terminal_id",  PosInfo.TerminalNo},
                { "terminal_trace", terminal_trace },
                { "terminal_time", terminal_time },
            };

            // A non-blank out_trade_no takes precedence, and pay_trace and pay_time are dropped. A
            // null, empty or whitespace-only one falls back to them, and they are sent even at
            // their empty defaults: out_trade_no " " with no other arguments sends pay_trace ""
            // and pay_time "".
            if (!string.IsNullOrWhiteSpace(out_trade_no))
            {
                data.Add("out_trade_no", out_trade_no);
            }
            else
            {
                data.Add("pay_trace", pay_trace);
                data.Add("pay_time", pay_time);
            }

            // Signing comes after the order identifier is added so KeySign receives it along with
            // the fixed fields.
            data.Add("key_sign",KeySignUtil.KeySign(data, PosInfo.Token));

            var when = UrlHelper.CreateUrl(url, "/pay/open/cancel");

            // The SendAsync task is returned directly, so this method itself throws only while
            // building the request.
            return MiveDorHttpClient.SendAsync(HttpMethod.Post, when, data.ToJson());
        }

        public Task<string> Close(string url, string pay_trace, string pay_time)
        {
            // Close has no out_trade_no form: the order is always named by pay_trace and pay_time,
            // sent exactly as given.
            var data = new Dictionary<string, string>()
            {
                { "pay_ver", "201" },
                { "pay_type", "000" },
                { "service_id", "041" },
                { "merchant_no", PosInfo.MerchantNo },
                { "terminal_id", PosInfo.TerminalNo },
                { "terminal_trace", Guid.NewGuid().ToString("N") },
                { "terminal_time", DateTime.Now.FormatyyyyMMddHHmmss() }
            };

            data.Add("pay_trace", pay_trace);
            data.Add("pay_time", pay_time);

            data.Add("key_sign", KeySignUtil.KeySign(data, PosInfo.Token));

            var closeUrl = UrlHelper.CreateUrl(url, "/pay/open/close");

            return MiveDorHttpClient.SendAsync(HttpMethod.Post, closeUrl, data.ToJson());
        }

        /// <summary>
        /// 订单查询
        /// </summary>
        /// <param name="url">网关地址</param>
        /// <param name="out_trade_no">可空。交易号，当pay_tade和pay_time不为空时，此参数可不传，为空时此参数不能为空</param>
        /// <param name="pay_trace">商户终端网站终端流水，当pay_trace和out_trade_no不为空时，此参数可不传，为空时此参数不能为空</param>
        /// <param name="pay_time">终端时间，格式yyyyMMddHHmmss，当pay_time和out_trade_no不为空时，此参数可不传，为空时此参数不能为空</param>
        /// <returns></returns>
        public Task<string> QueryAsync(string url, string out_trade_no, string pay_trace = "", string pay_time = "")
        {
            // Rejects only the case where all three are blank. With out_trade_no blank, one of
            // pay_trace or pay_time is enough to pass, and the other is sent as given: pay_trace
            // "abc" with pay_time "" sends pay_time "".
            if (string.IsNullOrWhiteSpace(out_trade_no) && string.IsNullOrWhiteSpace(pay_trace) && string.IsNullOrWhiteSpace(pay_time))
            {
                throw new Exception("查询参数错误");
            }

            var data = new Dictionary<string, string>()
            {
                { "pay_ver", "201" },
                { "pay_type", "000" },
                { "service_id", "020" },
                { "merchant_no", PosInfo.MerchantNo },
                {"terminal_id",  PosInfo.TerminalNo },
                { "terminal_trace", Guid.NewGuid().ToString("N") },
                { "terminal_time", DateTime.Now.FormatyyyyMMddHHmmss() }
            };

            // When out_trade_no is non-blank it alone identifies the order, and any pay_trace or
            // pay_time passed alongside is ignored.
            if (!string.IsNullOrWhiteSpace(out_trade_no))
            {
                data.Add("out_trade_no", out_trade_no);
            }
            else
            {
                data.Add("pay_trace", pay_trace);
                data.Add("pay_time", pay_time);
            }

            data.Add("key_sign", KeySignUtil.KeySign(data, PosInfo.Token));

            var when = UrlHelper.CreateUrl(url, "pay/open/query");


            return MiveDorHttpClient.SendAsync(HttpMethod.Post, when, data.ToJson());
        }

        public Task<string> Refund(string url, string out_trade_no, string total_fee, string terminal_trace, string terminal_time, string pay_trace = "", string pay_time = "")
        {
            // total_fee is sent under refund_fee. operator_id comes from an explicit cast of
            // Global.UserInfo, so it must hold a LoginConfirmResultData: another type throws
            // InvalidCastException and null throws NullReferenceException before any request is
            // built.
            var data = new Dictionary<string, string>()
            {
                { "pay_ver", "201" },
                { "pay_type", "000" },
                { "service_id", "030" },
                { "merchant_no", PosInfo.MerchantNo },
                {"terminal_id",  PosInfo.TerminalNo},
                { "terminal_trace", terminal_trace },
                { "terminal_time", terminal_time },
                { "refund_fee", total_fee},
                {"operator_id",  ((LoginConfirmResultData)Global.UserInfo).userId}
            };

            // Same precedence as Cancel: a non-blank out_trade_no replaces pay_trace and pay_time.
            if (!string.IsNullOrWhiteSpace(out_trade_no))
            {
                data.Add("out_trade_no", out_trade_no);
            }
            else
            {
                data.Add("pay_trace", pay_trace);
                data.Add("pay_time", pay_time);
            }

            data.Add("key_sign", KeySignUtil.KeySign(data, PosInfo.Token));

            var when = UrlHelper.CreateUrl(url, "pay/open/refund");

            return MiveDorHttpClient.SendAsync(HttpMethod.Post, when, data.ToJson());
        }

        /// <summary>
        /// 退款查询
        /// </summary>
        /// <param name="out_trade_no"></param>
        /// <param name="pay_trace"></param>
        /// <param name="pay_time"></param>
        /// <returns></returns>
        public Task<string> RefundQuery(string url, string out_trade_no, string pay_trace = "", string pay_time = "")
        {
            var data = new Dictionary<string, string>()
            {
                { "pay_ver", "201" },
                { "pay_type", "000" },
                { "service_id", "031" },
                { "merchant_no", PosInfo.MerchantNo },
                {"terminal_id",  PosInfo.TerminalNo},
                { "terminal_trace", Guid.NewGuid().ToString("N") },
                { "terminal_time", DateTime.Now.FormatyyyyMMddHHmmss() }
            };

            // No blank check is made here, unlike QueryAsync. The test is written the other way
            // round from the other methods but keeps the same precedence, with out_trade_no
            // winning when non-blank.
            if (string.IsNullOrWhiteSpace(out_trade_no))
            {
                data.Add("pay_trace", pay_trace);
                data.Add("pay_time", pay_time);
            }
            else
            { 
                data.Add("out_trade_no", out_trade_no);
            }

            data.Add("key_sign", KeySignUtil.KeySign(data, PosInfo.Token));

            var when = UrlHelper.CreateUrl(url, "/pay/open/queryrefund");

            return MiveDorHttpClient.SendAsync(HttpMethod.Post, when, data.ToJson());
        }
    }
}
