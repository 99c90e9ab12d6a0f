using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Cashier.UIPro.Controls
{

    public class CyImage : System.Windows.Controls.Image
    {
        /// <summary>
        /// Public and static, so a change here affects every instance. A match discards any Oss
        /// prefix, because the replacement is built from the raw Url.
        /// </summary>
        public static List<string> WitheName = new List<string>() { "img-lib" };
        /// <summary>
        /// Shared by all instances. ImageUrlChanged overwrites it whenever an instance has a
        /// non-empty DefultImg, which changes the fallback picture for every other CyImage too.
        /// </summary>
        public static string DefaultProductImagePack =
            "pack://application:,,,/Cashier;component/Resource/Images/TakeOrder/NoProduct.png";

        private const char Slash = '/';

        /// <summary>
        /// 缓存目录
        /// </summary>
        public const string CachePath = @"cache\media";

        /// <summary>
        /// Only Url has a change callback. Changing Oss, DefultImg, ImageWidth or ImageHeight after
        /// Url is set does not reload the picture.
        /// </summary>
        public static readonly DependencyProperty OssProperty = DependencyProperty.Register("Oss", typeof(string),
            typeof(CyImage));
        public static readonly DependencyProperty DefultImgProperty = DependencyProperty.Register("DefultImg", typeof(string),
            typeof(CyImage));

        public static readonly DependencyProperty UrlProperty = DependencyProperty.Register("Url", typeof(string),
            typeof(CyImage), new PropertyMetadata(OnUrlChanged));

        public string Oss
        {
            get => (string)GetValue(OssProperty);
            set => SetValue(OssProperty, value);
        }
        public string DefultImg
        {
            get => (string)GetValue(DefultImgProperty);
            set => SetValue(DefultImgProperty, value);
        }

        public string Url
        {
            get => (string)GetValue(UrlProperty);
            set => SetValue(UrlProperty, value);
        }

        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight", typeof(int),
      typeof(CyImage), new PropertyMetadata(200));
        public int ImageHeight
        {
            get => (int)GetValue(ImageHeightProperty);
            set => SetValue(ImageHeightProperty, value);
        }

        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth", typeof(int),
   typeof(CyImage), new PropertyMetadata(200));
        public int ImageWidth
        {
            get => (int)GetValue(ImageWidthProperty);
            set => SetValue(ImageWidthProperty, value);
        }

        private static void OnUrlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var image = (CyImage)d;
            image.ImageUrlChanged();
        }

        /// <summary>
        /// Runs on each Url change. Because it is async void, the setter returns at once while a
        /// download continues, and several calls can overlap.
        /// </summary>
        public async void ImageUrlChanged()
        {
            if (!string.IsNullOrEmpty(DefultImg))
            {
                DefaultProductImagePack = DefultImg;
            }
            string remoteurl = "";

            if (string.IsNullOrEmpty(Url) || Url.StartsWith("pack://application"))
            {
                Source = BuilditmapImage(DefaultProductImagePack);
                return;
            }
            if (!Url.StartsWith("http"))
            {
                if (Url.StartsWith("/"))
                {
                    remoteurl = Oss + Url;
                }
                else
                {
                    remoteurl = Oss + "/" + Url;
                }
            }
            else
            {
                remoteurl = Url;
            }

            foreach (string skip in WitheName)
            {
                if (Url.Contains(skip))
                {
                    remoteurl = Url.Replace("https://", "http://");
                }
            }


            var fileName = MapCacheUri(remoteurl);

            if (string.IsNullOrEmpty(remoteurl))
            {
                Source = BuilditmapImage(DefaultProductImagePack);
                return;
            }
            else if (File.Exists(fileName) || string.IsNullOrEmpty(remoteurl))
            {
                Source = BuilditmapImage(fileName);
            }
            else
            {
                // Shows the default first so the previous picture does not stay visible during the
                // download.
                Source = BuilditmapImage(DefaultProductImagePack);
                // Download or load failures are swallowed, leaving the default picture in place.
                // The next Url change tries again.
                try
                {
                    // Captured before awaiting. If Url changed during the download, a later call
                    // owns the control, and this result must not overwrite its picture.
                    var requestedUrl = Url;
                    await Cashier.UIPro.Http.ImageDownLoadClient.DownloadAsync(remoteurl, fileName);
                    if (requestedUrl == Url)
                    {
                        Source = BuilditmapImage(fileName);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Returns a frozen bitmap for a file path or URI. On any exception it returns the default
        /// picture instead, built without a decode size and outside any try block.
        /// </summary>
        public BitmapImage BuilditmapImage(string url)
        {
            try
            {
                var btm = new BitmapImage();
                btm.BeginInit();
                btm.UriSource = new Uri(url, UriKind.RelativeOrAbsolute);
                // With both decode width and height set, the picture is decoded to exactly that
                // pixel size, so the source's aspect ratio is not kept.
                btm.DecodePixelWidth = ImageWidth;
                btm.DecodePixelHeight = ImageHeight;
                // OnLoad keeps the pixels in memory once they are read, so the cache file is not
                // held open afterwards.
                btm.CacheOption = BitmapCacheOption.OnLoad;
                btm.CreateOptions = BitmapCreateOptions.IgnoreColorProfile | BitmapCreateOptions.DelayCreation;
                btm.EndInit();
                // A frozen bitmap can be used from threads other than the one that created it.
                if (btm.CanFreeze)
                {
                    btm.Freeze();
                }
                return btm;
            }
            catch (Exception)
            {
                return new BitmapImage(new Uri(DefaultProductImagePack));
            }
        }



        /// <summary>
        /// 映射缓存文件路径
        /// </summary>
        private string MapCacheUri(string remoteUrl, string path = "")
        {
            if (string.IsNullOrEmpty(remoteUrl))
            {
                return "";
            }
            var fileName = Md5(remoteUrl);
            var extension = Path.GetExtension(GetFileName(remoteUrl));
            if (!string.IsNullOrEmpty(extension))
            {
                fileName += extension;
            }

            var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CachePath);
            // A non-empty path argument replaces the cache folder, still relative to the base
            // directory.
            if (!string.IsNullOrEmpty(path))
            {
                dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            }

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            return Path.Combine(dir, fileName);
        }


        /// <summary>
        /// 去掉参数，返回文件名
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static string GetFileName(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException(nameof(url));
            }

            var paramsIndex = url.IndexOf("?");
            if (paramsIndex != -1)
            {
                url = url.Substring(0, paramsIndex);
            }

            var index = url.LastIndexOf(Slash);
            if (index > -1)
            {
                return url.Substring(index + 1);
            }

            return "";
        }


        /// <summary>
        /// 获取字符串的 MD5 哈希值
        /// </summary>
        /// <param name="input"></param>
        /// <param name="upperCase">是否转大写</param>
        /// <returns></returns>
        public string Md5(string input, bool upperCase = false)
        {
            if (input == null)
            {
                return null;
            }

            // The hash only names cache files. Each byte is written as two lowercase hex digits
            // through "x2", giving 32 characters.
            var hashBytes = MD5.Create()
                .ComputeHash(Encoding.UTF8.GetBytes(input));
            StringBuilder sb = new StringBuilder();
            var hash = "";
            for (int i = 0; i < hashBytes.Length; i++)
            {
                sb.Append(hashBytes[i].ToString("x2"));
            }

            hash = sb.ToString();
            if (upperCase)
            {
                hash = hash.ToUpper();
            }

            return hash;
        }
    }
}
