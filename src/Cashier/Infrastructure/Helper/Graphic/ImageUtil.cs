/*
 * Resizes a bitmap into a new white-backed bitmap of exactly the requested size, using
 * high-quality bicubic scaling.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using NLog;
using SharpCompress.Compressors.Xz;
using WmiLight;

namespace Cashier.Infrastructure.Helper.Graphic;

public static class ImageUtil
{
    public const int DefaultWhiteColorMinValue = 190;

    public static Bitmap ResizeBitmap(Bitmap source, int width, int height)
    {
        // Stretches to width × height without keeping the aspect ratio; the caller owns the
        // result, and the white clear makes transparent source pixels white.
        var result = new Bitmap(width, height);
        using var gfx = Graphics.FromImage(result);
        gfx.Clear(Color.White);
        gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
        gfx.SmoothingMode = SmoothingMode.HighQuality;
        gfx.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
        gfx.DrawImage(source, 0, 0, width, height);
        return result;
    }
}
