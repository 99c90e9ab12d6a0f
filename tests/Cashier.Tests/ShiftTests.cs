/*
 * Exercises ShiftService against the till database, and EntityConverter's mapping of hand-over
 * rows for upload. The first test makes sure pos.db exists and sets a fixed cashier in
 * Global.UserInfo, putting the old one back in finally. It then checks that GetOrAddShift reuses
 * an open shift and opens a new one once the shift is saved as closed. The second test builds
 * hand-over rows from ShiftDataItem and checks the codes, direction, sign and count in the upload
 * model.
 */
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Data.Provider;
using Cashier.Infrastructure.Model;
using Cashier.Model.Common.Converter;
using Cashier.Model.DbEntity;
using Cashier.Model.Shift;
using Cashier.Service.Shift;
using Cashier.Service.Sys;
using Shared.Services.Service;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Shifts: the shift a login takes, and the hand-over rows uploaded with the shift log.</summary>
    [Collection("Databases")]
    public class ShiftTests
    {
        [Fact]
        public void ALoginKeepsTheOpenShiftAndAfterTheHandOverOpensANewOne()
        {
            TestDatabase.Use();
            // Makes sure pos.db exists with its schema in the shared folder before ShiftService
            // reads or writes shifts.
            new MainVersionService(new LsLogger()).PrepareDb(Path.Combine(TestDatabase.Folder, DbConstants.DbFilePath), Path.Combine(AppContext.BaseDirectory, "data", "init", "pos_init.sql"));
            // Global.UserInfo is shared by the whole process, so the old value is restored in
            // finally and later tests see it unchanged.
            var saved = Global.UserInfo;
            try
            {
                Global.UserInfo = new UserInfo { userId = "31", accountName = "ann", user_info = new LoginCgOldData { storeId = 7, posNo = "P1" } };
                var shifts = new ShiftService();
                var worker = new PosWorker { ID = 31 };

                // The out flag tells whether a shift was opened. The first call opens one, and a
                // second call returns the same No with the flag false.
                PosShiftLog first = shifts.GetOrAddShift(Global.UserInfo, worker, null, out bool isNew);
                Assert.True(isNew);
                Assert.Equal(first.No, shifts.GetOrAddShift(Global.UserInfo, worker, null, out isNew).No);
                Assert.False(isNew);

                // The hand-over (ShiftViewModel.SaveShift) closes the shift.
                first.Status = 1;
                // Saving with status 1, even with empty item lists, is enough for the next
                // GetOrAddShift to open a new shift.
                shifts.SaveShift(first, new List<ShiftItem>(), new List<ShiftProductItem>(), new List<ShiftProductCategoryItem>());
                PosShiftLog next = shifts.GetOrAddShift(Global.UserInfo, worker, null, out isNew);
                Assert.True(isNew);
                Assert.NotEqual(first.No, next.No);
                // Pooled connections keep the file open, which the till database's own test deletes and creates again.
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            }
            finally
            {
                Global.UserInfo = saved;
            }
        }

        [Fact]
        public void RefundRowsGoNegativeAndSubTypesKeepTheirPayMethod()
        {
            // The names go through the language resources, which this build does not carry; the codes and amounts are what is uploaded.
            var wechat = new ShiftDataItem { Code = "wx", Amount = "￥30.00", Quantity = 3 };
            // Amounts are strings with a currency sign, and the upload is expected to hold 12.50
            // and 8 as decimals.
            var scan = new ShiftDataItem { Code = "scan", Amount = "￥12.50", Quantity = 2 };
            var cash = new ShiftDataItem { Code = "cash", Amount = "¥8", Quantity = 1 };

            // scan is recorded as a sub-type of wx with payDirection 1, so its row gets ps wx, pt
            // scan and a negative amount; cash, with the defaults, stays positive.
            var items = new List<ShiftItem> { scan.ToShiftItem(wechat, payDirection: 1), cash.ToShiftItem() };
            var upload = EntityConverter.ToShiftTicketsUploadModelV2(new PosShiftLog { ID = 7 }, items);

            Assert.Equal("wx", upload.list[0].ps);
            Assert.Equal("scan", upload.list[0].pt);
            Assert.Equal(1, upload.list[0].pd);
            Assert.Equal(-12.50m, upload.list[0].amt);
            Assert.Equal(2, upload.list[0].cnt);
            Assert.Equal("cash", upload.list[1].ps);
            Assert.Equal(8m, upload.list[1].amt);
            // The shift log's numeric ID goes into the upload as the string shid.
            Assert.Equal("7", upload.shid);
        }
    }
}
