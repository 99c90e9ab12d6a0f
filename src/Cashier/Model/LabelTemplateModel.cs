/*
 * Holds one label template as a bindable model. It covers identity (tenant, label id, type), the
 * grid of labels per sheet with its spacing and margins, paper medium and directions, sheet size,
 * the element list, a background image with scale and rotation, dot-printer mark size, a default
 * flag and a format version. Every setter ignores an equal value and otherwise stores it and
 * notifies through OnPropertyChanged. Two setters change what they store. LabelTemplateName swaps
 * a leading run of Chinese text for its localized string. ImgPath adds the current language format
 * to one default background file name, so the stored value can differ from the one assigned.
 */
using System.Collections.Generic;
using System.IO;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Infrastructure.Model;
using Shared.Language.Helper;

namespace Cashier.Model
{
    /// <summary>
    /// 模板标签类
    /// </summary>
    public class LabelTemplateModel : BaseModel
    {
        /// <summary>
        /// 版本号2.0,单位CM
        /// </summary>
        public const int Version2 = 2;
        private long tenantId;
        private long labelId;
        private int labelType;

        private string? labelTemplateName;
        /// <summary>
        /// Defaults give one label per sheet (1 by 1), an 80 by 38 sheet and scale 1. All spacing,
        /// margins, offsets and angles start at 0.
        /// </summary>
        private int rowCount = 1;
        private int rows = 1;
        private decimal rowSpace;
        private decimal columnSpace;
        private decimal markOffset;
        private int leftSpace;
        private int topSpace;
        private LabelPaperMedia paperMedia;
        private PrintDirection printDirection;
        private PaperContentDirection contentDirection;
        private int width = 80;
        private int height = 38;
        private List<LabelTemplateElement?>? labelContents;
        private string? imgPath;
        private double scaleValue = 1;
        private double backAngle;
        private int dotWidth;
        private int dotHeight;

        /// <summary>
        /// 租户id
        /// </summary>
        public long TenantId
        {
            get => tenantId;
            set
            {
                if (tenantId == value) return;

                tenantId = value;
                OnPropertyChanged(nameof(TenantId));
            }
        }

        /// <summary>
        /// 标签ID
        /// </summary>
        public long LabelId
        {
            get => labelId;
            set
            {
                if (labelId == value) return;

                labelId = value;
                OnPropertyChanged(nameof(LabelId));
            }
        }

        /// <summary>
        /// 标签类型 1:多行多列 2:多行单列
        /// </summary>
        public int LabelType
        {
            get => labelType;
            set
            {
                // Any int is accepted; nothing limits it to the two documented values.
                if (labelType == value) return;

                labelType = value;
                OnPropertyChanged(nameof(LabelType));
            }
        }

        /// <summary>
        /// 标签名字
        /// </summary>
        public string? LabelTemplateName
        {
            get => labelTemplateName;
            set
            {
                // Compares against the stored, already localized name, so assigning the same raw
                // Chinese name again passes this check and is localized and notified again.
                if (string.Equals(labelTemplateName, value, StringComparison.Ordinal))
                {
                    return;
                }

                // Null is stored directly because the split below runs a regular expression, and
                // Regex.Match throws on a null input.
                if (value == null)
                {
                    labelTemplateName = null;
                    OnPropertyChanged(nameof(LabelTemplateName));
                    return;
                }

                // Example: "默认模板A" splits into "默认模板" and "A". The stored name is the localized
                // string for "默认模板" followed by "A". A name with no leading Chinese text gives an
                // empty Chinese part, and the whole name becomes the suffix.
                var (chineseName, suffix) = SplitChineseAndSuffix(value);
                labelTemplateName = LocalizationHelper.GetString(chineseName) + suffix;
                OnPropertyChanged(nameof(LabelTemplateName));
            }
        }

        /// <summary>
        /// 拆分值
        /// </summary>
        private static (string ChineseText, string Suffix) SplitChineseAndSuffix(string? text)
        {
            // Group 1 is the run of characters in U+4E00 to U+9FFF at the very start, and group 2
            // is the rest. Because "." does not match a newline, a line break followed by more
            // text after the Chinese run makes the match fail.
            var match = System.Text.RegularExpressions.Regex.Match(text,
                "^([\\u4e00-\\u9fff]+)(.*)$"); // \u4e00-\u9fff匹配中文，任意字符

            // When there is no match, the input comes back unchanged as the suffix with an empty
            // Chinese part. A name starting with a digit, a Latin letter or a space always ends up
            // here.
            return match.Success
                ? (match.Groups[1].Value, match.Groups[2].Value)
                : ("", text);
        }

