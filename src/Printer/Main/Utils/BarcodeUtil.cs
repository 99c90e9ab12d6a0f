/*
 * Builds barcode images for printing and preview. Content that passes the EAN-13 check becomes an
 * EAN-13 symbol unless Code128 is forced; everything else becomes Code128. The public generators
 * differ only in measurement unit, module width and output type. All of them go through one
 * internal builder, which configures the Spire.Barcode generator and then crops the surrounding
 * white space down to a border of at most three pixels. The EAN-13 check digit is computed here,
 * and a helper converts a GDI+ Bitmap into a WPF BitmapImage for display.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using Spire.Barcode;
using System.Drawing.Text;
using System.Windows.Media.Imaging;
using Cashier.Common.Util;

namespace Printer.Main.Utils
{
    public static class BarcodeUtil
    {
        public const int Ean13CodeLength = 13;

        /// <summary>
        /// 条码值是否满足EAN13
        /// </summary>
        public static bool IsEAN13(string code)
        {
            // ean13(国际商品条码，13位)
            if (code.IsNullOrEmpty() || ((code.Length != Ean13CodeLength) || !code.IsNumber()))
            {
                return false;
            }
            // Null, empty, a length other than 13, or a failed IsNumber check all return false
            // before the checksum runs. The checksum reads the first 12 characters.
            int checksum = ComputeEAN13Checksum(code);
            // The 13th digit must equal the computed check digit; for example, 1234567890128
            // passes because its first 12 digits give 8.
            return code[code.Length - 1].ToString().ToInt() == checksum;
        }

        /// <summary>
        /// Weights the first 12 digits alternately 1 and 3: evenSum collects indices 0, 2, 4 and so
        /// on, oddSum collects the rest and is tripled. It returns the amount that lifts the total
        /// to the next multiple of 10. For 123456789012 the sums are 26 and 22, 26 + 66 = 92, so
        /// the result is 10 − 2 = 8. Null or empty input returns −1, and input shorter than 12
        /// characters indexes out of range.
        /// </summary>
        public static int ComputeEAN13Checksum(string code)
        {
            if (code.IsNullOrEmpty())
            {
                return -1;
            }
            var evenSum = 0;
            var oddSum = 0;
            for (var i = 0; i < 12; i++)
            {
                var num = code[i].ToString().ToInt();
                if (i % 2 == 0)
                    evenSum += num;
                else
                    oddSum += num;
            }

            var sum = oddSum * 3 + evenSum;

            var result = sum.ToString();
            // Only the last decimal digit of the total matters, and a last digit of 0 gives check
            // digit 0 rather than 10.
            var lastNum = Convert.ToInt32(result.Substring(result.Length - 1, 1));
            // ReSharper disable once ConvertIfStatementToReturnStatement
            if (lastNum != 0) return 10 - lastNum;
            return 0;
        }

        /// <summary>
        /// Encodes the bitmap as PNG into a memory stream and decodes it into a WPF image. OnLoad
        /// caching makes EndInit read the whole stream, so the image stays usable after the using
        /// block disposes the stream. The input bitmap is not disposed here.
        /// </summary>
        private static System.Windows.Media.Imaging.BitmapImage BitmapToBitmapImage(Bitmap bitmap)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                // 将bitmap保存到内存流中
                bitmap.Save(memory, ImageFormat.Png);
                // Save leaves the stream positioned at its end, so it is rewound before the
                // decoder reads it.
                memory.Position = 0;

                // 创建WPF的BitmapImage并设置其源为内存流
                System.Windows.Media.Imaging.BitmapImage bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();

                return bitmapImage;
            }
        }

        /// <summary>
        /// Preview variant: pixel units, a module width of 1 and EAN-13 allowed, returned as a WPF
        /// image.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapImage GeneratePixelBarcodeBitmapImage(string content, int height, bool showBarcodeText = true)
        {
            return BitmapToBitmapImage(GeneratePrintingBarcodeAdaptiveInternal(content, height, showBarcodeText, GraphicsUnit.Pixel, false, X: 1));
        }

        /// <summary>
        /// 生成可以打印的像素Bitmap（符合生成的像素点在实物上也是对应的高度，且添加了白边） 添加EAN13和非EAN13处理
        /// </summary>
        public static Bitmap GeneratePixelBarcode(string content, int height, bool showBarcodeText = true, bool IsCode128=false, float X=1)
        {
            // Pixel units with a module width X chosen by the caller; IsCode128 set to true forces
            // Code128 even for valid EAN-13 content.
            return GeneratePrintingBarcodeAdaptiveInternal(content, height, showBarcodeText, GraphicsUnit.Pixel, IsCode128, X: X);
        }

        /// <summary>
        /// 生成可以打印的点阵Bitmap（符合生成的像素点在实物上也是对应的高度，且添加了白边）
        /// </summary>
        public static Bitmap GeneratePrintingBarcode(string content, int height, bool showBarcodeText = true)
        {
            // Uses the internal builder's defaults: point units, X = 1, EAN-13 allowed.
            return GeneratePrintingBarcodeAdaptiveInternal(content, height, showBarcodeText);
        }

        /// <summary>
        /// 生成可以打印的点阵Bitmap（符合生成的像素点在实物上也是对应的高度，且添加了白边）
        /// </summary>
        /// <param name="content"></param>
        /// <param name="height"></param>
        /// <param name="showBarcodeText"></param>
        /// <param name="graphicsUnit"></param>
        /// <returns></returns>
        private static Bitmap GeneratePrintingBarcodeAdaptiveInternal(string content, int height, bool showBarcodeText = true,
            GraphicsUnit graphicsUnit = GraphicsUnit.Point, bool IsCode128=false,float X=1)
        {
            // 对条码值sheetVM.barcode进行判断：是ean13条码就生成EAN13，不是就生成code128条码
            // 在code128条码上显示条码值，生成的条码图片适当添加左右间距以免扫码报错
            int dpix;
            int imgHeight;
            int barHeight;
            BarCodeType barCodeType;
            int leftMargin;
            int rightMargin;
            // EAN-13 requires both a valid 13-digit code and IsCode128 false. The two symbologies
            // get different resolutions (96 versus 110) and margins (8 versus 5). Both reserve 12
            // extra units of image height below the bars for the text, so a height of 50 gives an
            // image height of 62.
            if (IsEAN13(content) && IsCode128==false)  // ean13(国际商品条码，13位)
            {
                barCodeType = BarCodeType.EAN13;
                dpix = 96;
                barHeight = height;
                imgHeight = barHeight + 12;
                leftMargin = 8;
                rightMargin = 8;
            }
            else
            {
                barCodeType = BarCodeType.Code128;
                dpix = 110;
                barHeight = height;
                imgHeight = barHeight + 12;
                leftMargin = 5;
                rightMargin = 5;
            }

            // The generated image is cast to Bitmap and passed to the trimmer, which disposes it
            // whenever it returns a cropped copy.
            var bitMap = new BarCodeGenerator(new BarcodeSettings()
            {
                Type = barCodeType, // 设置条码类型
                WideNarrowRatio = 1.0f, // 设置条码粗细比
                Data = content, // 设置条码扫描数据
                X = X, // 设置每单元宽度
                DpiX = dpix,  // 设置水平分辨率
                DpiY = dpix, // 设置垂直分辨率
                ShowText = showBarcodeText, // 设置是否显示字符
                ShowTextOnBottom = true, // 设置字符显示于条码下方
                Unit = graphicsUnit, // 设置尺寸单位
                BarHeight = (float)barHeight, // 设置条码高度
                ImageHeight = imgHeight, // 设置图片高度
                AutoResize = true,
                TextRenderingHint = TextRenderingHint.AntiAliasGridFit, // 设置字体清晰度
                LeftMargin = leftMargin,
                RightMargin = rightMargin
            }).GenerateImage() as Bitmap;

            return TrimRoundedWhiteSpace(bitMap);
        }

        /// <summary>
        /// 放置的条码图片最上下左右会有白边,以免扫码报错（添加了调用方法）
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        private static Bitmap TrimRoundedWhiteSpace(Bitmap bitmap)
        {
            // Scans columns inward from the left and right, and rows inward from the top and
            // bottom, for the first pixel that is not pure white, counting the white margin on
            // each side. It then crops so that at most 3 white lines remain on each side. For
            // example, 8 white columns on the left give newLeft 5, keeping 3. A side with 3 or
            // fewer white lines is left untouched.
            int width = bitmap.Width;
            int height = bitmap.Height;

            // Margins start at 0, so a completely white image keeps every side and is cloned
            // whole.
            int left = 0, right = 0, top = 0, bottom = 0;

            // 找到左侧非白色像素
            for (int x = 0; x < width; x++)
            {
                bool foundNonWhite = false;
                for (int y = 0; y < height; y++)
                {
                    if (!IsWhiteColor(bitmap.GetPixel(x, y)))
                    {
                        foundNonWhite = true;
                        break;
                    }
                }
                if (foundNonWhite)
                {
                    left = x;
                    break;
                }
            }

            // 找到右侧非白色像素
            for (int x = width - 1; x >= 0; x--)
            {
                bool foundNonWhite = false;
                for (int y = 0; y < height; y++)
                {
                    if (!IsWhiteColor(bitmap.GetPixel(x, y)))
                    {
                        foundNonWhite = true;
                        break;
                    }
                }
                if (foundNonWhite)
                {
                    right = width - 1 - x;
                    break;
                }
            }

            // 找到顶部非白色像素
            for (int y = 0; y < height; y++)
            {
                bool foundNonWhite = false;
                for (int x = 0; x < width; x++)
                {
                    if (!IsWhiteColor(bitmap.GetPixel(x, y)))
                    {
                        foundNonWhite = true;
                        break;
                    }
                }
                if (foundNonWhite)
                {
                    top = y;
                    break;
                }
            }

            // 找到底部非白色像素
            for (int y = height - 1; y >= 0; y--)
            {
                bool foundNonWhite = false;
                for (int x = 0; x < width; x++)
                {
                    if (!IsWhiteColor(bitmap.GetPixel(x, y)))
                    {
                        foundNonWhite = true;
                        break;
                    }
                }
                if (foundNonWhite)
                {
                    bottom = height - 1 - y;
                    break;
                }
            }

            // 应用之前的稍微移动一下边缘的逻辑
            int newLeft = Math.Max(0, left - 3);
            int newTop = Math.Max(0, top - 3);
            int newRight = Math.Max(0, right - 3);
            int newBottom = Math.Max(0, bottom - 3);

            // 计算裁剪后的宽度和高度
            int newWidth = width - newLeft - newRight;
            int newHeight = height - newTop - newBottom;

            // 确保新的宽度和高度大于0
            if (newWidth <= 0 || newHeight <= 0)
            {
                // In this branch the original bitmap is returned and is not disposed.
                return bitmap; // 如果处理后宽度或高度小于或等于0，直接返回原始图片
            }

            // 裁剪图片
            Rectangle cropRectangle = new Rectangle(newLeft, newTop, newWidth, newHeight);
            // Clone copies the region with the source pixel format. The source is disposed
            // afterwards, so callers must use only the returned bitmap.
            Bitmap trimmedImage = bitmap.Clone(cropRectangle, bitmap.PixelFormat);

            // 释放原始图片资源
            bitmap.Dispose();

            return trimmedImage;
        }

        private static bool IsWhiteColor(Color color)
        {
            // Alpha is ignored: any pixel with all three RGB channels at 255 counts as white, even
            // a fully transparent one.
            return color.R == 255 && color.G == 255 && color.B == 255;
        }
    }
}
