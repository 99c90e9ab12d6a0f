using Cashier.Infrastructure.Model;
using Cashier.Model.Common.Converter;
using Cashier.Model.DbEntity;
using Cashier.Model.Shift;
using System.Collections.Generic;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Shifts: the hand-over rows become the shift items uploaded with the shift log.</summary>
    public class ShiftTests
    {
        [Fact]
        public void RefundRowsGoNegativeAndSubTypesKeepTheirPayMethod()
        {
            // The names go through the language resources, which this build does not carry; the codes and amounts are what is uploaded.
            var wechat = new ShiftDataItem { Code = "wx", Amount = "￥30.00", Quantity = 3 };
            var scan = new ShiftDataItem { Code = "scan", Amount = "￥12.50", Quantity = 2 };
            var cash = new ShiftDataItem { Code = "cash", Amount = "¥8", Quantity = 1 };

            var items = new List<ShiftItem> { scan.ToShiftItem(wechat, payDirection: 1), cash.ToShiftItem() };
            var upload = EntityConverter.ToShiftTicketsUploadModelV2(new PosShiftLog { ID = 7 }, items);

            Assert.Equal("wx", upload.list[0].ps);
            Assert.Equal("scan", upload.list[0].pt);
            Assert.Equal(1, upload.list[0].pd);
            Assert.Equal(-12.50m, upload.list[0].amt);
            Assert.Equal(2, upload.list[0].cnt);
            Assert.Equal("cash", upload.list[1].ps);
            Assert.Equal(8m, upload.list[1].amt);
            Assert.Equal("7", upload.shid);
        }
    }
}
