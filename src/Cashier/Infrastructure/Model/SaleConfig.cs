/*
 * Keeps sale, weighing, printing, payment, N7 and network settings as bindable properties, with
 * starting values set by field initializers. The inline setters raise OnPropertyChanged with a
 * nameof-built name after storing the field. BusinessVersion and ShowAiSetting store through
 * BaseModel's SetProperty instead, and ShowAiSetting also copies its value into the static
 * Global.IsAiEnabled, the one piece of state this class shares outside the instance. NFCType is a
 * plain auto-property that raises no notification. No setter checks ranges or changes another
 * property of this class, so related settings can hold any combination.
 */
using System;
using Cashier.Common.Enums;
using Cashier.Common.Global;

namespace Cashier.Infrastructure.Model
{
    /// <summary>
    /// Sale and device settings bound to the UI. Most setters compare first and notify only when
    /// the value changes.
    /// </summary>
    public class SaleConfig : BaseModel
    {
        /// <summary>
        /// Starts as Retail. Its setter passes the field by ref to BaseModel's SetProperty rather
        /// than repeating the compare, store and notify steps written out in most setters below.
        /// </summary>
        private BusinessVersion _businessVersion=BusinessVersion.Retail;

        public BusinessVersion BusinessVersion
        {
            get => _businessVersion;
            set => SetProperty(ref _businessVersion, value);
        }

        private bool _isNoBarCodeSale;
        public bool IsNoBarCodeSale
        {
            get => _isNoBarCodeSale;
            set
            {
                // An equal value returns before anything is stored or raised, so rebinding the
                // same value causes no UI refresh. The same guard opens every inline setter in
                // this class.
                if (_isNoBarCodeSale == value)
                {
                    return;
                }
                // The field is written before OnPropertyChanged runs, so handlers that read
                // IsNoBarCodeSale see the new value. nameof keeps the notified name matched to the
                // property if it is renamed.
                _isNoBarCodeSale = value;
                OnPropertyChanged(nameof(IsNoBarCodeSale));
            }
        }
        /// <summary>
        /// Starts at 0, and any decimal is stored, including negatives. Any limit this value must
        /// respect has to be checked by the code that assigns it.
        /// </summary>
        private decimal _maxPrice;
        public decimal MaxPrice
        {
            get => _maxPrice;
            set
            {
                // decimal.Equals compares numeric value, so 1.0 and 1.00 count as equal and no
                // notification fires.
                if (decimal.Equals(_maxPrice, value))
                {
                    return;
                }
                _maxPrice = value;
                OnPropertyChanged(nameof(MaxPrice));
            }
        }
        /// <summary>
        /// IsAutoMaLing and MaLingType are stored separately. Turning this flag off leaves
        /// MaLingType as it was, and setting MaLingType does not turn the flag on.
        /// </summary>
        private bool _isAutoMaLing;
        public bool IsAutoMaLing
        {
            get => _isAutoMaLing;
            set
            {
                if (_isAutoMaLing == value)
                {
                    return;
                }
                _isAutoMaLing = value;
                OnPropertyChanged(nameof(IsAutoMaLing));
            }
        }
        /// <summary>
        /// With no initializer, the field starts at RoundType's zero value (default(RoundType)),
        /// whether or not a named member has that value.
        /// </summary>
        private RoundType _maLingType;
        public RoundType MaLingType
        {
            get => _maLingType;
            set
            {
                if (_maLingType == value)
                {
                    return;
                }
                _maLingType = value;
                OnPropertyChanged(nameof(MaLingType));
            }
        }

        private bool _showAiSetting;
        public bool ShowAiSetting
        {
            get => _showAiSetting;
            set
            {
                // This early return also skips the Global write below. Only a real change reaches
                // both SetProperty and Global.IsAiEnabled.
                if (_showAiSetting == value)
                {
                    return;
                }

                // Global.IsAiEnabled is written only when the value actually changes. Assigning
                // the default false to a new instance leaves the global untouched, so the two can
                // differ until the first real change.
                SetProperty(ref _showAiSetting, value);
                // Runs after SetProperty returns, so anything SetProperty triggers still sees the
                // previous Global.IsAiEnabled. The target is a static member, so with several
                // SaleConfig instances the one changed last sets the global value.
                Cashier.Common.Global.Global.IsAiEnabled = value;
            }
        }

