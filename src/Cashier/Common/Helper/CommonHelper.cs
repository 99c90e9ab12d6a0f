/*
 * Converts a GDI+ System.Drawing.Bitmap into a WPF ImageSource by way of an HBITMAP handle. The
 * image is kept at its own size or scaled to a requested size. The handle is freed afterwards
 * through the gdi32 DeleteObject import.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cashier.Common.Helper
{
    public class CommonHelper
    {
        /// <summary>
        /// 将Bitmap转换成System.Windows.Media.ImageSource对象
        /// </summary>
        /// <param name="bitmap">Bitmap对象</param>
        /// <param name="width">宽</param>
        /// <param name="height">高</param>
        public static ImageSource BitmapToBitmapSource(System.Drawing.Bitmap bitmap, int width, int height)
        {
            // GetHbitmap creates a new GDI bitmap on each call that the caller owns; it has to be
            // released with DeleteObject or GDI handles accumulate.
            IntPtr bitmapHandle = bitmap.GetHbitmap();
            // Scales the resulting source to width by height pixels instead of the bitmap's own
            // size.
            BitmapSizeOptions bitmapSizeOptions = BitmapSizeOptions.FromWidthAndHeight(width, height);
            ImageSource result = Imaging.CreateBitmapSourceFromHBitmap(bitmapHandle, IntPtr.Zero, Int32Rect.Empty, bitmapSizeOptions);
            // The handle is freed right after the ImageSource is created, so the returned object
            // is the only thing the caller keeps.
            DeleteObject(bitmapHandle);
            return result;
        }

        /// <summary>
        /// 将Bitmap转换成System.Windows.Media.ImageSource对象
        /// </summary>
        /// <param name="bitmap">Bitmap对象</param>
        public static ImageSource BitmapToBitmapSource(System.Drawing.Bitmap bitmap)
        {

            IntPtr bitmapHandle = bitmap.GetHbitmap();
            // Empty options keep the bitmap's own dimensions.
            ImageSource result = Imaging.CreateBitmapSourceFromHBitmap(bitmapHandle, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(bitmapHandle);
            return result;
        }

        /// <summary>
        /// Frees a GDI object handle; neither caller reads the bool result.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);
    }
}
