using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Infrastructure.Security;
using Cashier.Model.RequestParam.Login;
using Cashier.Service.HttpRequest;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Login: the program's LoginService signs in at the sign-in stand-in (stubs/SignInServer).</summary>
    [Collection("Databases")]
    public class SignInTests
    {
        [Fact]
        public async Task SignsInWithThePasswordRefusesAnEmptyOneAndGetsTheMenus()
        {
            using var server = StartStandIn();
            try
            {
                var loginService = new LoginService();
                var signedIn = await loginService.Login(Request("123456"));
                var refused = await loginService.Login(Request(""));

                Assert.True(signedIn.Success);
                Assert.Equal("cashier01", signedIn.Data.accountName);
                Assert.False(string.IsNullOrEmpty(signedIn.Data.loginToken));
                Assert.False(refused.Success);
                Assert.False(string.IsNullOrEmpty(refused.ReturnMsg));

                // The permission list handed to PermissionsManager as NewLoginViewModel.GetPermissionList does it.
                var permission = await loginService.GetPermissionList(new Dictionary<string, string> { { "Authorization", signedIn.Data.loginToken } });
                PermissionsManager.Instance.SetPermissions(JsonConvert.SerializeObject(permission.Data.MenuList), JsonConvert.SerializeObject(permission.Data.ResourceList));
                // The left menu's pages (MenuManager.CheckMenuPermissions).
                Assert.All(new[] { MenuAuthKey.cashier, MenuAuthKey.product, MenuAuthKey.inventory, MenuAuthKey.order, MenuAuthKey.member, MenuAuthKey.statistics, MenuAuthKey.shiftTicket, MenuAuthKey.settings },
                    key => Assert.True(PermissionsManager.Instance.IsCurrentUserHasMenu(key, false)));
            }
            finally
            {
                Global.Configuration = null;
                // No permissions, as the program starts.
                PermissionsManager.Instance.SetPermissions(null, null);
            }
        }

        [Fact]
        public async Task AFailedDownloadKeepsTheCopyAlreadyOnDisk()
        {
            // The stand-in answers a file it does not have with 404 Not Found.
            using var server = StartStandIn();
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "image.png");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "good copy");
            try
            {
                Assert.False(await Cashier.Common.Http.MiveDorHttpClient.DownloadAsync(Global.Configuration["Oem:SSO"] + "/image.png", path, TimeSpan.FromSeconds(10)));
                Assert.Equal("good copy", File.ReadAllText(path));
            }
            finally
            {
                Global.Configuration = null;
                Directory.Delete(Path.GetDirectoryName(path), true);
            }
        }

        /// <summary>
        /// The stand-in on a free port of this machine, with the program's settings pointed at it (the sign-in
        /// server and the goods files' path), and what the start sets (Pos.Init).
        /// </summary>
        internal static HttpListener StartStandIn()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = SignInServer.Program.Start($"http://127.0.0.1:{port}/");
            Global.Configuration = new ConfigurationBuilder().SetBasePath(AppContext.BaseDirectory).AddJsonFile("appsettings.json")
                .AddInMemoryCollection(new Dictionary<string, string> { ["Oem:SSO"] = $"http://127.0.0.1:{port}", ["Oem:OSSPath"] = $"http://127.0.0.1:{port}/oss/" }).Build();
            Global.DeviceInfo = new DeviceInfo { DeviceId = "test-device" };
            PosInfo.Version = new Version(1, 0, 0, 0);
            return server;
        }

        /// <summary>The login request as the login view model sends it: the password MD5-hashed, then RSA-encrypted with the login key.</summary>
        internal static LoginRequest Request(string password) =>
            new LoginRequest { userName = "cashier01", password = RsaUtil.EncryptBase64(Md5Util.Md5(password, false), OemParameters.LOGIN_RSA_KEY), loginType = "1" };
    }
}
