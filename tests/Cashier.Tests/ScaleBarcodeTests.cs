/*
 * BarcodeScaleHelper computes EAN-13 check digits and decides whether a code matches a rule's
 * product sign. It also splits a code into item code, weight and price by the lengths the rule
 * gives. The scale drivers turn raw weighing frames into a net weight in kilograms.
 */
using HardwareDevice.BarcodeScale;
using HardwareDevice.Common.Enums;
using HardwareDevice.EleScale.Contract;
using HardwareDevice.Model;
using System.Text;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Scales: a label printed by a barcode scale is read back into code, weight and price.</summary>
    public class ScaleBarcodeTests
    {
        /// <summary>
        /// Appends the check digit so the test codes carry a valid final digit.
        /// </summary>
        private static string WithCheckDigit(string digits) => digits + BarcodeScaleHelper.CalculateCheckDigit(digits);

        [Fact]
        public void CheckDigitFollowsEan13()
        {
            // Odd positions 4+0+3+1+3+9 = 20, even positions (0+6+8+3+3+3)×3 = 69; the total is
            // 89, and 10 − 9 gives the check digit 1.
            Assert.Equal(1, BarcodeScaleHelper.CalculateCheckDigit("400638133393"));
            // Input of five digits is refused with ArgumentException.
            Assert.Throws<System.ArgumentException>(() => BarcodeScaleHelper.CalculateCheckDigit("12345"));
        }

        [Fact]
        public void Ean13WeightLabelGivesCodeAndWeight()
        {
            var rule = new BarcodeScaleRule { BarCodeTypeNew = BarCodeType.EAN13_WEIGHT, ProductSign = "20", ProductSignLength = 2, ProductCodeLength = 5, WeighLength = 5 };
            // The code reads as sign "20", item "12345", weight "01234", then the check digit.
            string code = WithCheckDigit("201234501234");

            Assert.True(BarcodeScaleHelper.IsBarCodeScale(rule, code));
            // Changing the sign to "21" makes the code fail the rule.
            Assert.False(BarcodeScaleHelper.IsBarCodeScale(rule, "21" + code.Substring(2)));
            var item = BarcodeScaleHelper.ParseScaleBarcode(rule, code);
            Assert.Equal("12345", item.ItemCode);
            // The weight field 01234 is read with three implied decimals, giving 1.234 kg.
            Assert.Equal(1.234m, item.Weight);
        }

        [Fact]
        public void Ean18ReadsPriceBeforeWeightUnlessTheRuleSaysOtherwise()
        {
            var rule = new BarcodeScaleRule { BarCodeTypeNew = BarCodeType.EAN18_PRICE_WEIGHT, ProductSign = "20", ProductSignLength = 2, ProductCodeLength = 5, PriceLength = 5, WeighLength = 5 };
            // The code reads as sign 20, item 12345, price 01500 and weight 02500, giving price
            // 1500 and weight 2.5.
            var item = BarcodeScaleHelper.ParseScaleBarcode(rule, WithCheckDigit("20123450150002500"));
            Assert.Equal(1500, item.Price);
            Assert.Equal(2.5m, item.Weight);

            rule.BarCodeTypeNew = BarCodeType.EAN18_WEIGHT_PRICE;
            // With the rule changed, the same values are read with weight first and price second.
            item = BarcodeScaleHelper.ParseScaleBarcode(rule, WithCheckDigit("20123450250001500"));
            Assert.Equal(1500, item.Price);
            Assert.Equal(2.5m, item.Weight);
        }

        [Fact]
        public void Ps1xScaleReadsTaelsAsKilograms()
        {
            // The weighing scale's frame: 01 02, status, 7 weight characters, unit, a spare byte, 03 04. A tael is 37.5 g.
            var frame = new byte[] { 0x01, 0x02 }.Concat(Encoding.ASCII.GetBytes("S 10.000TL ")).Concat(new byte[] { 0x03, 0x04 }).ToArray();
            // 10 taels × 37.5 g = 375 g, which is 0.375 kg.
            Assert.Equal(0.375m, new AclasPS1XScale(null).ResolveWeightData(frame).NetWeight);
        }

        [Fact]
        public void BlsScaleReadsTaelsAsKilograms()
        {
            // 03, status, a spare byte, 6 weight characters, unit, 2 spare bytes, 04: 10 taels on the scale.
            var frame = new byte[] { 0x03 }.Concat(Encoding.ASCII.GetBytes("S 10.000TL  ")).Concat(new byte[] { 0x04 }).ToArray();
            // The BLS frame puts the same 10 taels at different offsets and gives the same 0.375
            // kg.
            Assert.Equal(0.375m, new BLSScale(null).ResolveWeightData(frame).NetWeight);
        }

        [Fact]
        public void DingHaoScaleReadsKilograms()
        {
            // Sign, status, 6 weight characters in kilograms, unit: 0.125 kg on the scale.
            Assert.Equal(0.125m, new DingHaoScale(null).ResolveWeightData(Encoding.ASCII.GetBytes("+S00.125kg")).NetWeight);
        }
    }
}
