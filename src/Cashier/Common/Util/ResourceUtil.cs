/*
 * Helpers for the WPF client's images and theme colours. The path and URL helpers turn relative
 * names into pack URIs, load bitmaps from disk or a URI, and route product image URLs either to a
 * bundled placeholder or through MediaCache after prefixing them with the OEM OSS base path. The
 * theme helpers read and write application-level resources: SetOemThemes derives translucent
 * variants of an OEM hex colour, AddThemesByMain derives more from whatever LsMainColor holds at
 * that moment, and both store values through SetResource. AddThemesByMain therefore reflects the
 * OEM colour only if it runs after SetOemThemes.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Cashier.Common.Share;
using System.IO;
using System.Windows.Media;
using Cashier.Common.Global;


namespace Cashier.Common.Util
{
    // <summary>
    // 资源管理的帮助工具
    // </summary>
    public static class ResourceUtil
    {

        // <summary>
        // 映射资源包的相对路转换成pack的绝对路径
        // </summary>
        // <param name="relativePath"></param>
        // <returns></returns>
        public static string MapResourcePackUri(string relativePath)
        {

            if (string.IsNullOrEmpty(relativePath))
            {
                // Null or empty input yields an empty string, not null.
                return "";
            }
            if (relativePath.StartsWith("pack://application", StringComparison.OrdinalIgnoreCase))
            {
                // Pack URIs that are already absolute, matched ignoring case, pass through
                // unchanged.
                return relativePath;
            }

            // Leading slashes are stripped, so "/Images/a.png" and "Images/a.png" map to the same
            // resource in this assembly.
            return "pack://application:,,,/Cashier;component/" + relativePath.TrimStart('/');
        }



        // <summary>
        // 根据本地路径或uri构建图片，格式不支持的本地文件会被删除
        // </summary>
        // <param name="uri"></param>
        // <returns></returns>
        public static BitmapImage BuilditmapImage(string uri)
        {
            if (string.IsNullOrEmpty(uri))
            {
                return null;
            }
            BitmapImage result = null;
            try
            {

                // Rooted local paths are read into memory and decoded from a MemoryStream;
                // anything else, such as an http URL, goes to the BitmapImage URI constructor.
                if (Path.IsPathRooted(uri))
                {
                    var bytes = FileUtil.ReadFileBytes(uri);
                    result = new BitmapImage();
                    result.BeginInit();
                    result.StreamSource = new MemoryStream(bytes);
                    result.EndInit();
                }
                else
                {
                    result = new BitmapImage(new Uri(uri));
                }

            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown, and the method returns whatever result held when
                // the failure occurred. Only NotSupportedException, which WPF raises for an
                // undecodable format, deletes the file at uri.
                if (ex is NotSupportedException)//图片格式不支持删除
                {
                    FileUtil.DeleteFile(uri);
                    

                }
            }
            return result;

        }

        // <summary>
        // OSS的图片路径映射函数(DefaultProductImagePack为默认处理)
        // </summary>
        // <returns></returns>
        public static string BuildOssmapImageUrl(string url, bool isDefaultProductImagePack = true)
        {
            // Only strings with a jpg, jpeg, webp, bmp or png extension (any case) count as
            // images; empty strings and other extensions go to the default branch.
            if (!string.IsNullOrEmpty(url) && IsImage(url))
            {
                if (url.StartsWith("pack://application"))
                {
                    return url;
                }
                else if (Regex.IsMatch(url, @"^[a-zA-Z]:\\"))
                {
                    // Paths that start with a drive letter and a backslash, e.g. C:\img\a.png, go
                    // to MediaCache unchanged.
                    return MediaCache.GetCacheWaiting(url);
                }
                else
                {
                    // Relative names such as goods/a.png are joined to
                    // OemParameters.Instance.ImageOSSPath.
                    if (!url.StartsWith("http"))
                    {
                        // 默认是加了前缀的图片
                        url = UrlHelper.CreateUrl(OemParameters.Instance.ImageOSSPath, url);
                    }
                    foreach (var item in WitheName)
                    {
                        if (url.Contains(item))
                        {
                            url = url.Replace("https://", "http://");
                        }
                    }
                    return MediaCache.GetCacheWaiting(url);
                }
            }
            else
            {
                // isDefaultProductImagePack picks between the bundled placeholder image and an
                // empty string.
                if (isDefaultProductImagePack)
                {
                    url = DefaultProductImagePack;
                }
                else
                {
                    url = "";//很多时候是一个空格子
                }

                return url;
            }

        }

        /// <summary>
        /// This list is public and mutable, so entries added at runtime affect later
        /// BuildOssmapImageUrl calls.
        /// </summary>
        public static List<string> WitheName = new List<string>
        {
            "img-lib"
        };

        public static string DefaultProductImagePack = "pack://application:,,,/Cashier;component/Images/Goods/pIcon.png";

        // <summary>
        // 检查字符串是否有图片的格式
        // </summary>
        // <param name="fileName"></param>
        // <returns></returns>
        private static bool IsImage(string fileName)
        {
            // Path.GetExtension takes the text after the last dot, so a URL with a query after the
            // extension, such as a.png?x=1, is not recognised as an image.
            var ext = Path.GetExtension(fileName).TrimStart('.').ToLower();
            return ext == "jpg" || ext == "jpeg" || ext == "webp" || ext == "bmp" || ext == "png";
        }


        /// <summary>
        /// 验证字符串是否为有效的十六进制颜色代码
        /// </summary>
        public static bool IsValidHexColor(string hexColor)
        {
            // 正则说明：
            // ^ 和 $ 指定整个字符串的开始和结束
            // # 是字面量
            // (?:...) 是非捕获分组
            // [0-9A-Fa-f]{3}{1,2} 匹配 3 位或 6 位十六进制数
            string pattern = @"^#(?:[0-9A-Fa-f]{3}){1,2}$";
            // Only '#' plus 3 or 6 hex digits is accepted: '#FFF' and '#232A4A' match, while an
            // 8-digit ARGB value such as '#80232A4A' does not. A null argument makes Regex.IsMatch
            // throw.
            return Regex.IsMatch(hexColor, pattern);
        }

        // <summary>
        // 获取主色
        // </summary>
        // <returns></returns>
        public static Color? GetMainColor()
        {
            // FindResource throws when the key is missing; 'as Color?' yields null when the
            // resource is not a Color.
            return Application.Current.FindResource("LsMainColor") as Color?;
        }

        // <summary>
        // 获取主色画刷
        // </summary>
        // <returns></returns>
        public static Brush GetMainBrush()
        {
            // Yields null when the resource exists but is not a Brush.
            return Application.Current.FindResource("LsMainBrush") as Brush;
        }

        // <summary>
        // 获取辅色
        // </summary>
        // <returns></returns>
        public static Color? GetSecondColor()
        {
            return Application.Current.FindResource("LsSecondColor") as Color?;
        }

        // <summary>
        // 获取辅色画刷
        // </summary>
        // <returns></returns>
        public static Brush GetSecondBrush()
        {
            return Application.Current.FindResource("LsSecondBrush") as Brush;
        }

        // <summary>
        // 设置OEM主题色
        // </summary>
        // <param name="colorValue"></param>
        public static void SetOemThemes(string colorValue = "#232A4A")
        {
            // Empty or invalid input leaves every theme resource unchanged.
            if (string.IsNullOrEmpty(colorValue) || !ResourceUtil.IsValidHexColor(colorValue))
            {
                return;
            }
            // The short form is doubled digit by digit: '#1AF' becomes '#11AAFF'.
            if (colorValue.Length == 4)
            {
                colorValue = "#" + colorValue[1] + colorValue[1] + colorValue[2] + colorValue[2] + colorValue[3] + colorValue[3];
            }
            //这个颜色目前是一定存在的
            string mainColor = colorValue;//格式 #2C2D2E          
            // Inserting two hex digits after '#' turns #RRGGBB into #AARRGGBB with that alpha:
            // '#232A4A' becomes '#26232A4A', alpha 0x26 = 38 of 255, about 15%.
            string mainSecondColor = colorValue.Insert(1, "26");//格式 #262C2D2E  原先
            // 0x1A = 26 of 255, about 10%.
            string mainLight10Color = colorValue.Insert(1, "1A");//格式 #1A2C2D2E            
            string second20Color = colorValue.Insert(1, "33");//格式 #332C2D2E
            // 0x4D = 77 of 255, about 30%.
            string second30Color = colorValue.Insert(1, "4D");//格式 #4D2C2D2E

            // Resources are written only for the Shop app type; for any other type the method
            // validates and computes but changes nothing.
            if (GlobalData.Instance.CurAppType == global::Infrastructure.Enums.AppChannelType.Shop)//商城管理平台专属色系
            {
                SetResource("LsMainSpecialColor", ColorConverter.ConvertFromString(mainColor));
                SetResource("LsMainColor", ColorConverter.ConvertFromString(mainColor));
                SetResource("LsMainLightColor", ColorConverter.ConvertFromString(mainColor));
                SetResource("LsSecondColor", ColorConverter.ConvertFromString(mainSecondColor));
                SetResource("PrimaryColor", ColorConverter.ConvertFromString(mainColor));
                SetResource("DarkPrimaryColor", ColorConverter.ConvertFromString(mainColor));
                // ConvertFromString returns object, so brushes need the explicit Color cast;
                // colour entries are stored as boxed Color values, which GetMainColor and
                // AddThemesByMain can read back.
                SetResource("ShopCartSelectedBoradBrush", new SolidColorBrush((Color)ColorConverter.ConvertFromString(mainColor)));

                SetResource("LsMainBrush", new SolidColorBrush((Color)ColorConverter.ConvertFromString(mainColor)));
                SetResource("LsSecondBrush", new SolidColorBrush((Color)ColorConverter.ConvertFromString(mainSecondColor)));
                SetResource("PrimaryBrush", new SolidColorBrush((Color)ColorConverter.ConvertFromString(mainColor)));

                SetResource("LsMain10Color", ColorConverter.ConvertFromString(mainLight10Color));
                SetResource("LsMain10Brush", new SolidColorBrush((Color)ColorConverter.ConvertFromString(mainLight10Color)));
                SetResource("LsMain30Color", ColorConverter.ConvertFromString(second30Color));
                SetResource("LsMain30Brush", new SolidColorBrush((Color)ColorConverter.ConvertFromString(second30Color)));
            }
        }

        // <summary>
        // 基于主色增加不同透明度的系统资源
        // </summary>
        public static void AddThemesByMain()
        {
            object mainColorResource = Application.Current.Resources["LsMainColor"];
            // Runs only when LsMainColor currently holds a Color; a missing key or a value of
            // another type skips everything.
            if (mainColorResource is Color)
            {
                Color _main = (Color)mainColorResource;

                // 十六进制的0.6折成十进制
                var color0_6 = Color.FromArgb((byte)(_main.A*0.6), _main.R, _main.G, _main.B);
                SetResource("LsMain60Color", color0_6);
                SetResource("LsMain60Brush", new SolidColorBrush(color0_6));

                // 十六进制的0.2折成十进制
                var color0_2 = Color.FromArgb((byte)(_main.A*0.2), _main.R, _main.G, _main.B);
                SetResource("LsMain20Color", color0_2);
                SetResource("LsMain20Brush", new SolidColorBrush(color0_2));
                // 十六进制的0.85折成十进制
                var color0_85 = Color.FromArgb((byte)(_main.A*0.85), _main.R, _main.G, _main.B);
                SetResource("LsMain85Color", color0_85);
                SetResource("LsMain85Brush", new SolidColorBrush(color0_85));

                // 十六进制的0.05折成十进制是0.13
                var color0_05 = Color.FromArgb((byte)(_main.A*0.05), _main.R, _main.G, _main.B);
                SetResource("LsMain5Color", color0_05);
                SetResource("LsMain5Brush", new SolidColorBrush(color0_05));

                // 十六进制的0折成十进制
                const byte opacity = 0;
                // Fully transparent, with the same RGB as the main colour.
                Color color0 = Color.FromArgb(opacity, _main.R, _main.G, _main.B);
                SetResource("LsMain0Color", color0);
                SetResource("LsMain0Brush", new SolidColorBrush(color0));
            }
        }


        // <summary>
        // 热塞系统资源
        // </summary>
        // <param name="key"></param>
        // <param name="value"></param>
        private static void SetResource(string key, object value)
        {
            // Add throws when the key is already in this dictionary, so an existing entry is
            // replaced through the indexer instead; references made through DynamicResource then
            // pick up the new value.
            if (Application.Current.Resources.Contains(key))
            {
                Application.Current.Resources[key] = value;
            }
            else
            {
                Application.Current.Resources.Add(key, value);
            }
        }



    }




}
