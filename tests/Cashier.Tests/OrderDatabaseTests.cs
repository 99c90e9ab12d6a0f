using DapperExtensions;
using global::Order.Core.Models.OrderEntitys;
using global::Order.Data.Helper;
using global::Order.Main;
using global::Order.Service;
using Shared.Services.Resource;
using Shared.Services.Service;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>The order database: created by the order module's first-run code, an order saved and read back.</summary>
    [Collection("Databases")]
    public class OrderDatabaseTests
    {
        /// <summary>Reaches the module's own creation (InitDataBase); the container-built dependencies it does not use are left out.</summary>
        private class OrderDatabaseCreation : AppOrderService
        {
            public OrderDatabaseCreation(DBHelper db)
                : base(new LsLogger(), null, null, db, new ResourceService(), null, null, null, null, null)
            {
            }

            public void Create() => InitDataBase();
        }

        [Fact]
        public void ASavedOrderComesBackWithItsLineAndPayFlow()
        {
            TestDatabase.Use();
            global::Cashier.Common.Dapper.DapperConfig.Init(new DapperExtensionsConfiguration());
            var db = new DBHelper();
            new OrderDatabaseCreation(db).Create();

            var orders = new OrderService(new LsLogger(), db, null);
            string orderNo = "LSXSW-TEST-" + Guid.NewGuid().ToString("N");
            orders.CreateOrder(orderNo);
            orders.OrderInfo.StoreId = 7;
            orders.OrderInfo.Amt = 12.5m;
            orders.AddProduct(new SymeDorOrderDetail { Id = 101, ProductName = "Tea", SaleQuantity = 2, ProdPaidAmt = 12.5m });
            orders.AddPayFlow(new SymeDorOrderFlow { Id = 201, PayFlowNo = "F1", PayType = 1, PaidAmt = 12.5m, PayStatusCode = 1 });
            Assert.True(orders.Save());

            OrderEntity saved = orders.GetOrder(orderNo);
            Assert.Equal((7L, 12.5m), (saved.OrderInfo.StoreId, saved.OrderInfo.Amt));
            SymeDorOrderDetail line = Assert.Single(saved.OrderProducts);
            Assert.Equal(("Tea", 2m, orderNo), (line.ProductName, line.SaleQuantity, line.OrderNo));
            SymeDorOrderFlow flow = Assert.Single(saved.OrderFlows);
            Assert.Equal(("F1", 12.5m, 1), (flow.PayFlowNo, flow.PaidAmt, flow.PayStatusCode));
        }
    }
}