        /// <summary>
        /// Defaults to true, unlike most flags here, which start false.
        /// </summary>
        private bool _showKeyBoard = true;
        public bool ShowKeyBoard
        {
            get => _showKeyBoard;
            set
            {
                if (_showKeyBoard == value)
                {
                    return;
                }
                _showKeyBoard = value;
                OnPropertyChanged(nameof(ShowKeyBoard));
            }
        }

        private bool _isWeighSecond;
        public bool IsWeighSecond
        {
            get => _isWeighSecond;
            set
            {
                if (_isWeighSecond == value)
                {
                    return;
                }
                _isWeighSecond = value;
                OnPropertyChanged(nameof(IsWeighSecond));
            }
        }

        /// <summary>
        /// Starts null. string.Equals(null, null) is true, so assigning null again does nothing.
        /// </summary>
        private string _weightType;
        public string WeightType
        {
            get => _weightType;
            set
            {
                if (string.Equals(_weightType, value, StringComparison.Ordinal))
                {
                    return;
                }
                _weightType = value;
                OnPropertyChanged(nameof(WeightType));
            }
        }
        /// <summary>
        /// A string code that starts as "0". Ordinal comparison treats "0", "00" and " 0" as
        /// different values, so each raises a notification. No value is checked against a known
        /// set.
        /// </summary>
        private string _keyboardMode = "0";
        public string KeyboardMode
        {
            get => _keyboardMode;
            set
            {
                if (string.Equals(_keyboardMode, value, StringComparison.Ordinal))
                {
                    return;
                }
                _keyboardMode = value;
                OnPropertyChanged(nameof(KeyboardMode));
            }
        }
        /// <summary>
        /// WeighUnitType and WeighUnitTypeNew are independent. Neither setter updates the other, so
        /// code that reads one will not see changes made to the other.
        /// </summary>
        private string _weighUnitType;
        /// <summary>
        /// 0:取用电子秤的重量单位
        /// 1:公斤
        /// 2:批发斤
        /// 3:零售斤
        /// </summary>
        public string WeighUnitType
        {
            get => _weighUnitType;
            set
            {
                // Starts null. Assigning "" counts as a change and notifies, because ordinal
                // equality does not treat null and an empty string as equal. Assigning null
                // afterwards notifies again.
                if (string.Equals(_weighUnitType, value, StringComparison.Ordinal))
                {
                    return;
                }
                _weighUnitType = value;
                OnPropertyChanged(nameof(WeighUnitType));
            }
        }

        /// <summary>
        /// Defaults to "kg", while WeighUnitType starts null.
        /// </summary>
        private string _weighUnitTypeNew="kg";
        public string WeighUnitTypeNew
        {
            get => _weighUnitTypeNew;
            set
            {
                if (string.Equals(_weighUnitTypeNew, value, StringComparison.Ordinal))
                {
                    return;
                }

                // Stored with no check against the unit codes listed for WeighUnitType. Any
                // string, including null, is accepted.
                _weighUnitTypeNew = value;
                OnPropertyChanged(nameof(WeighUnitTypeNew));
            }
        }

        /// <summary>
        /// The default is display text. The ordinal comparison means a stored value must match this
        /// text exactly to count as unchanged.
        /// </summary>
        private string _cashBoxSelected = "确认收款弹出";
        public string CashBoxSelected
        {
            get => _cashBoxSelected;
            set
            {
                if (string.Equals(_cashBoxSelected, value, StringComparison.Ordinal))
                {
                    return;
                }
                // A value that differs only in spacing or width from the default text is stored as
                // a new value and raises a notification.
                _cashBoxSelected = value;
                OnPropertyChanged(nameof(CashBoxSelected));
            }
        }
        private bool _isAutoDeducteTare;
        public bool IsAutoDeducteTare
        {
            get => _isAutoDeducteTare;
            set
            {
                if (_isAutoDeducteTare == value)
                {
                    return;
                }
                // A plain flag that starts false. Setting it only stores the value and notifies.
                // No weight or tare value in this class is touched.
                _isAutoDeducteTare = value;
                OnPropertyChanged(nameof(IsAutoDeducteTare));
            }
        }

        //打印选项是否默认选中
        private bool _isDefaultPrintReceipt = true;
        public bool IsDefaultPrintReceipt
        {
            get => _isDefaultPrintReceipt;
            set
            {
                if (_isDefaultPrintReceipt == value)
                {
                    return;
                }
                _isDefaultPrintReceipt = value;
                OnPropertyChanged(nameof(IsDefaultPrintReceipt));
            }
        }
        /// <summary>
        /// Starts true, like IsDefaultPrintReceipt, but is stored separately. Changing one default
        /// print choice leaves the other as it was.
        /// </summary>
        private bool _isDefaultPrintReturn = true;
        public bool IsDefaultPrintReturn
        {
            get => _isDefaultPrintReturn;
            set
            {
                if (_isDefaultPrintReturn == value)
                {
                    return;
                }
                _isDefaultPrintReturn = value;
                OnPropertyChanged(nameof(IsDefaultPrintReturn));
            }
        }

