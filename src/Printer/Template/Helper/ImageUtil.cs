/*
 * Static System.Drawing helpers for resizing bitmaps onto a white background, optionally keeping
 * the aspect ratio from one given side, testing for near-white colours, and turning an image file
 * into pure black and white. ImageBinarization grays each pixel with weights 0.3, 0.59 and 0.11
 * and compares the result with a threshold. That threshold is either fixed or the image's average
 * gray times a factor; the two entry points only choose which mode to use.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using Shared.Util;

namespace Printer.Template.Helper
{
    public static class ImageUtil
    {
        public static Bitmap ResizeByHeightAspectRatioKept(System.Drawing.Bitmap source, int height)
        {
            // The width follows the height's scale factor, e.g. 300x100 resized to height 50 gives
            // width 150.
            int width = (source.Width * (height * 1.0 / source.Height)).ToInt();
            return ImageUtil.ResizeBitmap(source, width, height);
        }

        public static Bitmap ResizeByWidthAspectRatioKept(Bitmap source, int width)
        {
            // The height follows the width's scale factor, e.g. 300x100 resized to width 60 gives
            // height 20.
            int height = ((double)width / source.Width * source.Height).ToInt();
            return ResizeBitmap(source, width, height);
        }

        /**
       * @param width :宽度
       * @param height:高度
       */
        public static Bitmap ResizeBitmap(Bitmap source, int width, int height)
        {
            // A new bitmap is returned and the source is only read.
            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
            {
                // Clearing to white first makes transparent areas of the source come out white.
                g.Clear(System.Drawing.Color.White);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.DrawImage(source, 0, 0, width, height);

                return result;
            }
        }

        public static bool IsBlankColor(Color color)
        {
            // All three channels must be at least 190, so (200,195,190) counts as blank and
            // (255,255,189) does not.
            return color.R >= DefaultWhiteColorMinValue && color.G >= DefaultWhiteColorMinValue && (color.B >= DefaultWhiteColorMinValue);
        }

        public static bool IsNotBlankColor(this Color color)
        {
            return !IsBlankColor(color);
        }

        private static double CalculateAverageGrayScale(Bitmap bitmap)
        {
            // Returns the mean of the same weighted gray that ImageBinarization uses, a value
            // between 0 and 255.
            int total = bitmap.Width * bitmap.Height;
            double avg = 0;
            for (int j = 0; j < bitmap.Height; j++)
            {
                for (int i = 0; i < bitmap.Width; i++)
                {
                    Color color = bitmap.GetPixel(i, j);
                    Int32 grayScale = (int)(((float)color.R * 0.3) + ((float)color.G * 0.59) + ((float)color.B * 0.11));
                    avg += grayScale;
                }
            }

            return avg / total;
        }

        public const int DefaultWhiteColorMinValue = 190;


        public static void ImageBinarizationFixed(String imagePath, String outputPath)
        {
            ImageBinarization(imagePath, outputPath, false, DefaultWhiteColorMinValue);
        }

        public static void ImageBinarizationAutoBalance(String imagePath, String outputPath, double whiteThresholdFactor = 1)
        {
            ImageBinarization(imagePath, outputPath, true, whiteThresholdFactor);
        }

        public static void ImageBinarization(String imagePath, String outputPath, bool globalColorAutoBalance, double whiteThresholdFactor)
        {
            // Pixels are rewritten on a 32-bit copy of the loaded bitmap, which is then saved to
            // outputPath.
            using (Bitmap source = new Bitmap(imagePath))
            using (Bitmap bitmap = new Bitmap(source))
            {
                int whiteThreshold;
                if (globalColorAutoBalance)
                {
                    // In auto mode, an average gray of 180 with factor 0.9 gives a threshold of
                    // 162.
                    whiteThreshold = (int)(CalculateAverageGrayScale(bitmap) * whiteThresholdFactor);
                }
                else
                {
                    // In fixed mode the factor is the threshold itself; ImageBinarizationFixed
                    // passes 190.
                    whiteThreshold = whiteThresholdFactor.ToInt();
                }
        
                // Becomes true once any pixel is turned white.
                bool mabeBlackPixel = false;
                //二值化
                for (int j = 0; j < bitmap.Height; j++)
                {
                    for (int i = 0; i < bitmap.Width; i++)
                    {
                        // A pixel turns white only when its gray is strictly above the threshold;
                        // with a threshold of 190, a gray of exactly 190 turns black.
                        Color color = bitmap.GetPixel(i, j);
                        //灰度化
                        int result = (int)(((float)color.R * 0.3) + ((float)color.G * 0.59) + ((float)color.B * 0.11));
                        //二值化
                        if (result > whiteThreshold)//白色
                        {
                            bitmap.SetPixel(i, j, Color.White);
                            mabeBlackPixel = true;
                        }
                        else//黑色
                        {
                            bitmap.SetPixel(i, j, Color.Black);
                        }
                    }
                }

                // If no pixel turned white, the top-left pixel is set white, so the output is
                // never entirely black.
                if (!mabeBlackPixel)
                {
                    bitmap.SetPixel(0, 0, Color.White);
                }

                //保存图片
                string outputDirectory = Path.GetDirectoryName(outputPath);
                // Creates a missing output folder; a bare file name has no directory part and is
                // saved as is.
                if (!string.IsNullOrEmpty(outputDirectory) && !Directory.Exists(outputDirectory))
                {
                    Directory.CreateDirectory(outputDirectory);
                }

                // The format is taken from the loaded source, because the copy made with new
                // Bitmap(source) does not keep the file's format.
                bitmap.Save(outputPath, source.RawFormat);
            }
        }

    }
}
