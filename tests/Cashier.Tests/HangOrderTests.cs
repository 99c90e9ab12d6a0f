/*
 * Holding a cart is checked through the service the container builds. The test creates pos.db from
 * its init script in the test folder, sets a signed-in user, and holds a cart as JSON. It then
 * lists the held order, picks it up, deletes it, and finally restores the global user and SQLite
 * pools.
 */
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Data.Provider;
using Cashier.Interfaces;
using Cashier.Main.Business.Order;
using Cashier.Model.ViewBindable;
using Cashier.Service.Sys;
using Infrastructure.Interfaces;
using Prism.DryIoc;
using Prism.Ioc;
using Shared.Services.Service;
using System.IO;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Holding an order: the service as App registers it holds the cart in pos.db, lists it, gives it back and deletes it.</summary>
    [Collection("Databases")]
    public class HangOrderTests
    {
        [Fact]
        public void AHeldOrderIsListedAndComesBack()
        {
            // TestDatabase.Use runs first, so PrepareDb builds pos.db under TestDatabase.Folder.
            TestDatabase.Use();
            new MainVersionService(new LsLogger()).PrepareDb(Path.Combine(TestDatabase.Folder, DbConstants.DbFilePath), Path.Combine(AppContext.BaseDirectory, "data", "init", "pos_init.sql"));
            // The current global user is kept so the finally block can put it back for other tests
            // in the shared collection.
            UserInfo user = Global.UserInfo;
            try
            {
                Global.UserInfo = new UserInfo { userId = "31", user_info = new LoginCgOldData { tenantId = 5 } };
                var container = new DryIocContainerExtension();
                container.RegisterSingleton<ILsLogger, LsLogger>();
                container.RegisterSingleton<IHangOrderServer, HangOrderServer>();
                // Resolving through the container builds HangOrderServer from its registration
                // rather than by hand.
                var hang = container.Resolve<IHangOrderServer>();

                // As ShoppingCartViewModel.HangeOrderImpl holds the cart and ShoppingCartService.CheckOutPosOrderInternal reads it back.
                hang.HangOrder(new HangOrderDataInfo { ShopCart = new ShoppingCartOrder { OprName = "ann" } }.ToJson());
                // The database is new, so exactly one held order must be listed.
                var held = Assert.Single(hang.GetAllOrder());
                // HangOrderInfo carries the held JSON, and ToObject turns it back into the cart
                // with its operator name.
                Assert.Equal("ann", hang.PickUpOrder(held.id).HangOrderInfo.ToObject<HangOrderDataInfo>().ShopCart.OprName);
                Assert.True(hang.DelteOne(held.id));
                Assert.Empty(hang.GetAllOrder());
            }
            finally
            {
                Global.UserInfo = user;
                // Pooled connections are released so the database file is not held open after the
                // test.
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            }
        }
    }
}