        /// <summary>
        /// 列数
        /// </summary>
        public int RowCount
        {
            get => rowCount;
            set
            {
                if (rowCount == value)
                {
                    return;
                }

                rowCount = value;
                OnPropertyChanged(nameof(RowCount));
            }
        }

        /// <summary>
        /// 行数
        /// </summary>
        public int Rows
        {
            get => rows;
            set
            {
                if (rows == value)
                {
                    return;
                }

                rows = value;
                OnPropertyChanged(nameof(Rows));
            }
        }

        /// <summary>
        /// 行间距
        /// </summary>
        public decimal RowSpace
        {
            // The spacings and the mark offset are decimal, while margins and sheet size are int,
            // so fractional spacing is kept but margins and size hold whole numbers only.
            get => rowSpace;
            set
            {
                if (rowSpace == value)
                {
                    return;
                }

                rowSpace = value;
                OnPropertyChanged(nameof(RowSpace));
            }
        }

        /// <summary>
        /// 列间距
        /// </summary>
        public decimal ColumnSpace
        {
            get => columnSpace;
            set
            {
                if (columnSpace == value)
                {
                    return;
                }

                columnSpace = value;
                OnPropertyChanged(nameof(ColumnSpace));
            }
        }

        /// <summary>
        /// 图标偏移量(barcode col only)
        /// </summary>
        public decimal MarkOffset
        {
            get => markOffset;
            set
            {
                if (markOffset == value)
                {
                    return;
                }

                markOffset = value;
                OnPropertyChanged(nameof(MarkOffset));
            }
        }

        /// <summary>
        /// 左边距
        /// </summary>
        public int LeftSpace
        {
            get => leftSpace;
            set
            {
                if (leftSpace == value)
                {
                    return;
                }

                leftSpace = value;
                OnPropertyChanged(nameof(LeftSpace));
            }
        }

        /// <summary>
        /// 上边距
        /// </summary>
        public int TopSpace
        {
            get => topSpace;
            set
            {
                if (topSpace == value)
                {
                    return;
                }

                topSpace = value;
                OnPropertyChanged(nameof(TopSpace));
            }
        }

        /// <summary>
        /// 纸张介质
        /// </summary>
        public LabelPaperMedia PaperMedia
        {
            get => paperMedia;
            set
            {
                if (paperMedia == value)
                {
                    return;
                }

                paperMedia = value;
                OnPropertyChanged(nameof(PaperMedia));
            }
        }

        /// <summary>
        /// 打印方向
        /// </summary>
        public PrintDirection PrintDirection
        {
            get => printDirection;
            set
            {
                if (printDirection == value)
                {
                    return;
                }

                printDirection = value;
                OnPropertyChanged(nameof(PrintDirection));
            }
        }

        /// <summary>
        /// 标签内容方向
        /// </summary>
        public PaperContentDirection ContentDirection
        {
            get => contentDirection;
            set
            {
                if (contentDirection == value)
                {
                    return;
                }

                contentDirection = value;
                OnPropertyChanged(nameof(ContentDirection));
            }
        }

        /// <summary>
        ///打印纸宽度  默认单位MM  如果单位是CM 在相应的接口调用的地方添加转换
        /// </summary>
        public int Width
        {
            get => width;
            set
            {
                if (width == value)
                {
                    return;
                }

                width = value;
                OnPropertyChanged(nameof(Width));
            }
        }

        /// <summary>
        /// 打印纸高度 默认单位MM 如果单位是CM 在相应的接口调用的地方添加转换
        /// </summary>
        public int Height
        {
            get => height;
            set
            {
                if (height == value)
                {
                    return;
                }

                height = value;
                OnPropertyChanged(nameof(Height));
            }
        }