        /// <summary>
        /// Another string code that starts as "0". As with KeyboardMode, nothing limits it to
        /// particular values, and "0" and "00" count as different.
        /// </summary>
        private string _operateMode = "0";
        public string OperateMode
        {
            get => _operateMode;
            set
            {
                if (string.Equals(_operateMode, value, StringComparison.Ordinal))
                {
                    return;
                }
                _operateMode = value;
                OnPropertyChanged(nameof(OperateMode));
            }
        }

        /// <summary>
        /// Only a flag. NFCType is neither changed nor notified when this switches, so a view bound
        /// to NFCType will not refresh from this setter.
        /// </summary>
        private bool _isNFC;
        public bool IsNFC
        {
            get => _isNFC;
            set
            {
                if (_isNFC == value)
                {
                    return;
                }
                _isNFC = value;
                OnPropertyChanged(nameof(IsNFC));
            }
        }

        /// <summary>
        /// CashierMode until a settings page stores another mode. It does not depend on IsNFC.
        /// </summary>
        public NFCType NFCType { get; set; } = NFCType.CashierMode;

        /// <summary>
        /// Defaults to true. It is independent of CashSecondConfirm, so all four combinations of
        /// the two flags can be stored.
        /// </summary>
        private bool _autoScanPay = true;
        public bool AutoScanPay
        {
            get => _autoScanPay;
            set
            {
                if (_autoScanPay == value)
                {
                    return;
                }
                _autoScanPay = value;
                OnPropertyChanged(nameof(AutoScanPay));
            }
        }

        /// <summary>
        /// Defaults to true. Setting it to false only stores and notifies. No other payment setting
        /// here changes with it.
        /// </summary>
        private bool _cashSecondConfirm = true;
        public bool CashSecondConfirm
        {
            get => _cashSecondConfirm;
            set
            {
                if (_cashSecondConfirm == value)
                {
                    return;
                }
                _cashSecondConfirm = value;
                OnPropertyChanged(nameof(CashSecondConfirm));
            }
        }

        private double _paySuccessSecond = 3;
        public double PaySuccessSecond
        {
            get => _paySuccessSecond;
            set
            {
                // Exact double comparison. Defaults to 3 seconds, and no range check is applied.
                if (_paySuccessSecond == value)
                {
                    return;
                }
                // Any value that is not equal lands here. Because NaN never equals itself,
                // assigning double.NaN again stores it and notifies on every assignment. Negative
                // or zero values are stored too.
                _paySuccessSecond = value;
                OnPropertyChanged(nameof(PaySuccessSecond));
            }
        }

        /// <summary>
        /// Defaults to 100. Any int is accepted, including negative values or values above 100.
        /// </summary>
        private int _volume = 100;
        public int Volume
        {
            get => _volume;
            set
            {
                if (_volume == value)
                {
                    return;
                }
                // With the same value, for example 100 assigned twice, no notification is raised.
                // With 150 or -5, the value is stored as given.
                _volume = value;
                OnPropertyChanged(nameof(Volume));
            }
        }

        /// <summary>
        /// These N7 string settings all start null and use ordinal comparison.
        /// </summary>
        private string _n7UserId;
        public string N7UserId
        {
            get => _n7UserId;
            set
            {
                if (string.Equals(_n7UserId, value, StringComparison.Ordinal))
                {
                    return;
                }
                // Starts null. As with the other string settings here, assigning "" to a null
                // value counts as a change and raises a notification.
                _n7UserId = value;
                OnPropertyChanged(nameof(N7UserId));
            }
        }

        private bool _isOpenN7DH;
        public bool IsOpenN7DH
        {
            get => _isOpenN7DH;
            set
            {
                if (_isOpenN7DH == value)
                {
                    return;
                }
                // IsOpenN7DH and N7DHCode are set independently. Turning this flag on neither
                // requires nor checks a code, and clearing the code leaves the flag on.
                _isOpenN7DH = value;
                OnPropertyChanged(nameof(IsOpenN7DH));
            }
        }

