/*
 * Classifies scanned codes as ordinary barcodes or scale barcodes and derives quantities from
 * scale barcodes. Every decision depends on the rules shared through BarcodeScaleManager.Instance.
 * GetBarCodeScaleProduct parses a code into a BarCodeProductItem. GetScaleBarCode and
 * GetScaleBarCodeProduct take such an item to produce its item code without leading zeros and a
 * quantity for the selected product.
 */
using HardwareDevice.BarcodeScale;
using HardwareDevice.Model;
using Cashier.Common.Share;
using HardwareDevice.Common.Enums;
using Infrastructure.Enums;
using Product.Model.SelectProduct;
using Shared.Util.Helper;

namespace Product.Stock.Business
{
    public static class ProductBarCodeHelper
    {
        /// <summary>
        /// 判断是条形码还是称重码
        /// </summary>
        public static EnumAnalyzeCodeType ResolveCodeType(string code, BarcodeScaleRule scaleRules)
        {
            // Defaults to BARCODE, so an empty code or missing rules never report a scale code.
            EnumAnalyzeCodeType output = EnumAnalyzeCodeType.BARCODE;

            if (code.IsNullOrEmpty())
            {
                return output;
            }
            if (scaleRules != null)
            {
                if (BarcodeScaleHelper.IsBarCodeScale(scaleRules, code))
                {
                    output = EnumAnalyzeCodeType.BARCODE_SCALE;
                }
            }
            return output;
        }
        public static BarCodeProductItem GetBarCodeScaleProduct(string code)
        {
            // Codes that are empty or not recognised as scale codes under the current rules return
            // null.
            if (ResolveCodeType(code,BarcodeScaleManager.Instance.ScaleRules) == EnumAnalyzeCodeType.BARCODE_SCALE)
            {
                return BarcodeScaleHelper.ParseScaleBarcode(BarcodeScaleManager.Instance.ScaleRules, code);
            }
            return null;
        }

        public static string GetScaleBarCode(BarCodeProductItem item)
        {
            if (item == null)
            {
                return null;
            }
            // Strips leading zeros from ItemCode: 000123 becomes 123, and an all-zero code such as
            // 0000 becomes an empty string.
            string barcode = item.ItemCode;
            if (!string.IsNullOrEmpty(barcode))
            {
                var barcodeChars = barcode.ToArray();
                var leadingZeroCount = 0;
                foreach (char barcodeChar in barcodeChars)
                {
                    if (barcodeChar == '0')
                    {
                        leadingZeroCount++;
                    }
                    else
                    {
                        break;
                    }
                }

                barcode = barcode[leadingZeroCount..];
            }

            return barcode;
        }

        public static decimal GetScaleBarCodeProduct(SelectProductModel selectProduct,BarCodeProductItem item)
        {
            var rule = BarcodeScaleManager.Instance.ScaleRules;
            // Missing scale rules, product or item all yield zero rather than a quantity.
            if (rule == null || selectProduct == null || item == null)
            {
                return decimal.Zero;
            }
            // Starts at one, which is also the result for any BarCodeTypeNew value not handled
            // below.
            decimal weight = decimal.One;
            switch (rule.BarCodeTypeNew)
            {
                case BarCodeType.EAN13_PRICE:
                    // For price-embedding codes the quantity is price divided by sale price. If
                    // FenToYuan yields 12.50 and SalePrice is 5, the value is 2.5 before
                    // PriceHelper.RoundQuantity.
                    weight = PriceHelper.RoundQuantity(item.Price.FenToYuan() / selectProduct.SalePrice);
                    if (selectProduct.WeightWay == ProductWeightWay.Weight) //称重商品
                    {
                        // For products sold by weight, the quotient is further divided by 1000
                        // before GetCountProductWeight applies the rule's CountDigits.
                        weight = (weight / 1000).GetCountProductWeight(rule.CountDigits);
                    }
                    break;
                case BarCodeType.EAN18_WEIGHT_PRICE:
                    if (selectProduct.WeightWay != ProductWeightWay.Weight)
                    {
                        // For products not sold by weight, the scale weight is scaled by the ratio
                        // GetRatio returns between the kg unit description and the product's
                        // puName.
                        weight = item.Weight; //称重数单位是千克
                        weight *= ScaleUnit.kg.GetDescription().GetRatio(selectProduct.puName);
                    }
                    else
                    {
                        weight = item.Weight.GetCountProductWeight(rule.CountDigits);
                    }
                    break;
                case BarCodeType.WEIGHT_PRODUCT_CODE:
                    if (selectProduct.WeightWay != ProductWeightWay.Weight)
                    {
                        weight = item.Weight; //称重数单位是千克
                        weight *= ScaleUnit.kg.GetDescription().GetRatio(selectProduct.puName);
                    }
                    else
                    {
                        weight = item.Weight.GetCountProductWeight(rule.CountDigits);
                    }
                    break;

                case BarCodeType.EAN13_WEIGHT:
                    // The outcome matches the two cases above. For products sold by weight, the
                    // else branch overwrites this early assignment.
                    weight = item.Weight; //称重数单位是千克
                    if (selectProduct.WeightWay != ProductWeightWay.Weight)
                    {
                        weight *= ScaleUnit.kg.GetDescription().GetRatio(selectProduct.puName);
                    }
                    else
                    {
                        weight = item.Weight.GetCountProductWeight(rule.CountDigits);
                    }
                    break;
            }
            return weight;
        }

    }
}
