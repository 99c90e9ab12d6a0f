/*
 * Bindable model for one barcode entry on screen, holding the barcode text, its display state and
 * the commands bound to it. Writing BarCode trims and filters the input and, when the stored text
 * reaches 13 characters, calls the BarCodeChange callback with this row's Id, so the owner must
 * assign BarCodeChange and Id first to react to a completed scan. Every other property only stores
 * its value and raises PropertyChanged when it changes.
 */
using Prism.Mvvm;
using Shared.Language.Strings;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace Product.Model
{
    /// <summary>
    /// 条码
    /// </summary>
    public class BarCodeModel : BindableBase
    {
        /// <summary>
        /// Callback supplied by the owner; it receives the row's Id, not the barcode text, so the
        /// owner finds the row by that key and reads BarCode from it.
        /// </summary>
        private Action<string> barCodeChange;
        /// <summary>
        /// 条码变化
        /// </summary>
        public Action<string> BarCodeChange
        {
            get => barCodeChange;
            set
            {
                if (Equals(barCodeChange, value))
                {
                    return;
                }

                barCodeChange = value;
                OnPropertyChanged(nameof(BarCodeChange));
            }
        }
        private string _id;
        /// <summary>
        /// 商品（前端,未保存前标识）
        /// </summary>
        public string Id
        {
            get => _id;
            set
            {
                if (string.Equals(_id, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _id, value);
            }
        }
        public string _barcode;
        /// <summary>
        /// 条码值
        /// </summary>
        public string BarCode
        {
            get => _barcode;
            set
            {
                // Compared before trimming, so a value that differs only in surrounding spaces
                // passes this check and is then stored as the trimmed text.
                if (string.Equals(_barcode, value, StringComparison.Ordinal))
                {
                    return;
                }
                // Null becomes the empty string, so the empty branch below also handles null and
                // clears the field.
                value = value?.Trim() ?? string.Empty;

                // Input holding anything other than ASCII letters and digits, or longer than
                // TextMaxLength (15 unless changed), is dropped and the previous barcode stays;
                // e.g. with the default limit "69012345678901234" (17 characters) is ignored.
                if (!string.IsNullOrEmpty(value))
                {
                    //只能输入有数字、字母，限制长度
                    if (Regex.IsMatch(value, "^[A-Za-z0-9]*$") && value.Length <= TextMaxLength)
                    {
                        SetProperty(ref _barcode, value);

                        //判断是否满13位（扫描器录入）
                        //赋值后调用比较方便
                        if (_barcode.Length == 13)
                        {
                            // Fires on every assignment that leaves exactly 13 characters, whether
                            // scanned or typed, so typing the 13th digit by hand also triggers it;
                            // 12 or 14 characters do not.
                            BarCodeChange?.Invoke(_id);
                        }
                    }
                }
                //文本框绑定了大小写转换时会出问题,导致可能输入不了
                else
                {
                    // Empty input is always stored, so the field can be cleared.
                    SetProperty(ref _barcode, value);
                }
            }
        }
        public bool _first;
        /// <summary>
        /// 是否第一个
        /// </summary>
        public bool First
        {
            get => _first;
            set
            {
                if (_first == value)
                {
                    return;
                }

                SetProperty(ref _first, value);
            }
        }
        public bool _isEdit = false;
        /// <summary>
        /// 编辑
        /// </summary>
        public bool IsEdit
        {
            get => _isEdit;
            set
            {
                if (_isEdit == value)
                {
                    return;
                }

                SetProperty(ref _isEdit, value);
            }
        }
        public bool _isFocus = false;
        /// <summary>
        /// 焦点
        /// </summary>
        public bool IsFocus
        {
            get => _isFocus;
            set
            {
                if (_isFocus == value)
                {
                    return;
                }

                SetProperty(ref _isFocus, value);
            }
        }
        public string _tipInfo;
        /// <summary>
        /// 提示
        /// </summary>
        public string TipInfo
        {
            get => _tipInfo;
            set
            {
                if (string.Equals(_tipInfo, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _tipInfo, value);
            }
        }

        /// <summary>
        /// Upper bound on accepted BarCode length; changing it does not recheck the barcode already
        /// stored.
        /// </summary>
        private int _textMaxLength = 15;
        /// <summary>
        /// 文本最大长度
        /// </summary>
        public int TextMaxLength
        {
            get => _textMaxLength;
            set
            {
                if (_textMaxLength == value)
                {
                    return;
                }

                SetProperty(ref _textMaxLength, value);
            }
        }

        /// <summary>
        /// Default placeholder comes from the shared localized Strings resource.
        /// </summary>
        private string _textPlaceholder = Strings.AutoGeneratedIfNotFilled;
        /// <summary>
        /// 文本水印
        /// </summary>
        public string TextPlaceholder
        {
            get => _textPlaceholder;
            set
            {
                if (string.Equals(_textPlaceholder, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _textPlaceholder, value);
            }
        }

        /// <summary>
        /// Commands are assigned by the owner; nothing in this class executes them.
        /// </summary>
        private ICommand _addCommand;
        /// <summary>
        /// 添加
        /// </summary>
        public ICommand AddCommand
        {
            get => _addCommand;
            set
            {
                if (Equals(_addCommand, value))
                {
                    return;
                }

                _addCommand = value;
                OnPropertyChanged(nameof(AddCommand));
            }
        }

        /// <summary>
        /// 生成13位国际条码
        /// </summary>
        private ICommand _creatBarcodeCommand;
        /// <summary>
        /// 生成13位国际条码
        /// </summary>
        public ICommand CreatBarcodeCommand
        {
            get => _creatBarcodeCommand;
            set
            {
                if (Equals(_creatBarcodeCommand, value))
                {
                    return;
                }

                _creatBarcodeCommand = value;
                OnPropertyChanged(nameof(CreatBarcodeCommand));
            }
        }

        /// <summary>
        /// 条码输入框回车搜索
        /// </summary>
        private ICommand _enterClickCommand;
        /// <summary>
        /// 条码输入框回车搜索
        /// </summary>
        public ICommand EnterClickCommand
        {
            get => _enterClickCommand;
            set
            {
                if (Equals(_enterClickCommand, value))
                {
                    return;
                }

                _enterClickCommand = value;
                OnPropertyChanged(nameof(EnterClickCommand));
            }
        }
    }
}
