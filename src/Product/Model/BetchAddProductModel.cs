/*
 * Editable model for one row on a bulk product add screen. Setting Name measures its width with
 * Chinese characters counted double, refuses names over 60, keeps the NameLenght counter text
 * current, and derives PyCode from the first pinyin letters of its Chinese characters. Changing
 * Name, BarCode or Price hides the row's error marker through IsError, so a marker set from
 * outside disappears once the user edits one of those fields. Other properties just store the
 * value and notify.
 */
using hyjiacan.py4n;
using Prism.Mvvm;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace Product.Model
{
    public class BetchAddProductModel : BindableBase
    {

        private Guid _id;
        public Guid Id
        {
            get => _id;
            set
            {
                if (_id == value)
                {
                    return;
                }

                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }
        private string nameLenght = "0/60";
        /// <summary>
        /// 名称长度
        /// </summary>
        public string NameLenght
        {
            get => nameLenght;
            set
            {
                if (string.Equals(nameLenght, value, StringComparison.Ordinal))
                {
                    return;
                }

                nameLenght = value;
                OnPropertyChanged(nameof(NameLenght));
            }
        }
        private bool isSelected;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected == value)
                {
                    return;
                }

                SetProperty(ref isSelected, value);
            }
        }
        private string name;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                {
                    return;
                }

                // ValidationNameCount also updates NameLenght when the length is within the limit;
                // over it the name is left unchanged and the counter is pinned to "60/60". A name
                // of 30 Chinese characters counts 60 and is accepted; 31 counts 62 and is
                // rejected, keeping the previous name.
                if (ValidationNameCount(value) <= 60)
                {
                    name = value;
                    OnPropertyChanged(nameof(Name));
                }
                else
                {
                    NameLenght = "60/60";
                }
                // Runs even when the new name was rejected.
                IsError = Visibility.Collapsed;
                // Built from the stored field, so after a rejected value PyCode is recomputed from
                // the name that was kept.
                PyCode = CoverterPinyin(name);
            }
        }
        private string pyCode;
        /// <summary>
        /// 助记码
        /// </summary>
        public string PyCode
        {
            get => pyCode;
            set
            {
                if (string.Equals(pyCode, value, StringComparison.Ordinal))
                {
                    return;
                }

                pyCode = value;
                OnPropertyChanged(nameof(PyCode));
            }
        }
        private string barCode;
        /// <summary>
        /// 商品条码
        /// </summary>
        public string BarCode
        {
            get => barCode;
            set
            {
                if (string.Equals(barCode, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref barCode, value);
                // Editing the barcode clears any error marker on the row.
                IsError = Visibility.Collapsed;
            }
        }
        private string unit;
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get => unit;
            set
            {
                if (string.Equals(unit, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref unit, value);
            }
        }
        private string type;
        /// <summary>
        /// 分类
        /// </summary>
        public string Type
        {
            get => type;
            set
            {
                if (string.Equals(type, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref type, value);
            }
        }
        /// <summary>
        /// Kept as the text entered; no parsing or range check happens here.
        /// </summary>
        private string price;
        /// <summary>
        /// 价格
        /// </summary>
        public string Price
        {
            get => price;
            set
            {
                if (string.Equals(price, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref price, value);
                // As with BarCode, an edit clears the error marker.
                IsError = Visibility.Collapsed;
            }
        }
        private string goodsBitmapImage;
        /// <summary>
        /// 图片地址
        /// </summary>
        public string GoodsBitmapImage
        {
            get => goodsBitmapImage;
            set
            {
                if (string.Equals(goodsBitmapImage, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref goodsBitmapImage, value);
            }
        }
        /// <summary>
        /// Numeric counterpart to the category text in Type; the two are set independently.
        /// </summary>
        private long categoryId;
        /// <summary>
        /// 分类Id
        /// </summary>
        public long CategoryId
        {
            get => categoryId;
            set
            {
                if (categoryId == value)
                {
                    return;
                }

                categoryId = value;
                OnPropertyChanged(nameof(CategoryId));
            }
        }
        private long unitId;
        /// <summary>
        /// 商品单位ID
        /// </summary>
        public long UnitId
        {
            get => unitId;
            set
            {
                if (unitId == value)
                {
                    return;
                }

                unitId = value;
                OnPropertyChanged(nameof(UnitId));
            }
        }

        /// <summary>
        /// Starts collapsed; Visible is set from outside this class, and the Name, BarCode and
        /// Price setters collapse it again.
        /// </summary>
        private Visibility isError = Visibility.Collapsed;
        /// <summary>
        /// 是否有错误信息
        /// </summary>
        public Visibility IsError
        {
            get => isError;
            set
            {
                if (isError == value)
                {
                    return;
                }

                isError = value;
                OnPropertyChanged(nameof(IsError));
            }
        }

        private bool isShowNullString;
        /// <summary>
        /// 是否显示空字符串
        /// </summary>
        public bool IsShowNullString
        {
            get => isShowNullString;
            set
            {
                if (isShowNullString == value)
                {
                    return;
                }

                isShowNullString = value;
                OnPropertyChanged(nameof(IsShowNullString));
            }
        }

        private bool hideBorder;
        public bool HideBorder
        {
            get => hideBorder;
            set
            {
                if (hideBorder == value)
                {
                    return;
                }
                hideBorder = value;
                OnPropertyChanged(nameof(HideBorder));
            }
        }

        /// <summary>
        /// 计算字数
        /// </summary>
        /// <param name="text"></param>
        private int ValidationNameCount(string text)
        {
            // Only the range U+4E00 to U+9FA5 counts as Chinese here, a narrower set than
            // IsChineseChar accepts.
            var match = Regex.Matches(text, @"[\u4e00-\u9fa5]");
            // Each matched character adds 2 and every other character 1; e.g. "苹果ab" has 4
            // characters, 2 of them matched, giving 4 - 2 + 4 = 6 and the counter "6/60".
            int length = text.Length - match.Count + (match.Count * 2);
            // Over the limit the counter is left for the caller to set.
            if (length <= 60)
            {
                NameLenght = length + "/60";
            }
            return length;
        }

        /// <summary>
        /// 取汉字拼音首字母
        /// </summary>
        /// <param name="name"></param>
        private string CoverterPinyin(string name)
        {
            // Null or empty names give a null code rather than an empty string.
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            // Stays null if no character yields pinyin, e.g. for an all-Latin name, so PyCode is
            // then null too.
            string code = null;
            foreach (var ch in name)
            {
                if (IsChineseChar(ch))
                {
                    // Takes the first reading of a character with several pronunciations;
                    // characters the library returns nothing for are skipped.
                    var pinyin = Pinyin4Net.GetPinyin(ch, default(PinyinFormat))?.FirstOrDefault();
                    if (!string.IsNullOrEmpty(pinyin))
                    {
                        // Only the first letter of each reading is kept, upper-cased, so two
                        // Chinese characters give a two-letter code; letters and digits in the
                        // name contribute nothing.
                        code += pinyin.ToUpperInvariant()[0].ToString();
                    }
                }
            }
            return code;
        }

        /// <summary>
        /// 是否汉字
        /// </summary>
        /// <param name="c"></param>
        private static bool IsChineseChar(char c)
        {
            // These are the Unicode CJK Unified Ideographs Extension A, CJK Unified Ideographs and
            // CJK Compatibility Ideographs blocks.
            return (c >= 0x3400 && c <= 0x4DBF)
                || (c >= 0x4E00 && c <= 0x9FFF)
                || (c >= 0xF900 && c <= 0xFAFF);
        }
    }
}
