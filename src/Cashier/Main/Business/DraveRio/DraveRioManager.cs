/*
 * Manages the DraveRio guide resource bundle and two bound UI flags. A version number in a text
 * file under DraveRioReSource next to the executable drives the bundle work. GetVersion reads that
 * number and creates the file with the default when it is absent. WriteVersion replaces it,
 * GetVersionPath turns it into a folder name, and ClearVersion deletes every other v* folder.
 * DraveRioCheckVersion first sets the floating-entry flag, then passes these methods to
 * OssResourceUpdater as callbacks. GetDraveRioLevel fetches a growth summary over HTTP, reduces it
 * to a level from 1 to 5, and assigns Level on the UI dispatcher so bindings update.
 */
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Util;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels;
using Cashier.Service.Sys;
using Newtonsoft.Json.Linq;
using NLog;
using Prism.Ioc;
using Prism.Mvvm;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;

namespace Cashier.Main.Business.DraveRio
{
    public class DraveRioManager : BindableBase
    {
        #region 单例
        /// <summary>
        /// Lazy in its default thread-safe mode builds the single instance on first access to
        /// Instance, and the private constructor stops other code from creating more.
        /// </summary>
        private static readonly Lazy<DraveRioManager> _instance =
            new Lazy<DraveRioManager>(() => new DraveRioManager());
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private DraveRioManager() { }
        public static DraveRioManager Instance => _instance.Value;
        #endregion


        #region  AAA 基础信息

        //本地静态资源的版本号
        public const long DRAVERIO_VERSION_DEFAULT = 202609231927;

        //oss上静态资源的版本号filename
        public const string X_OSS_META_MIN_VERSION = "x-oss-meta-version";

        //更目录
        public const string ROOT_FOLDER = "DraveRioReSource";


        //基础路径目录
        public const string WEB_ROOT = "webroot";
        /// <summary>
        /// Together with WEB_ROOT this forms both the OSS object path webroot/ai-draverio-guide.zip
        /// and the subfolders the bundle is extracted into.
        /// </summary>
        public const string AI_DRAVERIO_GUIDE = "ai-draverio-guide";

        //oss上传的url
        public const string DRAVERIO_OSS_URL = "https://resource.example/webroot/ai-draverio-guide.zip";

        /// <summary>
        /// The file sits directly in the base folder, not inside a version folder, so ClearVersion,
        /// which only deletes v* directories, never removes it.
        /// </summary>
        public const string DRAVERIO_VERSION_FILENAME = "draverio_version.txt";
        /// <summary>
        /// Holds the floating-entry setting that CheckDraveRioFloatingEntryVisibility reads and
        /// writes.
        /// </summary>
        private readonly DictionaryService _dictionaryService = new DictionaryService();
        #endregion
        #region  BBB 下載相關
        //下载oss文件的保存路径
        private string DRAVERIO_BASE_PATH = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ROOT_FOLDER);    // 小蓝基础文件位置
        //所有静态资源保存的路径
        private string DRAVERIO_DOWN_CACHE = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Cache", "ai-draverio-guide.zip");

        #endregion

        /// <summary>
        /// ParseDraveRioLevel only yields 1–5, so 0 means GetDraveRioLevel has not assigned a level
        /// yet.
        /// </summary>
        private int _level = 0;  // 小蓝等级

        /// <summary>
        /// The setter returns early on an equal value, so bound views are notified only when the
        /// level actually changes; GetDraveRioLevel is the only writer in this class.
        /// </summary>
        public int Level
        {
            get { return _level; }
            set
            {
                if (_level == value)
                {
                    return;
                }
                SetProperty(ref _level, value);
            }
        }

        /// <summary>
        /// 获取版本文件夹
        /// "v202604211446"
        /// </summary>
        /// <returns></returns>
        public string GetVersionPath()
        {
            // This goes through GetVersion, so a missing version file is created with the default
            // as a side effect; for example, 202609231927 gives v202609231927.
            long version = GetVersion();
            return $"v{version}";


        }

