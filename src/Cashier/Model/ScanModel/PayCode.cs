/*
 * Sorts a scanned string into a payment-code result. Product barcodes and URLs are rejected with a
 * message, then the code must be all digits and at least 16 long, and the type comes from its
 * length and first two digits. IsOk false with no ErrorMsg means no pattern matched.
 */
using System.Text.RegularExpressions;
using Cashier.Common.Enums.PayEnums;
using Cashier.Common.Util;
using Printer.Main.Utils;

namespace Cashier.Model.ScanModel
{
    public class PayCodeModel
    {
        public bool IsOk { get; set; }
        public PaymentType PayType { get; set; }
        public string PayCode { get; set; }
        public string ErrorMsg { get; set; }
    }


    public class PayCodeValidator
    {
        /// <summary>
        /// Starts from a failed result holding the input, so every early return reports IsOk false
        /// unless a branch below matches.
        /// </summary>
        public PayCodeModel ValidatePayCode(string payCode)
        {
            var res = new PayCodeModel();
            res.IsOk = false;
            res.PayCode = payCode;
            res.PayType = PaymentType.Default;
            try
            {
                // These checks run before the null test, so they get null input as it is; any
                // exception they throw is caught below.
                if (BarcodeUtil.IsEAN13(payCode))
                {
                    res.ErrorMsg = "系统检测到您可能误扫了商品条形码，请扫顾客付款码";
                    return res;
                }

                if (StringUtils.IsUrlLeading(payCode))
                {
                    res.ErrorMsg = "系统检测到您可能误扫了商品条形码，请扫顾客付款码";
                    return res;
                }

                if (StringUtils.IsWechatUrl(payCode))
                {
                    res.ErrorMsg = "系统检测到您可能误扫了顾客的收款码，请扫顾客付款码";
                    return res;
                }

                if (string.IsNullOrEmpty(payCode)) return res;

                // Codes shorter than 16 cannot match any branch below, since the smallest accepted
                // length is 16.
                if (payCode.Length < 16) return res;
                //必须全数字，否则返回
                var match = new Regex("^[0-9]+$").Match(payCode);
                if (!match.Success) return res;

                var prefix = payCode.Substring(0, 2);
                // Example: an 18-digit code starting with 13 is WeChat. One starting with 28 fails
                // this test and reaches the Alipay range next.
                if (payCode.Length == 18)
                {
                    if (prefix == "10" || prefix == "11" || prefix == "12" || prefix == "13" || prefix == "14" ||
                        prefix == "15" || prefix == "16")
                    {
                        res.IsOk = true;
                        res.PayType = PaymentType.WeChat;
                        return res;
                    }
                }

                if (payCode.Length >= 16 && payCode.Length <= 24)
                {
                    if (prefix == "25" || prefix == "26" || prefix == "27" || prefix == "28" || prefix == "29" ||
                        prefix == "30")
                    {
                        res.IsOk = true;
                        res.PayType = PaymentType.Alipay;
                        return res;
                    }
                }
            
                if (payCode.Length == 18)
                {
                    if (prefix == "51")
                    {
                        res.IsOk = true;
                        res.PayType = PaymentType.jdPay;
                        return res;
                    }

                    // These prefixes give IsOk true but leave PayType at Default, so callers get
                    // success with no type.
                    if (prefix == "91" || prefix == "81" || prefix == "50" || prefix == "60")
                    {
                        res.IsOk = true;
                        //无法确定类型
                        return res;
                    }
                }

               

                // A 19-digit code starting with 62 passes the length range above but not its
                // prefix test, and ends here as YunPay.
                if (payCode.Length == 19 && prefix == "62")
                {
                    res.IsOk = true;
                    res.PayType = PaymentType.YunPay;
                    return res;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception gives a failed result whose ErrorMsg is the exception message.
                res.IsOk = false;
                res.ErrorMsg = ex.Message;
            }
            return res;
        }
    }
}
