using Cashier.Service.Common;
using HardwareDevice.Common.Enums;
using HardwareDevice.Model;
using Infrastructure.Enums;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>
    /// Selling: what the cashier types or scans into the cart is sorted into the code types the
    /// cart's Enter handler (ShoppingCartViewModel.DoEnter) switches on: a pay code pays, a member
    /// code logs the member in, a scale label adds the weighed product, anything else searches.
    /// DoEnter itself needs WPF, so only the sorting it switches on is run here.
    /// </summary>
    public class CodeTypeTests
    {
        private static readonly BarcodeScaleRule ScaleRule = new()
        {
            BarCodeTypeNew = BarCodeType.EAN13_WEIGHT, ProductSign = "20", ProductSignLength = 2, ProductCodeLength = 5, WeighLength = 5
        };

        [Theory]
        [InlineData("LC0123456789012345678901", EnumAnalyzeCodeType.MemberCode)]
        [InlineData("cola", EnumAnalyzeCodeType.Product)]
        [InlineData("", EnumAnalyzeCodeType.Product)]
        public void TheCodeIsSortedByItsOwnRules(string code, EnumAnalyzeCodeType expected)
        {
            Assert.Equal(expected, CodeHelper.ResolveCodeType(code, ScaleRule));
        }
    }
}
