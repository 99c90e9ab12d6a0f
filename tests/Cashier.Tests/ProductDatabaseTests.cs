/*
 * Each test calls TestDatabase.Use before it builds a DBHelper, then creates the schema through
 * CreatingService. The tests cover parked orders, the order upgrade scripts run in, table reads
 * inside and outside a transaction, a transaction that does not take in another thread's write,
 * and stock insertion. The Databases collection keeps these tests from running in parallel with
 * the other database tests in that collection. The one test that changes Global.UserInfo puts the
 * old value back in a finally block.
 */
using Cashier.Common.Global;
using Cashier.Common.Model;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Product.Data.Helper;
using Product.Service;
using Shared.Services.Resource;
using Shared.Services.Service;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>
    /// product.db: created from its script by the product module's own creation code, then an order
    /// parked and read back through the product module's order service.
    /// </summary>
    [Collection("Databases")]
    public class ProductDatabaseTests
    {
        /// <summary>Runs the service's own first-run creation (InitDataBase is protected; PrepareDb runs it on an unawaited task).</summary>
        private class CreatingService : ProductDatabaseService
        {
            /// <summary>
            /// The subclass adds no behaviour of its own; it only reaches the base service's
            /// protected members.
            /// </summary>
            public CreatingService(DBHelper db) : base(new LsLogger(), db, new ResourceService())
            {
            }

            /// <summary>
            /// Called synchronously so the tables exist before the test's first write; each test
            /// that writes calls it right after building the DBHelper.
            /// </summary>
            public void Create() => InitDataBase();

            /// <summary>
            /// Exposes the base's upgrade-script selection so its ordering can be checked without
            /// running any script.
            /// </summary>
            public List<string> ScriptsToRun(List<string> scripts) => GetSqlFilesForUpgrade(scripts);
        }

        [Fact]
        public void TheScriptCreatesTheDatabaseAndAParkedOrderIsSavedAndReadBack()
        {
            TestDatabase.Use();
            var db = new DBHelper(new LsLogger());
            new CreatingService(db).Create();

            var orders = new ProductOrderService(new LsLogger(), db);
            // Two orders of different kinds are saved so the StockIn read below can show that it
            // filters by kind.
            orders.Registration(OrderEnum.StockIn, "{\"items\":1}");
            orders.Registration(OrderEnum.StockOut, "other");

            var parked = orders.GetAllOrder(OrderEnum.StockIn);

            // Assert.Single would fail if the StockOut order came back with the StockIn read.
            var order = Assert.Single(parked);
            Assert.Equal("{\"items\":1}", order.Value);
            // The caller passes neither Id nor CreateDate, so both are filled in by the storage
            // when the order is registered.
            Assert.True(order.Id > 0);
            Assert.False(string.IsNullOrEmpty(order.CreateDate));
            // The second read coming back empty shows that picking an order up takes it off the
            // parked list.
            orders.PickUpOrder(order.Id);
            Assert.Empty(orders.GetAllOrder(OrderEnum.StockIn));
        }

        [Fact]
        public void AnUpgradeScriptWithFewerVersionPartsRunsAfterTheOlderOnes()
        {
            TestDatabase.Use();
            // The names are listed v1.5 first; v1.5 has two version parts and v1.4.8 has three.
            var scripts = new List<string> { "Product.Infrastructure.Resources.upgrade.product_v1.5.sql", "Product.Infrastructure.Resources.upgrade.product_v1.4.8.sql" };

            var toRun = new CreatingService(new DBHelper(new LsLogger())).ScriptsToRun(scripts);

            // The expected result reverses the input, so the older v1.4.8 runs before v1.5.
            Assert.Equal(new[] { scripts[1], scripts[0] }, toRun);
        }

        [Fact]
        public void ATableReadRunsInsideAndOutsideATransaction()
        {
            TestDatabase.Use();
            var db = new DBHelper(new LsLogger());
            new CreatingService(db).Create();

            System.Data.DataTable table = null;
            db.ExecuteTransaction(() => table = db.GetDataTable("select count(*) from pos_product_unit"));

            // count(*) always yields exactly one row, so one row in each table shows the query ran
            // both inside and outside the transaction.
            Assert.Single(table.Rows);
            Assert.Single(db.GetDataTable("select count(*) from pos_product_unit").Rows);
        }

        [Fact]
        public void AnotherCallersWriteIsNotRolledBackWithATransactionItDidNotJoin()
        {
            TestDatabase.Use();
            var db = new DBHelper(new LsLogger());
            new CreatingService(db).Create();

            var inTransaction = new ManualResetEventSlim();
            // The other thread waits until the transaction body has started, then writes with
            // plain ExecuteNonQuery and so never joins the transaction.
            var other = Task.Run(() => { inTransaction.Wait(); db.ExecuteNonQuery("insert into pos_product_unit (id, puName) values (5501, 'box')"); });
            Assert.Throws<InvalidOperationException>(() => db.ExecuteTransaction(() =>
            {
                inTransaction.Set();
                // This gives the other thread up to a second to write while the transaction is
                // still open; the throw then rolls the transaction back, and Assert.Throws shows
                // the exception comes back out of ExecuteTransaction.
                other.Wait(1000);
                throw new InvalidOperationException("rolled back");
            }));
            // Waits for the write in case it took longer than the one second allowed above.
            other.Wait();

            // A count of 1 shows the other caller's row survived the rollback.
            Assert.Equal(1, db.SelectOne<int>("select count(*) from pos_product_unit where id=5501"));
        }

        [Fact]
        public void AWriteInATransactionReportsTheRowsItChanged()
        {
            TestDatabase.Use();
            var db = new DBHelper(new LsLogger());
            new CreatingService(db).Create();

            int changed = 0;
            // ExecuteNonQueryTransaction returns the number of rows changed, so one insert gives
            // 1.
            db.ExecuteTransaction(() => changed = db.ExecuteNonQueryTransaction("insert into pos_product_unit (id, puName) values (5502, 'bag')"));

            Assert.Equal(1, changed);
        }

        [Fact]
        public void AddedStockKeepsTheProductsOwnValues()
        {
            TestDatabase.Use();
            var db = new DBHelper(new LsLogger());
            new CreatingService(db).Create();
            UserInfo user = Global.UserInfo;
            try
            {
                // The DTO carries no store, so storeId and storeName must come from this UserInfo.
                Global.UserInfo = new UserInfo { user_info = new LoginCgOldData { storeId = 7, storeName = "North" } };
                new ProductStockService(null, new LsLogger(), db, null).AddStock(new ProductStockDto
                    { ProductId = 3, SpecId = 7001, ProductName = "tea", InvQuantity = 5m, AvgPurchasePrice = 2.5m, LastPurchasePrice = 2m });
            }
            finally
            {
                Global.UserInfo = user;
            }

            // The stock is read back through a second service instance, and all four values are
            // compared as one tuple.
            var stock = new ProductStockService(null, new LsLogger(), db, null).GetAllStocks().Single(s => s.SpecId == 7001);
            Assert.Equal((3L, 5m, 2.5m, 2m), (stock.ProductId, stock.InvQuantity, stock.AvgPurchasePrice, stock.LastPurchasePrice));
            // storeName holds "North", the value set on Global.UserInfo before AddStock ran.
            Assert.Equal("North", db.SelectOne<string>("select storeName from pos_product_inventory where specId=7001"));
        }
    }
}
