/*
 * Classifies a scanned code string for the cashier. ResolveCodeType tries the mobile payment check
 * first, then the barcode scale rules, then the member code shape, and treats anything else as a
 * product code.
 */
using HardwareDevice.BarcodeScale;
using HardwareDevice.Model;
using Cashier.Service.PayService;
using Infrastructure.Enums;
using Shared.Util;
using System;


namespace Cashier.Service.Common
{
    public static class CodeHelper
    {
        /// <summary>
        /// 判断是什么类型的码
        /// </summary>
        /// <param name="code">--</param>
        /// <param name="scaleRules">--</param>
        /// <returns></returns>
        public static EnumAnalyzeCodeType ResolveCodeType(string code, BarcodeScaleRule scaleRules)
        {
            // Product is the fallback. It is returned for null or empty input and for any code
            // that none of the later checks claims.
            EnumAnalyzeCodeType codeType = EnumAnalyzeCodeType.Product;

            if (code.IsNullOrEmpty())
                return codeType;

            // The order of the checks sets precedence. A code that passes the payment check is
            // MobilyPay even if it would also match a scale rule or the member shape. Scale rules
            // are skipped when none are given.
            if (PayHelper.EvaluatePayCode(code))
                codeType = EnumAnalyzeCodeType.MobilyPay;
            else if (scaleRules != null && BarcodeScaleHelper.IsBarCodeScale(scaleRules, code))
                codeType = EnumAnalyzeCodeType.PackagedProduct;
            else if (IsMemberCode(code))
                codeType = EnumAnalyzeCodeType.MemberCode;

            return codeType;
        }
        /// <summary>
        /// 判断是否是会员码
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static bool IsMemberCode(string code)
        {
            var isMemberCode = false;
            // A member code is exactly 24 characters long and begins with "LC".
            if (code.Length == 24 && code.StartsWith("LC"))
            {
                isMemberCode = true;
            }

            return isMemberCode;
        }

       
       
    }
}
