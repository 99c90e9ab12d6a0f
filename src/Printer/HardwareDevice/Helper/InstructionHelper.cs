/*
 * Converts a bitmap into a packed raster with one bit per pixel, row by row, eight pixels per
 * byte, with the leftmost pixel in the most significant bit. TSPL.Bitmap uses it to build BITMAP
 * payloads.
 */
using System;
using System.Drawing;
using System.Text;

namespace Printer.HardwareDevice.Helper
{
    public static class InstructionHelper
    {
        /// <summary>
        /// 标记为表示一个字节的位的数量；即当前系统中一个字节有让少个位
        /// </summary>
        private const int ByteWidth = 8;

        /// <summary>
        /// 将位图转成黑白二进制数据
        /// </summary>
        /// <param name="bitPrintMarkedWithOne">指定生成的黑白二进制数据中，是否将需打印的位标记为1；true表示要打印的位标记为1(若二进制低位位于左侧时从右往左读取正好是文字的本来样子)</param>
        public static void ConvertBitmapToMonochromaticColorBytes(Bitmap bitmap, bool bitPrintMarkedWithOne, out int widthInBytes, out byte[] bytes)
        {
            // Width is rounded up to whole bytes. A 10-pixel-wide image gives 2 bytes per row, and
            // the last byte holds pixels 8 and 9 followed by six padding bits marked not-printed.
            widthInBytes = (int)Math.Ceiling((double)bitmap.Width / ByteWidth);// 需要多少个字节才能累加出bitmap的宽度
            var byteCountForBitmap = widthInBytes * bitmap.Height;//要展示bitmap需要的字节数；ps：与字符编码没有关系
            bytes = new byte[byteCountForBitmap];
            var byteIndex = 0;

            //真 黑色判定值
            var criterionValue = 180;

            string printIdentity;
            string notPrintIdentity;
            if (bitPrintMarkedWithOne)
            {
                printIdentity = "1";
                notPrintIdentity = "0";
            }
            else
            {
                printIdentity = "0";
                notPrintIdentity = "1";
            }

            for (var row = 0; row < bitmap.Height; row++)
            {
                for (var byteCol = 0; byteCol < widthInBytes; byteCol++)
                {
                    // The leading "0" makes a nine-character binary string. It adds nothing to the
                    // value, and the first pixel appended lands in the high bit.
                    var bitsBuilder = new StringBuilder("0");
                    for (byte bitShiftCount = 0; bitShiftCount < ByteWidth; bitShiftCount++)
                    {
                        var col = byteCol * ByteWidth + bitShiftCount;
                        //判断是否有效的坐标
                        if (col >= bitmap.Width)
                        {
                            bitsBuilder.Append(notPrintIdentity);
                            continue;
                        }
                        var pixelInBmp = bitmap.GetPixel(col, row);
                        // A pixel is left unprinted only when R+G+B exceeds 540, so mid-gray
                        // (180,180,180), which sums to exactly 540, is printed. Alpha is ignored.
                        if (pixelInBmp.R + pixelInBmp.G + pixelInBmp.B > criterionValue * 3)//这种条件设置导致文字细节不是很清晰
                        {
                            bitsBuilder.Append(notPrintIdentity);
                        }
                        else
                        {
                            bitsBuilder.Append(printIdentity);
                        }
                    }
                    var bitsData = Convert.ToByte(bitsBuilder.ToString(), 2);
                    bytes[byteIndex++] = bitsData;
                }
            }
        }
    }
}
