using System.Collections.Concurrent;
using System.Reflection;
using DapperExtensions;
using DapperExtensions.Mapper;
using global::Order.Core.DapperMapper;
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

        /// <summary>
        /// The start's Dapper setup. The stand-in finds the class maps by scanning the whole assembly,
        /// which on Linux stops at the first constructor taking a WPF type; so the order tables' own
        /// maps are handed to it, the ones the scan finds on Windows.
        /// </summary>
        private static void InitDapperWithTheOrderMaps()
        {
            var configuration = new DapperExtensionsConfiguration();
            var maps = (ConcurrentDictionary<Type, IClassMapper>)typeof(DapperExtensionsConfiguration)
                .GetField("_maps", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(configuration);
            maps[typeof(SymeDorOrder)] = new SymeDorOrderClassMapper();
            maps[typeof(SymeDorOrderDetail)] = new SymeDorOrderDetailClassMapper();
            maps[typeof(SymeDorOrderFlow)] = new SymeDorOrderFlowClassMapper();
            maps[typeof(SymeDorOrderDiscount)] = new SymeDorOrderDiscountClassMapper();
            maps[typeof(SymeDorOrderExt)] = new SymeDorOrderExtClassMapper();
            global::Cashier.Common.Dapper.DapperConfig.Init(configuration);
        }

        [Fact]
        public void ASavedOrderComesBackWithItsLineAndPayFlow()
        {
            TestDatabase.Use();
            InitDapperWithTheOrderMaps();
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
