/*
 * Loads an image file into a frozen BitmapImage.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Scales.Main.Common
{
    public static class FileUtil
    {
        #region 方法

        /// <summary>
        /// 根据图片路径读取到图片源
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static ImageSource CreateImageFromFile(string filePath)
        {
            var imgvalue = new BitmapImage();
            imgvalue.BeginInit();
            imgvalue.UriSource = new Uri(filePath, UriKind.RelativeOrAbsolute);
            // OnLoad reads the whole file during EndInit, so the image does not keep the file open
            // afterwards, and a missing or unreadable file fails at that call.
            imgvalue.CacheOption = BitmapCacheOption.OnLoad;
            imgvalue.EndInit();
            // Freezing makes the image immutable and usable from threads other than the one that
            // created it.
            imgvalue.Freeze();
            return imgvalue;
        }
        #endregion
    }
}