        /// <summary>
        /// 版本化
        /// </summary>
        /// <param name="version"></param>
        public void WriteVersion(long version)
        {
            // Every failure is logged and swallowed, so callers such as GetVersion and the updater
            // get no signal that the file was not written.
            try
            {
                string fileName = Path.Combine(DRAVERIO_BASE_PATH, DRAVERIO_VERSION_FILENAME);
                // 2. 确保目录存在（防止目录未创建导致写入失败）
                string dir = Path.GetDirectoryName(fileName);
                // On first run the DraveRioReSource folder does not exist yet, and this creates
                // it.
                if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }


                // With append set to false the file is truncated, so it holds exactly one line:
                // the number in decimal.
                using (StreamWriter outputFile = new StreamWriter(fileName, false))
                {
                    outputFile.WriteLine(version);
                }
            }
            catch (IOException ioEx)
            {
                // 处理 IO 具体异常：文件被占用、磁盘不足、无权限、路径错误等
                _logger.Error($"写入版本号失败(IO): {ioEx.Message}");
            }
            catch (UnauthorizedAccessException authEx)
            {
                _logger.Error($"写入版本号失败(权限): {authEx.Message}");
            }
            catch (Exception ex)
            {
                // 兜底捕获所有其他异常
                _logger.Error($"写入版本号失败: {ex.Message}");
            }
        }

        public long GetVersion()
        {
            // 拼接文件完整路径（Path.Combine 推荐，自动处理路径分隔符）
            string versionFilePath = Path.Combine(DRAVERIO_BASE_PATH, DRAVERIO_VERSION_FILENAME);

            // 3. 判断文件是否存在，不存在则返回默认版本
            if (!File.Exists(versionFilePath))
            {
                // Seeding the file lets later reads and ClearVersion see the same version; if the
                // write fails, the default is still returned.
                WriteVersion(DRAVERIO_VERSION_DEFAULT);
                return DRAVERIO_VERSION_DEFAULT;
            }

            // 4. 读取并解析文件内容
            try
            {
                // 使用 using 确保流资源自动释放，避免文件被占用
                using (StreamReader inputFile = new StreamReader(versionFilePath))
                {
                    // 逐行读取文件第一行作为版本号
                    string verStr = inputFile.ReadLine();

                    // 安全解析为 long，解析失败则返回默认版本
                    if (long.TryParse(verStr, out long version))
                    {
                        // Only the first line counts; an empty file makes ReadLine return null,
                        // TryParse fails, and the else branch returns the default without
                        // rewriting the file.
                        return version;
                    }
                    else
                    {
                        _logger.Info("读取版本号失败，使用默认版本号");
                        // 文件内容非数字，返回默认 
                        return DRAVERIO_VERSION_DEFAULT;
                    }

                }
            }
            catch (IOException ioEx)
            {
                // 处理 IO 具体异常：文件被占用、磁盘不足、无权限、路径错误等
                _logger.Info($"读取版本号失败(IO): {ioEx.Message}，使用默认版本号");
            }
            catch (UnauthorizedAccessException authEx)
            {
                _logger.Info($"读取版本号失败(权限): {authEx.Message}，使用默认版本号");
            }
            catch (Exception ex)
            {
                // 兜底捕获所有其他异常
                _logger.Info($"读取版本号失败: {ex.Message}，使用默认版本号");
            }

            // 任何读取异常、文件为空、解析失败，都返回默认版本
            return DRAVERIO_VERSION_DEFAULT;
        }

        /// <summary>
        /// 清除旧版本
        /// </summary>
        public void ClearVersion()
        {
            // GetVersion runs first, and when the version file is missing it creates the base
            // folder that GetDirectories below reads.
            long versionFolder = GetVersion();
            var versionFolderName = $"v{versionFolder}";

            // 获取基础路径下所有以 v 开头的目录
            string[] dirs = Directory.GetDirectories(DRAVERIO_BASE_PATH, "v*");
            // Example: with version 202609231927 and folders v202601010000 and v202609231927, only
            // the first is deleted; a failed delete is logged and the loop continues.
            foreach (string dir in dirs)
            {
                string folderName = Path.GetFileName(dir);
                // 只删除非当前版本的目录
                if (folderName != versionFolderName)
                {
                    try
                    {
                        Directory.Delete(dir, true);
                        _logger.Info("删除旧版本目录成功: " + dir);
                    }
                    catch (Exception ex)
                    {
                        _logger.Warn("删除旧版本目录失败: " + dir + ", 错误: " + ex.Message);
                    }
                }
            }

        }

        public async Task DraveRioCheckVersion()
        {
            // This runs before the update, so the overlay flag is set even when the update finds
            // nothing new or throws.
            CheckDraveRioFloatingEntryVisibility();
            // Only an Updated result is logged, and other results end the method quietly;
            // ExtractDirectory is a plain string, so the text v{version} reaches the options
            // unchanged.
            if (await OssResourceUpdater.UpdateAsync(new OssUpdateOptions
            {
                //1️. 基础标识
                Name = "小蓝资源",

                //2️. OSS 信息
                OssRelativePath = $"{WEB_ROOT}/{AI_DRAVERIO_GUIDE}.zip",

                //3️. 路径
                DownloadCachePath = DRAVERIO_DOWN_CACHE,
                ExtractDirectory = Path.Combine(DRAVERIO_BASE_PATH, "v{version}", WEB_ROOT, AI_DRAVERIO_GUIDE),

                //5️. 版本逻辑
                GetLocalVersion = GetVersion,
                SaveLocalVersion = WriteVersion,

                //6️. 更新后的清理（旧版本+旧资源）
                AfterUpdated = async () =>
                {
                    // After 600 ms ClearVersion keeps only the folder matching whatever version
                    // the file holds at that moment.
                    await Task.Delay(600);
                    ClearVersion();
                }

            }) == OssUpdateResult.Updated)
            {
                _logger.Info("小蓝资源更新完成");
            }

        }

        #region 检查小蓝等级


        /// <summary>
        /// 解析小蓝等级
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        private int ParseDraveRioLevel(string json)
        {
            // Blank input, a missing field or any parse exception yields 1, so callers always get
            // a value from 1 to 5.
            try
            {
                if (string.IsNullOrWhiteSpace(json))
                {
                    return 1;
                }
                var root = JObject.Parse(json);
                // A missing data.currentLevel makes SelectToken return null and the cast gives
                // null, which the next check handles; a numeric token is converted to its text.
                string currentLevel = (string)root.SelectToken("data.currentLevel")!;

                if (string.IsNullOrWhiteSpace(currentLevel))
                {
                    return 1;
                }
                // Every non-digit is stripped before parsing: Lv3 gives 3, Lv12 gives 12 clamped
                // to 5, and V0 gives 0 clamped to 1; text with no digits, or a digit run too long
                // for int, fails to parse and falls back to 1.
                int parsedLevel = int.TryParse(
                    System.Text.RegularExpressions.Regex.Replace(currentLevel, "[^0-9]", ""),
                    out int result) ? result : 1;
                return Math.Clamp(parsedLevel, 1, 5);
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "小蓝等级解析失败，使用默认等级1");
                return 1;
            }
        }


        /// <summary>
        /// 获取小蓝等级
        /// </summary>
        /// <returns></returns>
        public async Task GetDraveRioLevel()
        {
            // 🔥 获取接口返回的JSON
            string userLevelJson = await GetGrowthSummaryAsync(Global.UserInfo.loginToken);

            // 🔥 等级解析
            int level = ParseDraveRioLevel(userLevelJson);

            // 🔥 回到UI线程赋值，绑定界面动态变化
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Invoke runs the assignment on the dispatcher thread whatever thread this method
                // resumed on; because GetGrowthSummaryAsync returns an empty string on any
                // failure, a failed request still sets Level to 1.
                this.Level = level;
            });
        }

        #endregion


        public void CloseDraveRioDrainageView(IContainerProvider containerProvider)
        {
            // The view is closed in its region first, and then MainVis on the shell view model is
            // set back to true.
            containerProvider.Resolve<NavManager>().CloseNavMaskHostRegion("DraveRioRegion", "DraveRioDrainageView", false);

            //关闭弹窗后，重新显示商品列表
            containerProvider.Resolve<ShellViewModel>().MainVis = true;
        }
        /// <summary>
        /// 获取小蓝成长信息
        /// </summary>
        /// <returns></returns>

        public async Task<string> GetGrowthSummaryAsync(string token)
        {
            try
            {
                // This is the default endpoint; when the LxManage config value is set, the
                // relative path is joined onto that base by UrlHelper.CreateUrl instead.
                string url = "https://manage.example/api/client/growth/summary";
                var manageBaseUrl = ConfigUtils.GetConfig("LxManage");
                if (!string.IsNullOrWhiteSpace(manageBaseUrl))
                {
                    url = Common.Share.UrlHelper.CreateUrl(manageBaseUrl, "client/growth/summary");
                }
                using var request = new HttpRequestMessage(HttpMethod.Get, url);
                // The token is the whole Authorization value with no scheme prefix, and
                // TryAddWithoutValidation accepts it without header-format checks.
                request.Headers.TryAddWithoutValidation("Authorization", token);
                request.Headers.Accept.ParseAdd("application/json, text/plain, */*");


                _logger.Info("[小蓝请求] {Method} {Url}", request.Method, request.RequestUri);

                var sw = Stopwatch.StartNew();

                using HttpResponseMessage response = await Common.Http.MiveDorHttpClient.HttpClient
                    .SendAsync(request)
                    .ConfigureAwait(false);

                sw.Stop();

                // The body is read before the status check so that both the success and the
                // failure log carry it.
                string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    _logger.Info(
                        "[小蓝响应] {StatusCode} | 耗时: {Elapsed}ms | Body: {Body}",
                        (int)response.StatusCode,
                        sw.ElapsedMilliseconds,
                        body
                    );
                }
                else
                {
                    _logger.Warn(
                        "[小蓝响应失败] {StatusCode} | 耗时: {Elapsed}ms | Body: {Body}",
                        (int)response.StatusCode,
                        sw.ElapsedMilliseconds,
                        body
                    );
                }

                if (!response.IsSuccessStatusCode)
                {
                    // The exception only serves to reach the catch below, which logs it and
                    // returns an empty string, so callers see every HTTP or network failure as an
                    // empty result.
                    throw new Exception(
                        $"小蓝请求失败: {(int)response.StatusCode} {response.StatusCode}, body: {body}"
                    );
                }

                return body;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "小蓝请求异常");
                return string.Empty;
            }
        }

        #region 小蓝 IsOverlayWindow
        private bool isOverlayWindow;

        /// <summary>
        /// Bound flag for the floating entry; like Level, it notifies only on a real change.
        /// </summary>
        public bool IsOverlayWindow
        {
            get => isOverlayWindow;
            set
            {
                if (isOverlayWindow == value)
                {
                    return;
                }
                SetProperty(ref isOverlayWindow, value);
            }
        }

        public void CheckDraveRioFloatingEntryVisibility()
        {
            // A blank or missing setting counts as enabled and is saved as 1 under the same key;
            // any value other than 1 leaves IsOverlayWindow as it was, so this method never sets
            // it to false.
            var entryEnabledValue = _dictionaryService.GetConfigValue("IsDraveRioFloatingEntryEnabled ");
            if (string.IsNullOrWhiteSpace(entryEnabledValue))
            {
                _dictionaryService.SaveConfig("IsDraveRioFloatingEntryEnabled ", "1");

                IsOverlayWindow = true;
            }
            else
            {
                if (entryEnabledValue == "1")
                    IsOverlayWindow = true;
            }
        }
        #endregion
    }
}
