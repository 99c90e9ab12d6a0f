using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cashier.Common.Util
{
    /// <summary>
    /// 文件与目录的常用操作；相对路径按程序目录或本地数据目录解析
    /// </summary>
    public static class FileUtil
    {
        /// <summary>
        /// 程序目录下的路径，如 GetAppAbsolutePath("data\\upgrade")
        /// </summary>
        public static string GetAppAbsolutePath(params string[] paths)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine(paths));
        }

        /// <summary>
        /// 本地数据目录（Global.LocalAppDataPath）下的路径
        /// </summary>
        public static string GetAppDataPath(string path)
        {
            return Path.Combine(Global.Global.LocalAppDataPath, path);
        }

        /// <summary>
        /// 目录不存在时创建
        /// </summary>
        public static void EnsureDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        public static bool NotExists(string fileName)
        {
            return !File.Exists(fileName);
        }

        /// <summary>
        /// 文件大小（字节）
        /// </summary>
        public static long GetFileSize(string fileName)
        {
            return new FileInfo(fileName).Length;
        }

        public static byte[] ReadFileBytes(string fileName)
        {
            return File.ReadAllBytes(fileName);
        }

        public static string ReadText(string fileName)
        {
            return File.ReadAllText(fileName);
        }

        /// <summary>
        /// 文件存在时删除
        /// </summary>
        public static void DeleteFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// 按图片路径（文件或 pack 地址）读取图片源；读完即释放文件，可跨线程使用
        /// </summary>
        public static ImageSource CreateImageFromFile(string filePath)
        {
            var image = new BitmapImage();
            image.BeginInit();
            image.UriSource = new Uri(filePath, UriKind.RelativeOrAbsolute);
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            image.Freeze();
            return image;
        }
    }
}
