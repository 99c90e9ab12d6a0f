/*
 * Works with price-label barcodes printed by a barcode scale. CalculateCheckDigit computes the EAN
 * check digit, and IsBarCodeScale tests whether a code fits a BarcodeScaleRule by its length, its
 * digits and its leading product sign. ParseScaleBarcode then cuts a fitting code into item code,
 * weight and price using the rule's field lengths. It assumes the layout already matches, and on
 * any cutting or parsing failure it logs and returns whatever it had filled. All members are
 * static and share only the logger.
 */
using HardwareDevice.Common.Enums;
using HardwareDevice.Model;
using NLog;
using System;
using System.Linq;

namespace HardwareDevice.BarcodeScale
{
    public class BarcodeScaleHelper
    {
        private static readonly Logger _logger = LogManager.GetLogger("hardware");
        /// <summary>
        /// Code lengths used to tell the two layouts apart; a rule whose type is 13-digit or
        /// 18-digit must match the corresponding value.
        /// </summary>
        public const int EAN13Length = 13;

        public const int EAN18Length = 18;

        /// <summary>
        /// 计算 EAN-13 / EAN-18 条码检验位（Check Digit）
        /// </summary>
        /// <param name="barcode">12位或17位数字字符串</param>
        /// <returns>检验位（0~9）</returns>
        public static int CalculateCheckDigit(string barcode)
        {
            if (string.IsNullOrWhiteSpace(barcode))
            {
                throw new ArgumentException("条码不能为空", nameof(barcode));
            }
            if (!barcode.All(char.IsDigit))
            {
                throw new ArgumentException("条码必须是数字", nameof(barcode));
            }

            int len = barcode.Length;
            if (len != 12 && len != 17)
            {
                throw new ArgumentException("条码长度必须为12或17", nameof(barcode));
            }
            int sum = 0;
            // EAN-13：从右往左（12位）—— 奇数位×3，偶数位×1
            // EAN-18：从右往左（17位）—— 第1位（最右）×3，之后交替×1、×3
            for (int i = barcode.Length - 1, weightIndex = 1; i >= 0; i--, weightIndex++)
            {
                int digit = barcode[i] - '0'; // 转int
                                            // 奇数位（第1、3、5...位）乘3，偶数位乘1
                sum += (weightIndex % 2 == 0) ? digit : digit * 3;
            }
            // 计算检验位：(10 - 求和结果%10) %10
            int mod = sum % 10;
            // The outer % 10 maps a remainder of 0 to a check digit of 0 rather than 10. For
            // example, a sum of 30 gives (10 − 0) % 10 = 0.
            return (10 - mod) % 10;
        }

        /// <summary>
        /// The code is read left to right as ProductSignLength sign digits, then ProductCodeLength
        /// item-code digits, then the weight and/or price fields. A weight field is parsed as a
        /// decimal and divided by 1000, so "01250" gives 1.25. A price field is kept as the plain
        /// integer of its digits with no scaling.
        /// </summary>
        public static BarCodeProductItem ParseScaleBarcode(BarcodeScaleRule rule, string barcode)
        {
            BarCodeProductItem result = new BarCodeProductItem();

            // A null barcode, a code too short for the rule's lengths or a non-numeric field makes
            // Substring or Parse throw. It is caught below, so the returned item keeps
            // OriginBarcode and any fields set before the failure.
            try
            {
                result.OriginBarcode = barcode;
                //商品编码总是不变的一个部分
                result.ItemCode = barcode.Substring(rule.ProductSignLength, rule.ProductCodeLength);
                //现在的价签仅分为单价和总价，所以以下的解析逻辑只针对EAN-13和EAN-18
                if (!Enum.IsDefined(typeof(PriceType), rule.PriceType))
                {
                    // A rule.PriceType value that is not a defined PriceType member falls back to
                    // TotalPrice.
                    result.PriceType = PriceType.TotalPrice;
                }
                else
                {
                    result.PriceType = (PriceType)rule.PriceType;
                }
                // Only an 18-character code takes the two-field path; every other length, 13
                // included, goes to the single-field branch below.
                if (barcode.Length == BarcodeScaleHelper.EAN18Length)
                {
                    if (rule.BarCodeTypeNew == BarCodeType.EAN18_WEIGHT_PRICE)
                    {
                        // EAN18_WEIGHT_PRICE puts weight before price. With sign 2, code 5, weight
                        // 5 and price 5, weight is taken from index 7 and price from index 12.
                        var weightString = barcode.Substring(rule.ProductSignLength + rule.ProductCodeLength, rule.WeighLength);
                        result.Weight = decimal.Parse(weightString) / 1000m;

                        var priceString = barcode.Substring(rule.ProductSignLength + rule.ProductCodeLength + rule.WeighLength, rule.PriceLength);
                        result.Price = int.Parse(priceString);
                    }
                    else
                    {
                        // Every other rule type on an 18-character code reads price first and
                        // weight after it.
                        var priceString = barcode.Substring(rule.ProductSignLength + rule.ProductCodeLength, rule.PriceLength);
                        result.Price = int.Parse(priceString);

                        var weightString = barcode.Substring(rule.ProductSignLength + rule.ProductCodeLength + rule.PriceLength, rule.WeighLength);
                        result.Weight = decimal.Parse(weightString) / 1000m;
                    }
                }
                else
                {
                    //EAN-13
                    result.PriceType = PriceType.TotalPrice;
                    // In this branch PriceType is always TotalPrice, whatever the rule said. At
                    // most one of weight or price is read; any other rule type leaves both at
                    // their defaults.
                    if (rule.BarCodeTypeNew == BarCodeType.EAN13_WEIGHT)
                    {
                        var weightString = barcode.Substring(rule.ProductSignLength + rule.ProductCodeLength, rule.WeighLength);
                        result.Weight = decimal.Parse(weightString) / 1000m;
                    }
                    else if (rule.BarCodeTypeNew == BarCodeType.EAN13_PRICE)
                    {
                        var priceString = barcode.Substring(rule.ProductSignLength + rule.ProductCodeLength, rule.PriceLength);
                        result.Price = int.Parse(priceString);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "条码秤规则转换失败");

            }

            // Never null, even when parsing failed.
            return result;
        }

        /// <summary>
        /// 判断一个规则是否符合条码（前一部分：长度 + 开始标识）
        /// </summary>
        public static bool IsBarCodeScale(BarcodeScaleRule rule, string code)
        {
            // Only the rule's expected length, the all-digit content and the leading sign are
            // checked; the check digit is not verified. A rule type that is neither 13-digit nor
            // 18-digit skips the length check.
            if (rule == null)
            {
                return false;
            }
            if (string.IsNullOrWhiteSpace(code))
            {
                return false;
            }
            int codeLen = code.Length;
            if (rule.BarCodeTypeNew.Is18Digit() && codeLen != BarcodeScaleHelper.EAN18Length)
            {
                return false;
            }
            else if (rule.BarCodeTypeNew.Is13Digit() && codeLen != BarcodeScaleHelper.EAN13Length)
            {
                return false;
            }
            // 1. 全是数字
            if (!code.All(char.IsDigit))
            {
                return false;
            }
            // 3. 商品标识匹配
            string start = code.Substring(0, rule.ProductSignLength);
            // Ordinal string comparison; a null ProductSign never matches, so the method returns
            // false.
            if (start != rule.ProductSign)
            {
                return false;
            }

            return true;
        }
    }
}
