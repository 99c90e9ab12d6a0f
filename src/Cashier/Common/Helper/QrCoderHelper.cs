/*
 * Turns text into a QR code image for WPF. QRCoder builds the code matrix and draws it as a
 * System.Drawing bitmap. That bitmap is re-encoded as PNG into memory and loaded as a BitmapImage.
 */
using QRCoder;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace Cashier.Common.Helper
{
    public class QrCoderHelper
    {
        public static BitmapImage GenerateQRCode(string text)
        {
            using (var qrGenerator = new QRCodeGenerator())
            {
                // ECC level Q adds enough redundancy for the code to be read when part of it is
                // damaged or covered.
                using var qrCodeData = qrGenerator.CreateQrCode(text, QRCodeGenerator.ECCLevel.Q);
                using var qrCode = new QRCode(qrCodeData);
                // Draws 20 pixels per module, black on white, without the quiet-zone border.
                using var bitmap = qrCode.GetGraphic(20, Color.Black, Color.White, false);

                return BitmapToBitmapImage(bitmap);
            }
        }

        private static BitmapImage BitmapToBitmapImage(Bitmap bitmap)
        {
            using (var memoryStream = new MemoryStream())
            {
                bitmap.Save(memoryStream, ImageFormat.Png);
                // Rewinds the stream so BitmapImage reads the PNG from its first byte.
                memoryStream.Position = 0;

                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memoryStream;
                // OnLoad decodes the whole stream during EndInit, which is what lets the stream be
                // disposed when the using block ends.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad; // 立即加载
                bitmapImage.EndInit();

                return bitmapImage;
            }
        }
    }
}