        private string _n7DHCode;
        public string N7DHCode
        {
            get => _n7DHCode;
            set
            {
                if (string.Equals(_n7DHCode, value, StringComparison.Ordinal))
                {
                    return;
                }
                _n7DHCode = value;
                OnPropertyChanged(nameof(N7DHCode));
            }
        }

        private string _n7TerminalId;
        public string N7TerminalId
        {
            get => _n7TerminalId;
            set
            {
                if (string.Equals(_n7TerminalId, value, StringComparison.Ordinal))
                {
                    return;
                }
                // Like N7UserId and N7DHCode, this value is stored exactly as given. Leading or
                // trailing spaces make it a different value under ordinal comparison.
                _n7TerminalId = value;
                OnPropertyChanged(nameof(N7TerminalId));
            }
        }

        private bool _isHomePageShowTransData;
        public bool IsHomePageShowTransData
        {
            get => _isHomePageShowTransData;
            set
            {
                if (_isHomePageShowTransData == value)
                {
                    return;
                }
                // A display flag that starts false. Setting it only stores and notifies. No data
                // loading happens in this setter.
                _isHomePageShowTransData = value;
                OnPropertyChanged(nameof(IsHomePageShowTransData));
            }
        }

        /// <summary>
        /// IsOfflineMode and AutoSwitchOffline are independent. Neither setter changes the other.
        /// </summary>
        private bool _isOfflineMode;
        public bool IsOfflineMode
        {
            get => _isOfflineMode;
            set
            {
                if (_isOfflineMode == value)
                {
                    return;
                }
                _isOfflineMode = value;
                OnPropertyChanged(nameof(IsOfflineMode));
            }
        }

        /// <summary>
        /// Defaults to true, while IsOfflineMode defaults to false. A fresh instance therefore has
        /// this flag on and offline mode off.
        /// </summary>
        private bool _autoSwitchOffline = true;
        public bool AutoSwitchOffline
        {
            get => _autoSwitchOffline;
            set
            {
                if (_autoSwitchOffline == value)
                {
                    return;
                }
                _autoSwitchOffline = value;
                OnPropertyChanged(nameof(AutoSwitchOffline));
            }
        }

        private bool _isNoticeWeakNet = true;
        public bool IsNoticeWeakNet
        {
            get => _isNoticeWeakNet;
            set
            {
                if (_isNoticeWeakNet == value)
                {
                    return;
                }
                // Starts true. Like the other network flags, it only stores the value and
                // notifies, without reading IsOfflineMode or AutoSwitchOffline.
                _isNoticeWeakNet = value;
                OnPropertyChanged(nameof(IsNoticeWeakNet));
            }
        }

        private bool _isAutoStartEnabled;
        public bool IsAutoStartEnabled
        {
            get => _isAutoStartEnabled;
            set
            {
                if (_isAutoStartEnabled == value)
                {
                    return;
                }
                // Only the flag is stored and notified. Nothing in this class acts on the change.
                _isAutoStartEnabled = value;
                OnPropertyChanged(nameof(IsAutoStartEnabled));
            }
        }
        private bool _isViceBroadCast=true;
        public bool IsViceBroadCast
        {
            get => _isViceBroadCast;
            set
            {
                if (_isViceBroadCast == value)
                {
                    return;
                }
                // One of the flags that default to true, like ShowKeyBoard, AutoScanPay and
                // CashSecondConfirm. A fresh instance has it on.
                _isViceBroadCast = value;
                OnPropertyChanged(nameof(IsViceBroadCast));
            }
        }

        private bool _isShowSoldOut;
        public bool isShowSoldOut
        {
            get => _isShowSoldOut;
            set
            {
                if (_isShowSoldOut == value)
                {
                    return;
                }
                _isShowSoldOut = value;
                // nameof passes the lowercase property name to OnPropertyChanged. Bindings and
                // listeners that filter by name must use isShowSoldOut exactly as spelled.
                OnPropertyChanged(nameof(isShowSoldOut));
            }
        }

        /// <summary>
        /// Defaults to "02". The ordinal comparison means "2" is treated as a different id.
        /// </summary>
        private string _defaultPayTypeId="02";
        public string DefaultPayTypeId
        {
            get => _defaultPayTypeId;
            set
            {
                if (string.Equals(_defaultPayTypeId, value, StringComparison.Ordinal))
                {
                    return;
                }
                // Any id string is stored. The setter does not check that it matches an existing
                // payment type, and null is accepted.
                _defaultPayTypeId = value;
                OnPropertyChanged(nameof(DefaultPayTypeId));
            }
        }
    }
}
