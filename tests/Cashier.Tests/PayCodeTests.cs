/*
 * Feeds sample codes to PayCodeValidator and checks the channel it picks or its refusal.
 */
using Cashier.Common.Enums.PayEnums;
using Cashier.Model.ScanModel;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Payment: a scanned pay code is sorted to its pay channel by length and prefix.</summary>
    public class PayCodeTests
    {
        [Fact]
        public void PrefixAndLengthPickThePayChannel()
        {
            var validator = new PayCodeValidator();

            // An 18-digit code starting "13" goes to WeChat, a 20-digit one starting "28" to
            // Alipay, and a 19-digit one starting "62" to YunPay.
            Assert.Equal(PaymentType.WeChat, validator.ValidatePayCode("134567890123456789").PayType);
            Assert.Equal(PaymentType.Alipay, validator.ValidatePayCode("28456789012345678901").PayType);
            Assert.Equal(PaymentType.YunPay, validator.ValidatePayCode("6234567890123456789").PayType);
        }

        [Fact]
        public void AProductBarcodeOrAShortCodeIsRefused()
        {
            var validator = new PayCodeValidator();

            // A 13-digit product barcode is refused and comes with a message.
            var barcode = validator.ValidatePayCode("4006381333931");
            Assert.False(barcode.IsOk);
            Assert.NotNull(barcode.ErrorMsg);
            // A 15-digit code with the WeChat prefix is refused because it is too short.
            Assert.False(validator.ValidatePayCode("134567890123456").IsOk);
        }
    }
}
