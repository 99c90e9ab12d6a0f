using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Data.Provider;
using Cashier.Model.DbEntity;
using Cashier.Model.Sys.Sync;
using Cashier.Service.DataSync;
using Cashier.Service.DataSync.Download;
using Cashier.Service.HttpRequest;
using Cashier.Service.Product;
using Cashier.Service.Sys;
using DapperExtensions;
using Infrastructure.DTO.Paramter;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Prism.Events;
using Product.Data.Helper;
using Product.Service;
using Product.Service.Http;
using Shared.Services.Resource;
using Shared.Services.Service;
using System.IO;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>
    /// The store's goods: after signing in at the sign-in stand-in, the program's own download brings its goods
    /// files into product.db, and the scan's barcode lookup finds a good of them.
    /// </summary>
    [Collection("Databases")]
    public class GoodsDownloadTests
    {
        [Fact]
        public async Task TheDownloadedGoodsAreFoundByTheirBarcode()
        {
            using var server = SignInTests.StartStandIn();
            var logger = new LsLogger();
            var (db, download) = GoodsDatabase(logger);
            // A barcode the store no longer has: a full file replaces the whole table.
            db.ExecuteNonQuery("INSERT OR REPLACE INTO pos_product_code (id, barCode) VALUES (@id, @barCode)", new { id = 9999, barCode = "6900000000000" });
            try
            {
                // The login's user (NewLoginViewModel), then the download DownDataViewModel starts.
                Global.UserInfo = (await new LoginService().Login(SignInTests.Request("123456"))).Data;
                await download.InitAsync();

                // The scan's lookup (SelectGoodsViewModel.ShowProductsFirstPageExactFirst).
                var products = new ProductService(logger, db, new(db), new(db), new HttpRequest(logger), null);
                var found = products.SearchProductsPaging(10, 1, new ProductSearchParamDto { Keyword = "6901234500028", KeywordAccuracy = SearchAccuracy.Exact, OnlySalableStatus = false },
                        ProductSortType.DEFAULT, EnumShowMode.ExactFirst, true);

                var good = Assert.Single(found);
                Assert.Equal("可乐330ml", good.name);
                Assert.Equal(3.50m, good.salePrice);
                Assert.Equal("饮料", good.categoryName);
                Assert.Equal(0L, db.SelectOne<long>("SELECT count(*) FROM pos_product_code WHERE id = @id", new { id = 9999 }));
                // The label printing picker's search by the typed code (LabelPrintingViewModel.ShowFirstPage).
                Assert.Equal("可乐330ml", Assert.Single(products.SearchProductByList(new ProductSearchRequestDto { Keyword = "500028", PageSize = 20 }, out _)).pName);
                // The temporary weighed good's button (ShoppingCartViewModel.AddTempWeightGoodsMethod) and its window's add (AddNoBarCodeProduct).
                Assert.Equal("千克", Assert.Single(products.GetTemporaryProduct(["999998"], true)).puName);
                Assert.Single(products.GetProductsByBarcode("999998", true));
            }
            finally
            {
                Global.Configuration = null;
                Global.UserInfo = null;
            }
        }

        /// <summary>
        /// A good that has a second spec: the scan's lookup finds its store row once, with that row's own spec.
        /// </summary>
        [Fact]
        public async Task AGoodWithASecondSpecIsFoundOnceByItsBarcode()
        {
            using var server = SignInTests.StartStandIn();
            var logger = new LsLogger();
            var (db, download) = GoodsDatabase(logger);
            try
            {
                Global.UserInfo = (await new LoginService().Login(SignInTests.Request("123456"))).Data;
                await download.InitAsync();
                db.ExecuteNonQuery("INSERT INTO pos_product_spec (id, tenantId, productId, specName, psStatus) VALUES (@id, 1, @productId, @specName, 1)", new { id = 1902, productId = 102, specName = "大瓶" });

                var products = new ProductService(logger, db, new(db), new(db), new HttpRequest(logger), null);
                var found = products.SearchProductsPaging(10, 1, new ProductSearchParamDto { Keyword = "6901234500028", KeywordAccuracy = SearchAccuracy.Exact, OnlySalableStatus = false },
                        ProductSortType.DEFAULT, EnumShowMode.ExactFirst, true);

                Assert.Equal(1102L, Assert.Single(found).specId);
            }
            finally
            {
                // A full sync's wipe, so the extra spec goes and the next download in this data folder is a full one again.
                download.DeleteAllData();
                Global.Configuration = null;
                Global.UserInfo = null;
            }
        }

        /// <summary>
        /// Two combos that share a component (the cart's SetSubProduct lookup): each combo's component keeps its own contact row's rule and quantity.
        /// </summary>
        [Fact]
        public async Task TwoCombosSharingAComponentKeepTheirOwnRuleAndQuantity()
        {
            using var server = SignInTests.StartStandIn();
            var logger = new LsLogger();
            var (db, download) = GoodsDatabase(logger);
            try
            {
                Global.UserInfo = (await new LoginService().Login(SignInTests.Request("123456"))).Data;
                await download.InitAsync();
                db.ExecuteNonQuery("INSERT INTO pos_product_contact (id, masterSpecId, slaveSpecId, slaveNum, groupRule) VALUES (9001, 8001, 1102, 2, '全选'), (9002, 8002, 1102, 3, '选1_必选1')");

                var products = new ProductService(logger, db, new(db), new(db), new HttpRequest(logger), null);
                var combos = new ProductContactService().GetContactedProductsBySpecIds(products, new ProductDetailInfoService(new HttpRequest(logger), db, logger), new long[] { 8001, 8002 });

                var first = Assert.Single(combos[0].Children).Product;
                Assert.Equal(("全选", 2m), (first.groupRule, first.ComboChildProductNum));
                Assert.Equal(3m, Assert.Single(combos[1].Children).Product.ComboChildProductNum);
            }
            finally
            {
                download.DeleteAllData();
                Global.Configuration = null;
                Global.UserInfo = null;
            }
        }

        /// <summary>
        /// A downloaded page that fails to save (the same id twice) and a later page of that download: the sync point stays,
        /// so the next download fetches the failed page again.
        /// </summary>
        [Fact]
        public void AFailedPageDoesNotMoveTheSyncPoint()
        {
            global::Cashier.Common.Dapper.DapperConfig.Init(new DapperExtensionsConfiguration());
            TestDatabase.Use();
            new MainVersionService(new LsLogger()).PrepareDb(Path.Combine(TestDatabase.Folder, DbConstants.DbFilePath), Path.Combine(AppContext.BaseDirectory, "data", "init", "pos_init.sql"));
            var before = new DataSyncPointService().GetByDataCode("SystemSetting")?.LastSync;
            var storer = new DownloadDataStorer();
            using var saved = new ManualResetEventSlim();

            storer.EnqueueAndSignal<SystemSetting>(new DownloadDataWrapper { Data = new List<SystemSetting> { new() { ID = 7001, modifyDate = "2026-01-01 10:00:00" }, new() { ID = 7001, modifyDate = "2026-01-01 10:00:00" } } });
            storer.EnqueueAndSignal<SystemSetting>(new DownloadDataWrapper { Data = new List<SystemSetting> { new() { ID = 7002, modifyDate = "2026-01-02 10:00:00" } } });
            storer.AddCurrentDownloadEndCallback(null, _ => saved.Set());

            Assert.True(saved.Wait(10000));
            Assert.Equal(before, new DataSyncPointService().GetByDataCode("SystemSetting")?.LastSync);
        }

        /// <summary>What the start sets (App.OnStartup), the product database its first run creates, and the download DownDataViewModel starts.</summary>
        internal static (DBHelper, ProductDownloadService) GoodsDatabase(LsLogger logger)
        {
            var dapper = new DapperExtensionsConfiguration();
            global::Cashier.Common.Dapper.DapperConfig.Init(dapper);
            global::Product.Data.Config.DapperConfig.Init(dapper);
            TestDatabase.Use();
            var db = new DBHelper(logger);
            db.ExecuteNonQuery(new ResourceService().ReadTextResource(ProductDatabaseService.ResourceModule, ProductDatabaseService.ProductDataSqlPath));
            return (db, new ProductDownloadService(logger, new ProductFileMapping(logger), db, new FileDownloader(logger, new HttpClientFactory(), new HttpRetryHelper(logger)), new HttpRequest(logger), new EventAggregator()));
        }
    }
}
