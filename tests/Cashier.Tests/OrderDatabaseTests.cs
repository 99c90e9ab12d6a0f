using Cashier.Common.Enums;
using Cashier.Common.Enums.PayEnums;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Interfaces.Pay;
using Cashier.Main.Business;
using Cashier.Main.Business.Pay.SaveOrder;
using Cashier.Service.HttpRequest;
using DapperExtensions;
using Infrastructure.DTO.Paramter;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using global::Order.Core.Models.OrderEntitys;
using global::Order.Core.Models.Response;
using global::Order.Data.Helper;
using global::Order.Main;
using global::Order.Main.Models.Http.Request;
using global::Order.Main.Service;
using global::Order.Service;
using Newtonsoft.Json;
using Prism.Ioc;
using Product.Service;
using Product.Service.Http;
using Shared.Services.Resource;
using Shared.Services.Service;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>The order database: created by the order module's first-run code, an order saved and read back, a voucher line kept in the details, a take-out order without pay flows saved, a cash sale from the cart saved, paid, listed and counted.</summary>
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

        /// <summary>The test's own order database, created as the module creates it on the first run.</summary>
        private static DBHelper CreatedOrderDatabase()
        {
            TestDatabase.Use();
            global::Cashier.Common.Dapper.DapperConfig.Init(new DapperExtensionsConfiguration());
            var db = new DBHelper();
            new OrderDatabaseCreation(db).Create();
            return db;
        }

        [Fact]
        public void ASavedOrderComesBackWithItsLineAndPayFlow()
        {
            var db = CreatedOrderDatabase();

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

        /// <summary>A sale that paid one line with a group-buy voucher and one line plainly: the store order's details, which the pre-order receipt prints, keep the voucher with its line.</summary>
        [Fact]
        public void AVoucherLineStaysInTheDetailsBesideAPlainLine()
        {
            var db = CreatedOrderDatabase();

            var orders = new OrderService(new LsLogger(), db, null);
            string orderNo = "LSXSW-TEST-" + Guid.NewGuid().ToString("N");
            orders.CreateOrder(orderNo);
            orders.OrderInfo.StoreId = 7;
            orders.AddProduct(new SymeDorOrderDetail { Id = 301, ProductName = "Set meal", SaleQuantity = 1, ProdSubtotalAmt = 30m, VerifyNo = "V-1" });
            orders.AddProduct(new SymeDorOrderDetail { Id = 302, ProductName = "Tea", SaleQuantity = 1, ProdSubtotalAmt = 5m });
            Assert.True(orders.Save());

            var details = new OrderDetailsService(new LsLogger(), db, null).GetStoreOrderDetail(orderNo);
            var voucher = Assert.Single(details.GroupBuyProductDetail);
            Assert.Equal(("V-1", "Set meal", 30m), (voucher.VerifyNo, Assert.Single(voucher.ProductDetails).ProductName, voucher.VoucherProductAmt));
            Assert.Equal("Tea", Assert.Single(details.ProdDetailList).ProductName);
        }

        /// <summary>A take-out order the backend sends with its line but no pay flow list is saved to the local order database.</summary>
        [Fact]
        public async Task ATakeOutOrderWithoutPayFlowsIsSavedLocally()
        {
            var db = CreatedOrderDatabase();

            var orders = new OrderService(new LsLogger(), db, null);
            var iot = new TakeOrderIotService(null, db, null, orders, new LsLogger(), null, null, null);
            string orderNo = "LSWM-TEST-" + Guid.NewGuid().ToString("N");
            var backend = new QueryOrderResp
            {
                Success = true,
                ActualData = new QueryOrderData
                {
                    order = new global::Order.Core.Models.Response.Order { orderNo = orderNo, storeId = 7, amt = 18m },
                    orderDetailNewList = new() { new OrderDetailNewListItem { orderNo = orderNo, productName = "Noodles", saleQuantity = 1 } }
                }
            };
            Assert.NotNull(await iot.SaveLocalOrder(orderNo, false, backend));

            OrderEntity saved = orders.GetOrder(orderNo);
            Assert.Equal(18m, saved.OrderInfo.Amt);
            Assert.Equal("Noodles", Assert.Single(saved.OrderProducts).ProductName);
            Assert.Empty(saved.OrderFlows);
        }

        /// <summary>SaveOrderCmd resolves the order service, and only that, from the container.</summary>
        private class OrderServiceContainer(object service) : IContainerProvider
        {
            public object Resolve(Type type) => service;

            public object Resolve(Type type, string name) => service;
        }

        /// <summary>
        /// A cash sale from the cart: the store's goods downloaded from the sign-in stand-in, found by the scan's lookup,
        /// made into lines by the cart's own Trans2ShoppingCartItem (two bottles, 0.5 kg of a weighed good) and handed
        /// to the order as PayCommandManager serialises the cart. The cash page's Enter (20 tendered on 10.40) saves it
        /// by SaveOrderCmd; it reads as paid, once settled the store order list finds it, and the header the receipt
        /// reads counts three goods (商品总数: a weighed line counts one).
        /// </summary>
        [Fact]
        public async Task ACashSaleFromTheCartsLinesIsPaidListedAndCountsItsGoods()
        {
            using var server = SignInTests.StartStandIn();
            var logger = new LsLogger();
            var (goodsDb, download) = GoodsDownloadTests.GoodsDatabase(logger);
            var (savedUser, savedModes) = (Global.UserInfo, GlobalData.Instance.AllPayMasterList);
            try
            {
                Global.UserInfo = (await new LoginService().Login(SignInTests.Request("123456"))).Data;
                await download.InitAsync();
                // The weighed good has no member price, as the goods editor stores one (NULL).
                goodsDb.ExecuteNonQuery("UPDATE pos_product_store_relation SET vipPrice = NULL WHERE productId = @id", new { id = 105 });
                GlobalData.Instance.AllPayMasterList = new() { new SymeDorPayMode { PmSign = "02", PmName = "现金", Enabled = true } };
                // No member signs in: the holder the cart starts with, with no member service.
                global::Member.Share.MemberManager.Initialize(null);
                var goods = new ProductService(logger, goodsDb, new(goodsDb), new(goodsDb), new HttpRequest(logger), null);
                PosProductModelDto Scan(string code) => Assert.Single(goods.SearchProductsPaging(10, 1, new ProductSearchParamDto { Keyword = code, KeywordAccuracy = SearchAccuracy.Exact, OnlySalableStatus = false },
                    ProductSortType.DEFAULT, EnumShowMode.ExactFirst, true));
                var cart = new ShoppingCartService(null, null, null, null, null, null, null);
                var lines = new[] { cart.Trans2ShoppingCartItem(Scan("6901234500011"), 2), cart.Trans2ShoppingCartItem(Scan("10001"), 0.5m) };

                var db = new DBHelper();
                var app = new OrderDatabaseCreation(db, new OrderService(new LsLogger(), db, null));
                app.Create();
                app.AddOrUpdateProductToOrder(JsonConvert.SerializeObject(lines), 3, "", false);
                var cash = new ISaveOrderCmd.PayParamter(PmSignType.Cash, MiveDorSaleOrderType.Sale, 20m, 10.4m, 9.6m);
                Assert.True(new SaveOrderCmd(new OrderServiceContainer(app), null).ExecuteSaveOrder(cash));
                Assert.Equal(PaymentStatus.FullyPaid, app.QueryResult());

                app.OrderSettlement();
                string today = DateTime.Now.ToString("yyyy-MM-dd"), orderNo = app.OrderInfo.OrderNo;
                var orders = new OrderDetailsService(new LsLogger(), db, null);
                var list = orders.QueryOrderList(new OpenOrderManageListReq
                { OrderNo = orderNo, CreateTimeBegin = today + " 00:00:00", CreateTimeEnd = today + " 23:59:59" }, 1, 10);
                Assert.Equal(10.4m, Assert.Single(list).PaidAmt);
                Assert.Equal(3m, orders.GetTaskOrderEntity(orderNo).ProdNum);
            }
            finally
            {
                // A full sync's wipe, so the next download in this data folder is a full one again.
                download.DeleteAllData();
                (Global.UserInfo, GlobalData.Instance.AllPayMasterList, Global.Configuration) = (savedUser, savedModes, null);
            }
        }
    }
}
