/*
 * Renders text as a QR code for WPF. QRCoder draws a GDI+ bitmap, which is re-encoded as PNG into
 * a BitmapImage.
 */
using QRCoder;
using System.Drawing;
using System.IO;
using System.Windows.Media.TextFormatting;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cashier.Infrastructure.Helper
{
    public class QrCoderHelper
    {
        public static BitmapImage GenerateQRCode(string text)
        {
            using (var qrGenerator = new QRCodeGenerator())
            using (var qrCodeData = qrGenerator.CreateQrCode(text, QRCodeGenerator.ECCLevel.Q))
            using (var qrCode = new QRCode(qrCodeData))
            using (var qrCodeImage = qrCode.GetGraphic(20, System.Drawing.Color.Black, System.Drawing.Color.White, false))
            {
                return BitmapToBitmapImage(qrCodeImage);
            }
        }
        private static BitmapImage BitmapToBitmapImage(Bitmap bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = stream;
                // OnLoad decodes the image during EndInit, so the MemoryStream can be disposed
                // when the using block ends.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                return bitmapImage;
            }
        }
    }
}
