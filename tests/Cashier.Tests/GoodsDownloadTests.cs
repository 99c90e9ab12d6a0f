using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Infrastructure.Security;
using Cashier.Model.RequestParam.Login;
using Cashier.Service.HttpRequest;
using DapperExtensions;
using Infrastructure.DTO.Paramter;
using Infrastructure.Enums;
using Microsoft.Extensions.Configuration;
using Prism.Events;
using Product.Data.Helper;
using Product.Service;
using Product.Service.Http;
using Shared.Services.Resource;
using Shared.Services.Service;
using System.Net;
using System.Net.Sockets;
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
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var server = SignInServer.Program.Start($"http://127.0.0.1:{port}/");
            Global.Configuration = new ConfigurationBuilder().SetBasePath(AppContext.BaseDirectory).AddJsonFile("appsettings.json")
                .AddInMemoryCollection(new Dictionary<string, string> { ["Oem:SSO"] = $"http://127.0.0.1:{port}", ["Oem:OSSPath"] = $"http://127.0.0.1:{port}/oss/" }).Build();
            // What the start sets (App.OnStartup, Pos.Init), and the product database its first run creates.
            var dapper = new DapperExtensionsConfiguration();
            global::Cashier.Common.Dapper.DapperConfig.Init(dapper);
            global::Product.Data.Config.DapperConfig.Init(dapper);
            Global.DeviceInfo = new DeviceInfo { DeviceId = "test-device" };
            PosInfo.Version = new Version(1, 0, 0, 0);
            TestDatabase.Use();
            var logger = new LsLogger();
            var db = new DBHelper(logger);
            db.ExecuteNonQuery(new ResourceService().ReadTextResource(ProductDatabaseService.ResourceModule, ProductDatabaseService.ProductDataSqlPath));
            try
            {
                // The login's user (NewLoginViewModel), then the download DownDataViewModel starts.
                Global.UserInfo = (await new LoginService().Login(new LoginRequest { userName = "cashier01", password = RsaUtil.EncryptBase64(Md5Util.Md5("123456", false), OemParameters.LOGIN_RSA_KEY), loginType = "1" })).Data;
                await new ProductDownloadService(logger, new ProductFileMapping(logger), db, new FileDownloader(logger, new HttpClientFactory(), new HttpRetryHelper(logger)), new HttpRequest(logger), new EventAggregator()).InitAsync();

                // The scan's lookup (SelectGoodsViewModel.ShowProductsFirstPageExactFirst).
                var found = new ProductService(logger, db, new(db), new(db), new HttpRequest(logger), null)
                    .SearchProductsPaging(10, 1, new ProductSearchParamDto { Keyword = "6901234500028", KeywordAccuracy = SearchAccuracy.Exact, OnlySalableStatus = false },
                        ProductSortType.DEFAULT, EnumShowMode.ExactFirst, true);

                var good = Assert.Single(found);
                Assert.Equal("可乐330ml", good.name);
                Assert.Equal(3.50m, good.salePrice);
                Assert.Equal("饮料", good.categoryName);
            }
            finally
            {
                Global.Configuration = null;
                Global.UserInfo = null;
            }
        }
    }
}
