/*
 * An Image that shows the local file named by FilePath and shares decoded bitmaps across all
 * instances through a static cache guarded by one lock. Each FilePath change clears the picture,
 * checks the file and builds a key from the full path and last write time. It decodes only on a
 * cache miss. It then raises ImageLoadSucceeded, or ImageLoadFailed for a missing file or any
 * error. A null or blank path only leaves the image empty and raises no event.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Cashier.UIPro.Controls.Advertisement;

/// <summary>
/// 从本地文件加载广告素材，并最多缓存最近 4 张已解码图片。
/// </summary>
public sealed class CachedAdvertisementImage : Image
{
    public static readonly DependencyProperty FilePathProperty = DependencyProperty.Register(
        "FilePath",
        typeof(string),
        typeof(CachedAdvertisementImage),
        new PropertyMetadata(null, OnFilePathChanged));

    private const int MaxCachedImageCount = 4;

    /// <summary>
    /// Keys compare case-insensitively. ImageCacheOrder records insertion order for eviction, and
    /// both collections are touched only under ImageCacheSyncRoot.
    /// </summary>
    private static readonly Dictionary<string, BitmapImage> ImageCache =
        new(StringComparer.OrdinalIgnoreCase);
    private static readonly Queue<string> ImageCacheOrder = new();
    private static readonly object ImageCacheSyncRoot = new();

    /// <summary>
    /// 广告图片本地文件路径。
    /// </summary>
    public string? FilePath
    {
        get => (string?)GetValue(FilePathProperty);
        set => SetValue(FilePathProperty, value);
    }

    /// <summary>
    /// 广告图片加载成功事件。
    /// </summary>
    public event EventHandler? ImageLoadSucceeded;

    /// <summary>
    /// 广告图片加载失败事件。
    /// </summary>
    public event EventHandler? ImageLoadFailed;

    private static void OnFilePathChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
    {
        ((CachedAdvertisementImage)dependencyObject).LoadImage(e.NewValue as string);
    }

    /// <summary>
    /// 加载广告图片；缓存未命中时从本地文件解码。
    /// </summary>
    /// <param name="filePath">广告图片文件路径。</param>
    private void LoadImage(string? filePath)
    {
        // Cleared first so a failed or blank load never leaves the previous picture visible.
        Source = null;

        if (string.IsNullOrWhiteSpace(filePath))
        {
            return;
        }

        try
        {
            if (!File.Exists(filePath))
            {
                RaiseLoadFailed();
                return;
            }

            var cacheKey = CreateCacheKey(filePath);
            var bitmap = TryGetCachedImage(cacheKey);
            if (bitmap == null)
            {
                bitmap = DecodeImage(filePath);
                AddToImageCache(cacheKey, bitmap);
            }

            Source = bitmap;
            ImageLoadSucceeded?.Invoke(this, EventArgs.Empty);
        }
        catch (Exception)
        {
            Source = null;
            RaiseLoadFailed();
        }
    }

    /// <summary>
    /// 根据图片路径和最后修改时间创建缓存键，使广告替换图片后能重新解码。
    /// </summary>
    /// <param name="filePath">广告图片文件路径。</param>
    private static string CreateCacheKey(string filePath)
    {
        string fullPath;

        try
        {
            fullPath = Path.GetFullPath(filePath);
        }
        catch (Exception)
        {
            fullPath = filePath;
        }

        // For example, a rewritten file gets new ticks, so it gets a new key and a fresh decode;
        // the old entry stays until evicted. If GetFullPath throws, the raw path is used.
        return fullPath + "|" + File.GetLastWriteTimeUtc(fullPath).Ticks.ToString(CultureInfo.InvariantCulture);
    }

    private static BitmapImage DecodeImage(string filePath)
    {
        var bitmap = new BitmapImage();

        using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            bitmap.BeginInit();
            // OnLoad reads the whole image during EndInit, so the stream can be closed when the
            // using block ends.
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
            // 按 1000 像素宽度解码，避免缓存大图时占用过多内存。
            bitmap.DecodePixelWidth = 1000;
            bitmap.StreamSource = fileStream;
            bitmap.EndInit();
        }

        // Freezing makes the bitmap read-only and usable from any thread, so one cached instance
        // can be handed to every control.
        bitmap.Freeze();
        return bitmap;
    }

    /// <summary>
    /// 获取广告图片缓存；未命中时返回 null。
    /// </summary>
    /// <param name="cacheKey">缓存键。</param>
    private static BitmapImage? TryGetCachedImage(string cacheKey)
    {
        lock (ImageCacheSyncRoot)
        {
            return ImageCache.TryGetValue(cacheKey, out var bitmap) ? bitmap : null;
        }
    }

    /// <summary>
    /// 将广告位图加入缓存；重复添加不会计入新的淘汰顺序。
    /// </summary>
    /// <param name="cacheKey">缓存键。</param>
    /// <param name="bitmap">已解码的图片。</param>
    private static void AddToImageCache(string cacheKey, BitmapImage bitmap)
    {
        lock (ImageCacheSyncRoot)
        {
            // When two loads of one key both missed, the first stored bitmap is kept, and the
            // later one is shown but not cached.
            if (ImageCache.ContainsKey(cacheKey))
            {
                return;
            }

            ImageCache[cacheKey] = bitmap;
            ImageCacheOrder.Enqueue(cacheKey);

            // Eviction is first in, first out. Adding a fifth key drops the earliest inserted one
            // even if it was just read, because cache hits do not reorder the queue.
            while (ImageCacheOrder.Count > MaxCachedImageCount)
            {
                var removedKey = ImageCacheOrder.Dequeue();
                ImageCache.Remove(removedKey);
            }
        }
    }

    private void RaiseLoadFailed()
    {
        ImageLoadFailed?.Invoke(this, EventArgs.Empty);
    }
}
