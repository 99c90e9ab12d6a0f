using System.Collections.Generic;
using Cashier.Business.Context;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>
    /// Payment: the pay type a pay page saves or pays with finds the store's pay method whose sign
    /// it stands for (signs are the PmSignType numbers, "-999" the "碰一碰" entry the pay list adds).
    /// </summary>
    public class PaySignTests
    {
        private static List<SymeDorPayMode> StorePayModes() => new()
        {
            new SymeDorPayMode { Id = 1, PmSign = "01", PmName = "扫码支付", Enabled = true },
            new SymeDorPayMode { Id = 2, PmSign = "02", PmName = "现金", Enabled = true },
            new SymeDorPayMode { Id = 3, PmSign = "03", PmName = "会员", Enabled = true },
            new SymeDorPayMode { Id = 4, PmSign = "04", PmName = "离线码", Enabled = true },
            new SymeDorPayMode { Id = 8, PmSign = "08", PmName = "团购", Enabled = true },
            new SymeDorPayMode { Id = (long)PmSignType.N7, PmSign = "-999", PmName = "碰一碰", Enabled = true },
        };

        // Scan: the scan page and its pending page (PayPendingViewModel, ScanMainViewModel);
        // QrCode: the offline-code page (WapPayMainViewModel); GroupVoucher: the group-buy
        // channels of PayCommandManager.ExcuteGroupVoucher; N7: "碰一碰"; Cash: CheckPayWay.
        [Theory]
        [InlineData(PmSignType.Scan, "01")]
        [InlineData(PmSignType.Cash, "02")]
        [InlineData(PmSignType.QrCode, "04")]
        [InlineData(PmSignType.GroupVoucher, "08")]
        [InlineData(PmSignType.N7, "-999")]
        public void EachPayPageTypeFindsThePayMethodOfItsSign(PmSignType pageType, string sign)
        {
            var saved = GlobalData.Instance.AllPayMasterList;
            try
            {
                GlobalData.Instance.AllPayMasterList = StorePayModes();
                Assert.Equal(sign, CacheDataProvider.GetCurPayMode(pageType).PmSign);
            }
            finally
            {
                GlobalData.Instance.AllPayMasterList = saved;
            }
        }

        [Fact]
        public void SchoolPayWithoutAConfiguredMethodFallsBackToItsOwnSign()
        {
            var saved = GlobalData.Instance.AllPayMasterList;
            try
            {
                GlobalData.Instance.AllPayMasterList = StorePayModes();
                Assert.Equal("10", CacheDataProvider.GetCurPayMode(PmSignType.SchoolPay).PmSign);
                Assert.Null(CacheDataProvider.GetCurPayMode(PmSignType.SharePay));
            }
            finally
            {
                GlobalData.Instance.AllPayMasterList = saved;
            }
        }
    }
}
