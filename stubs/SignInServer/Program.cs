// Stand-in for the product's sign-in service, which is not part of this source. A sign-in service is
// not rebuilt: this plain HttpListener on this machine answers only what the program's login and its
// first data download ask, so the program's own code can run. It signs in any account with a password
// as the one store and terminal of signin-store.json (beside it) and hands out fresh tokens; the device
// stays not activated and gets no expiry date. The account's permission list (its role), the store's pay
// methods and its receipt template come from signin-store.json, its goods files from product/ beside it
// (GoodsFile), the other downloaded lists are empty, and anything else is 404.
// The password arrives MD5-hashed and RSA-encrypted with appsettings' LOGIN_RSA_KEY; signin-private.pem
// is its private half, made for this stand-in.
// Start: dotnet run --project stubs/SignInServer [-- http://127.0.0.1:8080/]
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SignInServer;

public static class Program
{
    /// <summary>Tokens handed out by this run, with the account they were given to.</summary>
    private static readonly ConcurrentDictionary<string, string> Tokens = new();

    public static void Main(string[] args)
    {
        using var listener = Start(args.Length > 0 ? args[0] : "http://127.0.0.1:8080/");
        Console.WriteLine("Sign-in stand-in at " + string.Join(", ", listener.Prefixes) + " (Ctrl+C stops it)");
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Answers at the prefix (ending in "/") until the listener is closed.</summary>
    public static HttpListener Start(string prefix)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        _ = Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return; // closed
                }
                _ = Task.Run(() => Answer(context));
            }
        });
        return listener;
    }

    private static void Answer(HttpListenerContext context)
    {
        var request = context.Request;
        var body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
        var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "signin-store.json")));
        var token = request.Headers["Authorization"];
        if (GoodsFile(context, data["store"]))
        {
            return;
        }
        object answer = request.Url.AbsolutePath switch
        {
            "/saas/login" => Login(string.IsNullOrEmpty(body) ? null : JsonNode.Parse(body), data["store"], request.Url),
            "/saas/logout" => new { code = "0", msg = Tokens.TryRemove(token ?? "", out _) ? "ok" : "not signed in" },
            "/saas/refreshJwt" => token != null && Tokens.TryRemove(token, out var account)
                ? new { code = "0", msg = "ok", data = NewToken(account) }
                : new { code = "1006", msg = "This token was not given here; sign in again.", data = (string)null },
            "/open/pay/master/pay/getPayMasterList" => new { success = true, code = "0", msg = "ok", data = data["payMethods"] },
            "/saas/permissionList" => token != null && Tokens.ContainsKey(token)
                ? new { code = "0", msg = "ok", data = data["permissions"] }
                : new { code = "1006", msg = "This token was not given here; sign in again.", data = (JsonNode)null },
            "/open/template/print/list" => new { success = true, code = "0", msg = "ok", data = data["printTemplates"] },
            "/open/template/print/getSystemTemplate" => new { success = true, code = "0", msg = "ok", data = Array.Empty<object>() },
            "/store/incremental/download/list" or "/system/setting/incremental/upload/list" or "/system/viceScreen/incremental/uploadAdInfo" =>
                new { code = 200, msg = "ok", data = Array.Empty<object>(), pageNum = int.TryParse(request.QueryString["pageNum"], out var page) ? page : 1, pageSize = int.TryParse(request.QueryString["pageSize"], out var size) ? size : 0, total = 0, pages = 0 },
            _ => null
        };
        var response = context.Response;
        if (answer == null)
        {
            response.StatusCode = 404;
        }
        else
        {
            response.ContentType = "application/json; charset=utf-8";
            response.OutputStream.Write(JsonSerializer.SerializeToUtf8Bytes(answer));
        }
        Console.WriteLine($"{request.HttpMethod} {request.Url.PathAndQuery} -> {response.StatusCode}");
        response.Close();
    }

    /// <summary>
    /// The store's goods file product/{Module}.csv beside the stand-in, where ProductDownloadService looks for it:
    /// {OSS path}{md5_16(tenantId)}/{md5_16(storeId)}/product/{Module}.csv, by GET, and its version headers by HEAD.
    /// False for any other request, and for a module with no file, which is then 404.
    /// </summary>
    private static bool GoodsFile(HttpListenerContext context, JsonNode store)
    {
        var request = context.Request;
        var name = Path.GetFileName(request.Url.AbsolutePath);
        var file = Path.Combine(AppContext.BaseDirectory, "product", name);
        if (!request.Url.AbsolutePath.EndsWith($"/{Md5_16(store["tenantId"])}/{Md5_16(store["storeId"])}/product/{name}") || !File.Exists(file))
        {
            return false;
        }
        var response = context.Response;
        // The files are the store's goods as of this hour; the program reads ProductInventory.csv's latest version as its hour.
        var version = DateTime.Now.ToString("yyyyMMddHH");
        response.Headers["x-oss-meta-min-version"] = version;
        response.Headers["x-oss-meta-latest-version"] = version;
        if (request.HttpMethod != "HEAD")
        {
            response.ContentType = "text/csv; charset=utf-8";
            response.OutputStream.Write(File.ReadAllBytes(file));
        }
        Console.WriteLine($"{request.HttpMethod} {request.Url.PathAndQuery} -> {response.StatusCode}");
        response.Close();
        return true;
    }

    /// <summary>The 16-character MD5 the program's paths use: characters 9 to 24 of the lower-case hex MD5.</summary>
    private static string Md5_16(JsonNode id) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(id.ToString())), 4, 8).ToLowerInvariant();

    /// <summary>The signed-in user: the account given, its id, the one store and terminal, fresh tokens.</summary>
    private static object Login(JsonNode request, JsonNode store, Uri self)
    {
        var account = (string)request?["userName"];
        if (string.IsNullOrWhiteSpace(account))
        {
            return new { code = "1", msg = "The account is empty." };
        }
        var passwordMd5 = Decrypt((string)request["password"]);
        if (passwordMd5 == null)
        {
            return new { code = "1", msg = "The password cannot be read with this service's key." };
        }
        if (string.Equals(passwordMd5, Convert.ToHexString(MD5.HashData(Array.Empty<byte>())), StringComparison.OrdinalIgnoreCase))
        {
            return new { code = "1", msg = "The password is empty." };
        }
        var address = self.GetLeftPart(UriPartial.Authority);
        return new
        {
            code = "0",
            msg = "ok",
            data = new
            {
                accountName = account,
                userId = (BitConverter.ToUInt32(MD5.HashData(Encoding.UTF8.GetBytes(account))) & 0x7FFFFFFF).ToString(),
                merchantNo = store["merchantNo"],
                merchantName = store["merchantName"],
                brandId = store["tenantId"].ToString(),
                storeCode = store["storeCode"],
                storeName = store["storeName"],
                terminalNo = store["terminalNo"],
                loginToken = NewToken(account),
                refreshToken = NewToken(account),
                fcToken = Guid.NewGuid().ToString("N"),
                terminalToken = Guid.NewGuid().ToString("N"),
                // Not activated, and no expiry date: activation and trial stay with the program's own checks.
                activationStatus = 0,
                deviceExpireDate = (string)null,
                user_info = new
                {
                    tenantId = store["tenantId"],
                    tenantCode = store["tenantCode"],
                    tenantName = store["tenantName"],
                    storeId = store["storeId"],
                    storeCode = store["storeCode"],
                    storeName = store["storeName"],
                    posNo = store["posNo"],
                    posToken = Guid.NewGuid().ToString("N")
                },
                // The store's servers are this stand-in too.
                systemData = new { apiUrl = address, homeUrl = address, payUrl = address, marketUrl = address, offlinePayUrl = address, iotHost = self.Host }
            }
        };
    }

    private static string NewToken(string account)
    {
        var token = Guid.NewGuid().ToString("N");
        Tokens[token] = account;
        return token;
    }

    /// <summary>The password's MD5 text, or null when it was not encrypted with this stand-in's key.</summary>
    private static string Decrypt(string base64)
    {
        try
        {
            using var rsa = RSA.Create();
            rsa.ImportFromPem(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "signin-private.pem")));
            return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(base64), RSAEncryptionPadding.Pkcs1));
        }
        catch (Exception)
        {
            return null;
        }
    }
}
