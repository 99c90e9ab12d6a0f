/*
 * A bindable settings model for how products are shown: the line count, a font model, kilogram
 * conversion, the input and display weight units, and several display toggles. Each setter returns
 * early when the value is unchanged and raises OnPropertyChanged only on a real change. The nested
 * FontWeightModel and WeightUnitModel are themselves BaseModels, so a change inside them notifies
 * on that nested object and not on the ProductShowInfo property that holds it. lineCount is the
 * only property that changes the value it receives.
 */
using System;

namespace Cashier.Infrastructure.Model
{
    public class ProductShowInfo : BaseModel
    {
        /// <summary>
        /// The default is 4, and the setter caps values at 10.
        /// </summary>
        private int _lineCount = 4;

        /// <summary>
        /// 显示行数（显示在第1行）
        /// </summary>
        public int lineCount
        {
            get => _lineCount;
            set
            {
                if (_lineCount == value)
                {
                    return;
                }

                // The new value is stored and announced before the cap is applied, so a value
                // above 10 raises two notifications: setting 15 stores 15 and notifies, then
                // stores 10 and notifies again.
                _lineCount = value;
                OnPropertyChanged(nameof(lineCount));
                // Only an upper bound exists, so 0 and negative values pass through unchanged. The
                // early-return check compares against the capped value, so assigning 15 twice
                // raises two notifications each time, while assigning 10 after a cap returns
                // early.
                if (_lineCount > 10)
                {
                    _lineCount = 10;
                    OnPropertyChanged(nameof(lineCount));
                }
            }
        }

        /// <summary>
        /// Starts null, unlike the two unit models below, so a binding to fontWeightMode.FontSize
        /// sees nothing until a model is assigned.
        /// </summary>
        private FontWeightModel _fontWeightMode;
        /// <summary>
        /// 显示字体大小
        /// </summary>
        public FontWeightModel fontWeightMode
        {
            get => _fontWeightMode;
            set
            {
                // Static Equals accepts null on either side; two distinct instances with equal
                // content count as equal only if the type overrides Equals.
                if (Equals(_fontWeightMode, value))
                {
                    return;
                }

                _fontWeightMode = value;
                OnPropertyChanged(nameof(fontWeightMode));
            }
        }

        private bool _kilogramConversion;
        /// <summary>
        /// 自动处理按公斤结算如：259g->0.259kg
        /// </summary>
        public bool kilogramConversion
        {
            get => _kilogramConversion;
            set
            {
                if (_kilogramConversion == value)
                {
                    return;
                }

                _kilogramConversion = value;
                OnPropertyChanged(nameof(kilogramConversion));
            }
        }

        /// <summary>
        /// Starts as a fresh unit model with its default name. Replacing the instance raises
        /// weightUnit, but editing UniName on the current instance notifies only on that instance.
        /// </summary>
        private WeightUnitModel _weightUnit = new WeightUnitModel();
        /// <summary>
        /// ATP传入重量单位
        /// </summary>
        public WeightUnitModel weightUnit
        {
            get => _weightUnit;
            set
            {
                if (Equals(_weightUnit, value))
                {
                    return;
                }

                _weightUnit = value;
                OnPropertyChanged(nameof(weightUnit));
            }
        }

        private bool _isCheckWeightUnit;
        /// <summary>
        /// 是否显示規格
        /// </summary>
        public bool IsCheckWeightUnit
        {
            get => _isCheckWeightUnit;
            set
            {
                if (_isCheckWeightUnit == value)
                {
                    return;
                }

                _isCheckWeightUnit = value;
                OnPropertyChanged(nameof(IsCheckWeightUnit));
            }
        }

        private bool _isShowProductSpec = true;
        /// <summary>
        /// 是否显示商品规格
        /// </summary>
        public bool IsShowProductSpec
        {
            get => _isShowProductSpec;
            set
            {
                if (_isShowProductSpec == value)
                {
                    return;
                }

                _isShowProductSpec = value;
                OnPropertyChanged(nameof(IsShowProductSpec));
            }
        }

        /// <summary>
        /// This is a separate instance from weightUnit, so changing one unit's name leaves the
        /// other unchanged.
        /// </summary>
        private WeightUnitModel _showWeightUnit = new WeightUnitModel();

        public WeightUnitModel showWeightUnit
        {
            get => _showWeightUnit;
            set
            {
                if (Equals(_showWeightUnit, value))
                {
                    return;
                }

                _showWeightUnit = value;
                OnPropertyChanged(nameof(showWeightUnit));
            }
        }

        private bool _isCheckShowWeightUnit;
        /// <summary>
        /// 显示单位
        /// </summary>
        public bool IsCheckShowWeightUnit
        {
            get => _isCheckShowWeightUnit;
            set
            {
                if (_isCheckShowWeightUnit == value)
                {
                    return;
                }

                _isCheckShowWeightUnit = value;
                OnPropertyChanged(nameof(IsCheckShowWeightUnit));
            }
        }

        private string _goodsShowType = "0";
        /// <summary>
        /// 商品显示设置方式
        /// </summary>
        public string GoodsShowType
        {
            get => _goodsShowType;
            set
            {
                // Ordinal comparison is case-sensitive and treats two nulls as equal; the default
                // "0" is a string, not a number.
                if (string.Equals(_goodsShowType, value, StringComparison.Ordinal))
                {
                    return;
                }

                _goodsShowType = value;
                OnPropertyChanged(nameof(GoodsShowType));
            }
        }

        private bool isFastRecord = true;
        /// <summary>
        /// 手工
        /// </summary>
        public bool IsFastRecord
        {
            get => isFastRecord;
            set
            {
                if (isFastRecord == value)
                {
                    return;
                }

                isFastRecord = value;
                OnPropertyChanged(nameof(IsFastRecord));
            }
        }

        /// <summary>
        /// Starts at 0, and any int is accepted.
        /// </summary>
        private int _productSettingSortType;
        public int ProductSettingSortType
        {
            get => _productSettingSortType;
            set
            {
                if (_productSettingSortType == value)
                {
                    return;
                }

                _productSettingSortType = value;
                OnPropertyChanged(nameof(ProductSettingSortType));
            }
        }
    }
    /// <summary>
    /// Two change-notifying strings; FontSize has a default and ShowName starts null. Both use
    /// case-sensitive ordinal checks before notifying.
    /// </summary>
    public class FontWeightModel : BaseModel
    {
        private string _fontSize = "Nomal";
        public string FontSize
        {
            get => _fontSize;
            set
            {
                if (string.Equals(_fontSize, value, StringComparison.Ordinal))
                {
                    return;
                }

                _fontSize = value;
                OnPropertyChanged(nameof(FontSize));
            }
        }
        private string _showName;
        public string ShowName
        {
            get => _showName;
            set
            {
                if (string.Equals(_showName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _showName = value;
                OnPropertyChanged(nameof(ShowName));
            }
        }
    }

    /// <summary>
    /// Each new instance starts with the same default unit name, and UniName notifies only when an
    /// ordinal comparison finds a different string.
    /// </summary>
    public class WeightUnitModel : BaseModel
    {
        private string _uniName = "斤";
        public string UniName
        {
            get => _uniName;
            set
            {
                if (string.Equals(_uniName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _uniName = value;
                OnPropertyChanged(nameof(UniName));
            }
        }
    }
}
