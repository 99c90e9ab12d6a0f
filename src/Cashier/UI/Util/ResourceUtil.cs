/*
 * Builds WPF image sources and pack URIs for the application's resources and local files.
 * BuilditmapImage loads a rooted path through an in-memory copy and treats any other string as a
 * URI. It returns null on failure and deletes a local file that fails with NotSupportedException.
 * BuildLogoBitmapImage uses it to prefer a logo.ico beside the program over the image it is given.
 */
using NLog;
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cashier.UI.Util
{
    public static class ResourceUtil
    {
        private static readonly Logger s_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 映射一个绝对路径，适用于dll中的资源
        /// </summary>
        /// <param name="relativePath">相对路径(不带/开头，用/分割路径)</param>
        public static string MapResourcePackUri(string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath)) return "";
            return "pack://application:,,,/Cashier;component/" + relativePath.TrimStart('/');
        }

        public static BitmapImage? BuilditmapImage(string uri)
        {
            if (string.IsNullOrEmpty(uri)) return null;

            BitmapImage? img = null;
            try
            {
                // A rooted path is read fully into memory, and the file stream is closed before
                // decoding, so the image does not keep the file open. Any other string must be an
                // absolute URI; otherwise the Uri constructor throws and null is returned.
                if (Path.IsPathRooted(uri))
                {
                    //这是个本地的文件
                    byte[] buffer = ReadFileBytes(uri);
                    img = new BitmapImage();
                    img.BeginInit();
                    img.StreamSource = new MemoryStream(buffer);
                    img.EndInit();
                }
                else
                {
                    img = new BitmapImage(new Uri(uri));
                }
            }
            catch (Exception e)
            {
                //图片已损坏，删除
                if (e is NotSupportedException)
                {
                    // Only a NotSupportedException leads to deletion, and DeleteFile removes only
                    // a file that exists. A failing URI that is not a file path deletes nothing.
                    DeleteFile(uri);
                    if (s_logger.IsDebugEnabled)
                    {
                        s_logger.Debug($"由于图片已损坏，删除图片[{uri}]");
                    }
                }

                s_logger.Error(e, "显示图片出错，原始地址：" + uri + ", 缓存地址：" + uri);
            }
            return img;
        }

        /// <summary>
        /// 删除图片缓存文件
        /// </summary>
        /// <param name="fileName"></param>
        private static void DeleteFile(string fileName)
        {
            try
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    return;
                }
                if (!File.Exists(fileName))
                {
                    return;
                }
                File.Delete(fileName);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 读取指定文件的Byte数组
        /// </summary>
        /// <param name="fileName">文件的绝对路径</param>
        /// <returns>文件内容的Byte数组</returns>
        private static byte[] ReadFileBytes(string fileName)
        {
            using FileStream fs = new(fileName, FileMode.Open, FileAccess.Read);
            var byteArray = new byte[fs.Length];
            fs.Read(byteArray, 0, (int)fs.Length);
            return byteArray;
        }

        /// <summary>
        /// 使用程序目录下的logo，如果不存在则获取原始的ImageSource<br/>
        /// 增加这个方法的目的是为了可以自定义替换图标，不用重启应用
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static ImageSource BuildLogoBitmapImage(ImageSource source)
        {
            // The file is checked on every call, so a replaced logo.ico is picked up by the next
            // call. When the file exists but cannot be decoded, the result is null, not source.
            string iconPath = GetAppAbsolutePath("logo.ico");
            if (File.Exists(iconPath))
            {
                return BuilditmapImage(iconPath);
            }
            else
            {
                return source;
            }
        }

        private static string GetAppAbsolutePath(string relativePath)
        {
            // Leading slashes and backslashes are trimmed because Path.Combine returns a rooted
            // second argument unchanged. Without trimming, "/logo.ico" would drop the base
            // directory.
            if (string.IsNullOrWhiteSpace(relativePath)) return "";
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, TrimPath(relativePath));
        }
        private static string TrimPath(string relativePath) => relativePath!.TrimStart('/', '\\');
    }
}
