/*
 * Holds the bindable state of an activation screen: the code, its description, error text and
 * border colour, button text, option flags and a SKU list. Each setter returns early on an equal
 * value before calling SetProperty. A new activation code is regrouped into blocks of four and
 * clears the error state, and clearing the error resets the border brush.
 */
using Prism.Mvvm;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace Cashier.Main.Models
{
    public class ActivateMainModel : BindableBase
    {
        private string _activationCode;
        private string _activationDesc;
        private string _errText;
        /// <summary>
        /// Per-instance lock, taken only while the activation code is reformatted.
        /// </summary>
        private readonly object lockObj = new();
        private Brush _errBorderBrush;
        private bool _hasErr;
        private bool _isCheckSku;
        private string _btnText;
        /// <summary>
        /// Starts as an empty collection, so SkuList is non-null until something assigns null.
        /// </summary>
        private ObservableCollection<SkuListInfo> _suyList = new ObservableCollection<SkuListInfo>();
        private bool _isShowTwoBtn;
        private bool _isMulti;

        /// <summary> 激活码
        /// </summary>
        public string ActivationCode { get => _activationCode; set
            {
                //解决重复值说明 修改指向
                if (string.Equals(_activationCode, value)) return;
                // Null and empty values skip formatting and are stored as given.
                if (!string.IsNullOrEmpty(value))
                {
                    lock (lockObj)
                    {
                        // Spaces are stripped and the code is regrouped: ABCDEFGHIJ gives x = 2
                        // full blocks and y = 2 leftover characters, producing ABCD EFGH IJ. Codes
                        // of four characters or fewer keep their original text, spaces included.
                        var code = value.Replace(" ", "");
                        if (code.Length > 4)
                        {
                            var text = string.Empty;
                            var x = code.Length / 4;
                            var y = code.Length % 4;
                            for (int i = 0; i < x; i++)
                            {
                                text = text + code.Substring(i * 4, 4) + " ";
                            }
                            if (y > 0)
                            {
                                text += code.Substring(x * 4, y);
                            }
                            // Trim removes the space after the last block when the length is a
                            // multiple of four, so ABCDEFGH becomes ABCD EFGH.
                            value = text.Trim();
                        }
                    }
                };
                // Any accepted change clears the error before the new value is stored, so editing
                // the code removes the error border.
                HasErr = false;
                // The early return compares the raw input with the formatted stored value. With
                // ABCD EFGH stored, setting ABCDEFGH passes that check and is reformatted to the
                // same text, so SetProperty then raises no change.
                SetProperty(ref _activationCode, value);
            }
        }
        /// <summary>
        /// 二维码标识描述
        /// </summary>
        public string ActivationDesc { get => _activationDesc; set
            {
                if (string.Equals(_activationDesc, value)) return;
                SetProperty(ref _activationDesc, value);
            }
        }
        /// <summary>
        /// 错误信息 
        /// </summary>
        public string ErrText { get => _errText; set
            {
                if (string.Equals(_errText, value)) return;
                SetProperty(ref _errText, value);
            }
        }
        /// <summary>
        /// 激活码边框颜色
        /// </summary>
        public Brush ErrBorderBrush { get => _errBorderBrush; set
            {
                if (Equals(_errBorderBrush, value)) return;
                SetProperty(ref _errBorderBrush, value);
            }
        }
        /// <summary>
        /// 有无错误
        /// </summary>
        public bool HasErr
        {
            get => _hasErr; set
            {
                if (_hasErr == value)
                    return;

                _hasErr = value;
                RaisePropertyChanged(nameof(HasErr));
                // A new brush is built on every change, red #FF0000 for an error and white #FFFFFF
                // otherwise. The brush is assigned after HasErr's own notification.
                ErrBorderBrush = _hasErr ? new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF0000")) : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
            }
        }
        /// <summary>
        /// 是否勾选框提示SKU
        /// </summary>
        public bool IsCheckSku { get => _isCheckSku; set
            {
                if (_isCheckSku == value)
                    return;
                SetProperty(ref _isCheckSku, value);
            }
        }
        /// <summary>
        /// 完成按钮文案
        /// </summary>
        public string BtnText { get => _btnText; set
            {
                if (string.Equals(_btnText, value)) return;
                SetProperty(ref _btnText, value);
            }
        }
        /// <summary>
        /// SKU列表
        /// </summary>
        public ObservableCollection<SkuListInfo> SkuList { get => _suyList; set
            {
                if (Equals(SkuList, value)) return;
                SetProperty(ref _suyList, value);
            }
        }

        /// <summary>
        /// 是否显示双按钮
        /// </summary>
        public bool IsShowTwoBtn
            {
            get => _isShowTwoBtn; set
            {
                if (_isShowTwoBtn == value)
                    return;
                SetProperty(ref _isShowTwoBtn, value);
            }
        }
        /// <summary>
        /// 是否多个激活
        /// </summary>
        public bool IsMulti
        {
            get => _isMulti; set
            {
                if (_isMulti == value)
                    return;
                SetProperty(ref _isMulti, value);
            }
        }
    }
}