        /// <summary>
        /// 标签元素
        /// </summary>
        public List<LabelTemplateElement?>? LabelContents
        {
            get => labelContents;
            set
            {
                // A reference check on the list: editing items inside the same list raises
                // nothing, so a new list instance must be assigned to notify.
                if (Equals(labelContents, value))
                {
                    return;
                }

                labelContents = value;
                OnPropertyChanged(nameof(LabelContents));
            }
        }

        /// <summary>
        /// 图片路径
        /// </summary>
        public string? ImgPath
        {
            get => imgPath;
            set
            {
                // Compares against the stored path, which for the default background is already
                // rewritten. Re-assigning that original path therefore passes this check,
                // recomputes the same path and notifies again.
                if (string.Equals(imgPath, value, StringComparison.Ordinal))
                {
                    return;
                }

                //IM-1980【标签模板】部分国际化的模板图片有缓存,导致切换语言获取不到新的图片
                if (!string.IsNullOrEmpty(value) &&
                    Path.GetFileName(value) == "uikit_bg_default_price_template.png")
                {
                    // The language format is read on every such assignment. With a format string
                    // F, "img/uikit_bg_default_price_template.png" is stored as
                    // "img/uikit_bg_default_price_template_F.png". A bare file name has an empty
                    // directory, so Path.Combine returns just the new name.
                    var languageFormat = LocalizationHelper.ReturnFormat();
                    //获取文件名
                    var fileName = Path.GetFileNameWithoutExtension(value);
                    //获取扩展名
                    var extension = Path.GetExtension(value);
                    //获取目录名
                    var directory = Path.GetDirectoryName(value);
                    //新文件名
                    var newFileName = $"{fileName}_{languageFormat}{extension}";
                    //拼起来
                    imgPath = Path.Combine(directory ?? string.Empty, newFileName);
                    OnPropertyChanged(nameof(ImgPath));
                }
                else
                {
                    // Only the exact, case-sensitive default file name is rewritten. Every other
                    // path is stored unchanged, including null, empty, or a path already carrying
                    // a language suffix, so the suffix is never added twice.
                    imgPath = value;
                    OnPropertyChanged(nameof(ImgPath));
                }
            }
        }

        /// <summary>
        /// 缩放比例
        /// </summary>
        public double ScaleValue
        {
            get => scaleValue;
            set
            {
                // Defaults to 1; zero or negative scales are stored without checking.
                if (scaleValue == value)
                {
                    return;
                }

                scaleValue = value;
                OnPropertyChanged(nameof(ScaleValue));
            }
        }

        /// <summary>
        /// 背景图旋转角度
        /// </summary>
        public double BackAngle
        {
            get => backAngle;
            set
            {
                if (backAngle == value)
                {
                    return;
                }

                backAngle = value;
                OnPropertyChanged(nameof(BackAngle));
            }
        }

        /// <summary>
        /// 打点机下标宽度  如果是条码机不用传   单位MM
        /// </summary>
        public int DotWidth
        {
            get => dotWidth;
            set
            {
                if (dotWidth == value)
                {
                    return;
                }

                dotWidth = value;
                OnPropertyChanged(nameof(DotWidth));
            }
        }

        /// <summary>
        /// 打点机下标高度  如果是条码机不用传  单位MM
        /// </summary>
        public int DotHeight
        {
            get => dotHeight;
            set
            {
                if (dotHeight == value)
                {
                    return;
                }

                dotHeight = value;
                OnPropertyChanged(nameof(DotHeight));
            }
        }

        private bool isDefaultTemplate;

        /// <summary>
        /// 是否为默认模板
        /// </summary>
        public bool IsDefaultTemplate
        {
            get => isDefaultTemplate;
            set
            {
                if (isDefaultTemplate == value)
                {
                    return;
                }
                isDefaultTemplate = value;
                OnPropertyChanged(nameof(IsDefaultTemplate));
            }
        }

        /// <summary>
        /// Starts at 0, not at the Version2 constant; only this setter changes it.
        /// </summary>
        private int formatVersion;

        /// <summary>
        /// 版本号
        /// </summary>
		public int FormatVersion
        {
            get => formatVersion;
            set
            {
                if (formatVersion == value)
                {
                    return;
                }

                formatVersion = value;
                OnPropertyChanged(nameof(FormatVersion));
            }
        }
    }
}
