/*
 * Turns a media URL into a local file path for display, caching remote files on disk under the
 * application's base directory. Each public entry point first runs FilterUrl, then
 * ExtractLocalPath, and only then GetCacheOrRemoteCore. The first two hand back "" or a local or
 * pack path already embedded in the URL. The core step hashes the URL into a cache file name
 * through MapCacheUri. If that file is missing, it starts a download that is not awaited. So the
 * first call for a URL returns before the file exists, and a later call finds it on disk.
 */
using NLog;
using Shared.Util.Security;
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;
using Cashier.Common.Http;

namespace Cashier.Common.Util
{
    /// <summary>
    /// 资源缓存管理
    /// </summary>
    public static class MediaCache
    {
        private const char Slash = '/';

        /// <summary>
        /// Relative to AppDomain base directory; MapCacheUri uses it only when the caller passes no
        /// custom folder.
        /// </summary>
        public const string CachePath = @"cache\media";

        private readonly static Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 如果没缓存则加载资源(后台加载文件流),不等待缓存,返回远程访问Uri
        /// </summary>
        /// <param name="remoteUrl"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetCacheOrRemote(string remoteUrl, string path = "")
        {
            if (!FilterUrl(remoteUrl))
            {
                return "";
            }

            var localPath = ExtractLocalPath(remoteUrl);
            if (!string.IsNullOrEmpty(localPath))
            {
                // alipay-app 【DANGER】
                // 如果远程路径包含本地路径生成的路径，那么直接使用本地地址
                return localPath;
            }

            // Passes async=true with forceCache=false, so an uncached URL yields the remote URL
            // while the file downloads in the background.
            return GetCacheOrRemoteCore(remoteUrl, false, true, path);
        }

        /// <summary>
        /// 强制开启缓存策略
        /// </summary>
        /// <param name="remoteUrl"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetCacheUrl(string remoteUrl, string path = "")
        {
            if (!FilterUrl(remoteUrl))
            {
                return "";
            }

            var localPath = ExtractLocalPath(remoteUrl);
            if (!string.IsNullOrEmpty(localPath))
            {
                // alipay-app 【DANGER】
                // 如果远程路径包含本地路径生成的路径，那么直接使用本地地址
                return localPath;
            }

            // With async=false the core still starts the download without waiting, but returns the
            // local cache path, which may not exist yet.
            return GetCacheOrRemoteCore(remoteUrl, false, false, path);
        }

        /// <summary>
        /// 返回本地缓存地址，未缓存时后台加载并返回远程地址
        /// </summary>
        /// <param name="remoteUrl"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetCacheWaiting(string remoteUrl, string path = "")
        {
            if (!FilterUrl(remoteUrl))
            {
                return "";
            }

            var localPath = ExtractLocalPath(remoteUrl);
            if (!string.IsNullOrEmpty(localPath))
            {
                // alipay-app 【DANGER】
                // 如果远程路径包含本地路径生成的路径，那么直接使用本地地址
                return localPath;
            }

            // Same arguments as GetCacheOrRemote, so both return the same result for the same
            // input.
            return GetCacheOrRemoteCore(remoteUrl, false, true, path);
        }

        /// <summary>
        /// 检查并提取URL中是否包含本地路径生成的地址
        /// </summary>
        /// <param name="url">原始URL</param>
        /// <returns>如果发现本地路径生成的地址则返回提取后的本地路径，否则返回空字符串</returns>
        private static string ExtractLocalPath(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }

            // 检查是否以本地路径格式开头（如 d:\xx\xx xx.webp）
            if (Regex.IsMatch(url, @"^[A-Za-z]:\\") || (url.Length >= 3 && url.Substring(1, 2) == @":\"))
            {
                // 直接返回本地路径
                return System.IO.Path.GetFullPath(url);
            }
            else if (url.StartsWith("pack://"))
            {
                // A leading pack URI is returned as is; the branch above resolves a leading drive
                // path such as d:\a\b.webp through GetFullPath.
                return url;
            }

            // 匹配前端拼接的本地路径生成的链接
            Match match = Regex.Match(url, @"(https?://[^/]+/)([A-Za-z]:/.+)");
            if (match.Success && match.Groups.Count > 2)
            {
                // 找到本地路径，直接返回该路径
                return System.IO.Path.GetFullPath(Uri.UnescapeDataString(match.Groups[2].Value));
            }

            // 检查是否以本地路径格式开头（Program Files[Custom/x32/x64]），另一种情况（直接访问的本地Program Files路径地址）
            Match programFilesMatch = Regex.Match(url, @"(https?://[^/]+/)([A-Za-z]:/Program\s*Files[^/]*/.+)");
            if (programFilesMatch.Success && programFilesMatch.Groups.Count > 2)
            {
                return System.IO.Path.GetFullPath(programFilesMatch.Groups[2].Value);
            }

            // 额外情况（比如URL编码的），如果直接输入路径，会被多次编码的情况存在
            Match encodedProgramFilesMatch = Regex.Match(url, @"(https?://[^/]+/)([A-Za-z]:/Program%20Files[^/]*/.+)");
            if (encodedProgramFilesMatch.Success && encodedProgramFilesMatch.Groups.Count > 2)
            {
                return System.IO.Path.GetFullPath(Uri.UnescapeDataString(encodedProgramFilesMatch.Groups[2].Value));
            }

            // alipay-app 【DANGER】
            // 【目前路径读取方式，非cache/media目录默认值（pack/UI/default.png），均是走如下格式的Url获取路径，二次加载图片使用pack://格式的路径】
            Match packUriMatch = Regex.Match(url, @"(https?://[^/]+/)(pack://.+)");
            if (packUriMatch.Success && packUriMatch.Groups.Count > 2)
            {
                // 找到pack格式的路径，直接返回该路径
                return packUriMatch.Groups[2].Value;
            }

            // 没有匹配到本地路径格式，返回空字符
            return string.Empty;
        }

        /// <summary>
        /// 过滤无用的URL
        /// alipay-app 【DANGER】
        /// 如果Url包含了本地Windows路径，那么表明这个本地路径已经在传入之前拼接过，直接本地读取
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private static bool FilterUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                // Empty input passes here; the later empty checks then produce "".
                return true;
            }

