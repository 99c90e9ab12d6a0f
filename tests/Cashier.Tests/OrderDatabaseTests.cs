using Cashier.Common.Enums;
using Cashier.Common.Enums.PayEnums;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Dtos.Order;
using Cashier.Interfaces.Pay;
using Cashier.Main.Business.Pay.SaveOrder;
using DapperExtensions;
using global::Order.Core.Models.OrderEntitys;
using global::Order.Data.Helper;
using global::Order.Main;
using global::Order.Main.Models.Http.Request;
using global::Order.Main.Service;
using global::Order.Service;
using Newtonsoft.Json;
using Prism.Ioc;
using Shared.Services.Resource;
using Shared.Services.Service;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>The order database: created by the order module's first-run code, an order saved and read back, a cash sale saved, paid and listed.</summary>
    [Collection("Databases")]
    public class OrderDatabaseTests
    {
        /// <summary>Reaches the module's own creation (InitDataBase); the container-built dependencies it does not use are left out.</summary>
        private class OrderDatabaseCreation : AppOrderService
        {
            public OrderDatabaseCreation(DBHelper db, OrderService orders = null)
                : base(new LsLogger(), null, null, db, new ResourceService(), null, orders, null, null, null)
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

        /// <summary>SaveOrderCmd resolves the order service, and only that, from the container.</summary>
        private class OrderServiceContainer(object service) : IContainerProvider
        {
            public object Resolve(Type type) => service;

            public object Resolve(Type type, string name) => service;
        }

        /// <summary>
        /// The cash page's Enter: 20 tendered on 12.5 due, 7.5 change, saved by SaveOrderCmd. The order
        /// reads as paid (ShowResult then settles it), and once settled the store order list finds it.
        /// </summary>
        [Fact]
        public void ATenderedCashAmountPaysTheOrderAndTheStoreListFindsIt()
        {
            TestDatabase.Use();
            global::Cashier.Common.Dapper.DapperConfig.Init(new DapperExtensionsConfiguration());
            var (savedUser, savedModes) = (Global.UserInfo, GlobalData.Instance.AllPayMasterList);
            try
            {
                Global.UserInfo = new UserInfo { userId = "5", accountName = "cashier", user_info = new LoginCgOldData { storeId = 7, tenantId = 3, posNo = "P1" } };
                GlobalData.Instance.AllPayMasterList = new() { new SymeDorPayMode { PmSign = "02", PmName = "现金", Enabled = true } };
                // No member signs in: the holder the cart starts with, with no member service.
                global::Member.Share.MemberManager.Initialize(null);
                var db = new DBHelper();
                var app = new OrderDatabaseCreation(db, new OrderService(new LsLogger(), db, null));
                app.Create();
                var cart = new List<SymeDorOrderDetailDto> { new() { ProductName = "Tea", SaleQuantity = 1, ProdSalesAmt = 12.5m } };
                app.AddOrUpdateProductToOrder(JsonConvert.SerializeObject(cart), 1, "", false);

                var cash = new ISaveOrderCmd.PayParamter(PmSignType.Cash, MiveDorSaleOrderType.Sale, 20m, 12.5m, 7.5m);
                Assert.True(new SaveOrderCmd(new OrderServiceContainer(app), null).ExecuteSaveOrder(cash));
                Assert.Equal(PaymentStatus.FullyPaid, app.QueryResult());

                app.OrderSettlement();
                string today = DateTime.Now.ToString("yyyy-MM-dd");
                var list = new OrderDetailsService(new LsLogger(), db, null).QueryOrderList(new OpenOrderManageListReq
                { OrderNo = app.OrderInfo.OrderNo, CreateTimeBegin = today + " 00:00:00", CreateTimeEnd = today + " 23:59:59" }, 1, 10);
                Assert.Equal(12.5m, Assert.Single(list).PaidAmt);
            }
            finally
            {
                (Global.UserInfo, GlobalData.Instance.AllPayMasterList) = (savedUser, savedModes);
            }
        }
    }
}