            try
            {
                // 检查URL是否是前端拼接的本地路径生成的链接
                Match match = Regex.Match(url, @"(https?://[^/]+/)([A-Za-z]:\\.+)");
                // Only the backslash form after a host is rejected; the forward-slash form is
                // resolved to a local path by ExtractLocalPath instead.
                if (match.Success && match.Groups.Count > 2)
                {
                    // 找到本地路径，表明这个URL是前端拼接的本地路径生成的链接，过滤掉
                    return false;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"过滤无用的URL失败：{ex.Message}");
                // A regex failure is logged and treated like a filtered URL, so callers return "".
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获取资源文件或远程访问路径
        /// 1. 存在缓存文件返回本地访问地址
        /// 2. 本地不存在返回前端调用的地址
        /// </summary>
        /// <param name="remoteUrl"></param>
        /// <param name="forceCache">强制本地缓存</param>
        /// <param name="async">异步策略：下载文件Task</param>
        /// <param name="path"></param>
        /// <returns></returns>
        private static string GetCacheOrRemoteCore(string remoteUrl, bool forceCache, bool async, string path = "")
        {
            if (string.IsNullOrEmpty(remoteUrl))
            {
                return "";
            }
            // Besides building the path, this creates the cache folder if it is missing.
            var localPath = MapCacheUri(remoteUrl, path);
            if (System.IO.File.Exists(localPath))
            {
                return localPath;
            }

            if (async)
            {
                // Not awaited: control returns at the download's first await, so the file usually
                // does not exist yet when this method returns.
                DownLoadImageAsync(remoteUrl, localPath);
                //只有3种情况返回本地路径:强制本地缓存(不等远程加载完),目录本来就存在,本地已下载
                //其它情况返回远程Uri
                if (forceCache)
                {
                    return localPath;
                }
                return remoteUrl;

            }
            DownLoadImageAsync(remoteUrl, localPath);

            return localPath;
        }

        /// <summary>
        /// 异步下载文件
        /// </summary>
        /// <param name="imageUrl">文件地址</param>
        /// <param name="savePath">保存文件的物理地址，包含文件名</param>
        private static async void DownLoadImageAsync(string imageUrl, string savePath)
        {
            // Five-minute timeout and no cancellation. ConfigureAwait(false) keeps the
            // continuation off the caller's context.
            await MiveDorHttpClient.DownloadAsync(imageUrl, savePath, TimeSpan.FromMinutes(5), default(CancellationToken), null).ConfigureAwait(false);
        }

        /// <summary>
        /// 映射缓存文件的磁盘目录地址与文件名
        /// </summary>
        /// <param name="remoteUrl"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        private static string MapCacheUri(string remoteUrl, string path = "")
        {
            if (string.IsNullOrEmpty(remoteUrl))
            {
                return "";
            }
            //缓存文件名称

            var fileName = Md5Helper.Md5(remoteUrl);
            //远程Url后缀名,如.png
            var ext = System.IO.Path.GetExtension(GetFileName(remoteUrl));
            if (!string.IsNullOrEmpty(ext))
            {
                fileName += ext;
            }
            var appPath = AppDomain.CurrentDomain.BaseDirectory;
            var cacheDir = System.IO.Path.Combine(appPath, CachePath);
            if (!string.IsNullOrEmpty(path))
            {
                // The custom folder is combined with the app directory, not with CachePath; a
                // rooted path replaces the app directory entirely.
                cacheDir = System.IO.Path.Combine(appPath, path);
            }
            // Checked on every call, so a deleted cache folder is recreated before the path is
            // returned.
            if (!System.IO.Directory.Exists(cacheDir))
            {
                System.IO.Directory.CreateDirectory(cacheDir);
            }
            return System.IO.Path.Combine(cacheDir, fileName);
        }

        /// <summary>
        /// 获取文件名，如存在条件参数，则剔除
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetFileName(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                // Unreachable from MapCacheUri, which returns "" for empty input before calling
                // this.
                throw new ArgumentNullException(nameof(url));
            }
            //判断是否存在条件参数
            var index = url.IndexOf("?");
            // The query is cut first so that slashes inside it do not count as the last path
            // separator.
            if (index != -1)
            {
                url = url.Substring(0, index);
            }
            var lastSlash = url.LastIndexOf(Slash);
            if (lastSlash > -1)
            {
                return url.Substring(lastSlash + 1);
            }
            // With no slash there is no file name, so MapCacheUri appends no extension and the
            // cache file is the bare hash.
            return "";
        }
    }
}
