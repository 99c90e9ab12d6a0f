/*
 * Defines data classes whose setters mostly follow one pattern: return early when the new value
 * equals the stored one, otherwise store it and call OnPropertyChanged with the property's name,
 * so listeners only hear about real changes. PosPrintContent also reports each change of its check
 * state through one static delegate that all instances share. PickingSysSetting and RowContent
 * have no change notification. PickingSysSetting makes two of its flags read as false unless its
 * master flag is on.
 */
using Cashier.Common.Enums;
using Cashier.Infrastructure.Model;
using PropertyChanged;
using System;

namespace Cashier.Model
{
    /// <summary>
    /// POS打印设置打印内容
    /// </summary>
    public class PosPrintContent : BaseModel
    {
        /// <summary>
        /// Static, so a single handler slot serves every PosPrintContent instance, and assigning
        /// with = replaces any earlier handler. The delegate receives the instance whose IsChecked
        /// changed. It stays null until something assigns it, which the ?.Invoke below tolerates.
        /// </summary>
        public static Action<PosPrintContent> SelectedLabelContent;

        private String mLabelShowName;

        public String LabelShowName
        {
            get => mLabelShowName;
            set
            {
                // The ordinal comparison treats two nulls as equal and is case-sensitive. Setting
                // "a" over "A" counts as a change and notifies, while setting null over null
                // returns early and notifies nothing.
                if (string.Equals(mLabelShowName, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                mLabelShowName = value;
                // Uses nameof, so renaming the property keeps the notified name in step, unlike
                // the string literals in ViceScreenModel.
                this.OnPropertyChanged(nameof(LabelShowName));
            }
        }

        private String mLabelName;

        public String LabelName
        {
            get => mLabelName;
            set
            {
                if (string.Equals(mLabelName, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                mLabelName = value;
                this.OnPropertyChanged(nameof(LabelName));
            }
        }

        private bool isChecked;

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                this.OnPropertyChanged(nameof(IsChecked));
                // Runs after the field is updated and OnPropertyChanged is called, so a handler
                // that reads IsChecked sees the new value. It fires for both checking and
                // unchecking, but never when the assigned value is unchanged.
                SelectedLabelContent?.Invoke(this);
            }
        }

        private bool isBig;

        public bool IsBig
        {
            get => isBig;
            set
            {
                if (isBig == value)
                {
                    return;
                }
                isBig = value;
                this.OnPropertyChanged(nameof(IsBig));
            }
        }

        private bool isSmall;

        public bool IsSmall
        {
            get => isSmall;
            set
            {
                if (isSmall == value)
                {
                    return;
                }
                isSmall = value;
                this.OnPropertyChanged(nameof(IsSmall));
            }
        }

    }

    /// <summary>
    /// 开启凭证打印开关设置
    /// </summary>
    public class OpenPrintSwitchSetting : BaseModel
    {
        /// <summary>
        /// Starts true, so a new instance reports printing as on until something sets it false.
        /// </summary>
        private bool isOpenPrint = true;

        public bool IsOpenPrint
        {
            get => isOpenPrint;
            set
            {
                if (isOpenPrint == value)
                {
                    return;
                }
                isOpenPrint = value;
                this.OnPropertyChanged(nameof(IsOpenPrint));
            }
        }

    }

    /// <summary>
    /// 拣货单判断
    /// </summary>
    public class PickingSysSetting
    {
        /// <summary>
        /// 是否启用拣货数量判断
        /// </summary>        
        public bool IsPickingQuantity { get; set; }

        /// <summary>
        /// Holds the raw value as last set. The public getter masks it with IsPickingQuantity, so
        /// the stored value survives while the master flag is off.
        /// </summary>
        private bool isPickingQuantity_Lt;
        /// <summary>
        /// 拣货数量是否小于等于商品数量
        /// </summary>        
        public bool IsPickingQuantity_Lt
        {
            // Reads true only when both IsPickingQuantity and the stored flag are true. Example:
            // set IsPickingQuantity_Lt = true while IsPickingQuantity is false, and the getter
            // returns false; later set IsPickingQuantity = true, and it returns true without being
            // set again.
            get => IsPickingQuantity && isPickingQuantity_Lt;
            set
            {
                // Stores the value without checking IsPickingQuantity or notifying, because this
                // class does not derive from BaseModel. Reading it back may therefore differ from
                // what was written.
                isPickingQuantity_Lt = value;
            }
        }

        private bool isPickingQuantity_Gt;
        /// <summary>
        /// 拣货数量是否大于等于商品数量
        /// </summary>
        public bool IsPickingQuantity_Gt
        {
            // Same masking as IsPickingQuantity_Lt. Both this flag and IsPickingQuantity_Lt can be
            // true at once, since nothing here makes them exclusive.
            get => IsPickingQuantity && isPickingQuantity_Gt;
            set
            {
                isPickingQuantity_Gt = value;
            }
        }

        /// <summary>
        /// 是否启用拣货数量判断 当拣货数量超出时根据库存判断
        /// </summary>        
        public bool IsPickingStockQuantity { get; set; }
    }

    /// <summary>
    /// POS打印时所用类
    /// </summary>
    public class RowContent
    {
        /// <summary>
        /// 是否选中打印
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// 内容字段名称
        /// </summary>
        public PayTicketContentType ContentKey { get; set; }

        /// <summary>
        /// 内容值
        /// </summary>
        public object ContentValue { get; set; }

        /// <summary>
        /// 界面展示文字
        /// </summary>
        public string ShowContent { get; set; }

        /// <summary>
        /// 行式
        /// </summary>
        public RowFormat RowFormat { get; set; }

        /// <summary>
        /// 字体
        /// </summary>
        public FontStyle FontSyle { get; set; }

        /// <summary>
        /// 对齐方式
        /// </summary>
        public AlignStyle AlignStyle { get; set; }

        /// <summary>
        /// 生成码大小
        /// </summary>
        public QRCodeSizeMode QRCodeSizeMode { get; set; }

        /// <summary>
        /// 数据类型
        /// </summary>
        public DataType DataType { get; set; }
    }

    /// <summary>
    /// 副显示屏的数据对象
    /// </summary>
    public class ViceScreenModel : BaseModel
    {
        /// <summary>
        /// Amounts are kept as preformatted strings starting at "0.00", and nothing here parses or
        /// validates them.
        /// </summary>
        private string _totalRecivableAmount = "0.00";

        public string totalRecivableAmount
        {
            get => _totalRecivableAmount;
            set
            {
                // The comparison is on text, not numeric value. Changing "0.00" to "0.0" counts as
                // a change and notifies, even though both read as zero.
                if (string.Equals(_totalRecivableAmount, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                _totalRecivableAmount = value;
                // The name is passed as a string literal rather than nameof. Renaming the property
                // without editing this literal sends notifications under the old name.
                this.OnPropertyChanged("totalRecivableAmount");
            }
        }
        private string recivableAmount = "0.00";

        public string RecivableAmount
        {
            get => recivableAmount;
            set
            {
                if (string.Equals(recivableAmount, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                recivableAmount = value;
                this.OnPropertyChanged("RecivableAmount");
            }
        }
        /// <summary>
        /// Backing field for totalOriAmount. The field and property names differ, so keep them
        /// paired when editing.
        /// </summary>
        private string oriAmount = "0.00";

        public string totalOriAmount
        {
            get => oriAmount;
            set
            {
                if (string.Equals(oriAmount, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                oriAmount = value;
                this.OnPropertyChanged("totalOriAmount");
            }
        }

        /// <summary>
        /// Unlike the amounts, the quantity is held as a decimal and starts at zero.
        /// </summary>
        private decimal _totalQuantity;

        public decimal totalQuantity
        {
            get => _totalQuantity;
            set
            {
                // decimal.Equals compares numeric value and ignores scale. Setting 2.50m over 2.5m
                // therefore returns early with no notification, unlike the string amounts above.
                if (decimal.Equals(_totalQuantity, value))
                {
                    return;
                }
                _totalQuantity = value;
                this.OnPropertyChanged("totalQuantity");
            }
        }

        private string discountAmount = "0.00";

        public string totalDiscountAmount
        {
            get => discountAmount;
            set
            {
                if (string.Equals(discountAmount, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                discountAmount = value;
                this.OnPropertyChanged("totalDiscountAmount");
            }
        }

        /// <summary>
        /// The member fields start null rather than "0.00". Assigning null to a still-null field is
        /// treated as unchanged and notifies nothing.
        /// </summary>
        private string _memberName;
        /// <summary>
        /// 会员姓名
        /// </summary>
        public string memberName
        {
            get => _memberName;
            set
            {
                if (string.Equals(_memberName, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                _memberName = value;
                this.OnPropertyChanged("memberName");
            }
        }

        private string _levelName;
        /// <summary>
        /// 会员等级
        /// </summary>
        public string levelName
        {
            get => _levelName;
            set
            {
                if (string.Equals(_levelName, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                _levelName = value;
                this.OnPropertyChanged("levelName");
            }
        }

        private string _days;
        /// <summary>
        /// 会员天数
        /// </summary>
        public string days
        {
            get => _days;
            set
            {
                if (string.Equals(_days, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                _days = value;
                this.OnPropertyChanged("days");
            }
        }
        private string balanceAmount;
        /// <summary>
        /// 会员余额
        /// </summary>
        public string totalBalanceAmount
        {
            get => balanceAmount;
            set
            {
                if (string.Equals(balanceAmount, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                balanceAmount = value;
                this.OnPropertyChanged("totalBalanceAmount");
            }
        }
        private string balancePoint;
        /// <summary>
        /// 会员积分
        /// </summary>
        public string totalBalancePoint
        {
            get => balancePoint;
            set
            {
                if (string.Equals(balancePoint, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                balancePoint = value;
                this.OnPropertyChanged("totalBalancePoint");
            }
        }

        private string memberPhone;
        /// <summary>
        /// 会员电话
        /// </summary>
        public string phone
        {
            get => memberPhone;
            set
            {
                if (string.Equals(memberPhone, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                memberPhone = value;
                this.OnPropertyChanged("phone");
            }
        }

        private string _pointAmount;
        /// <summary>
        /// 积分金额
        /// </summary>
        public string pointAmount
        {
            get => _pointAmount;
            set
            {
                if (string.Equals(_pointAmount, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                _pointAmount = value;
                this.OnPropertyChanged("pointAmount");
            }
        }

        private bool _isPlusMember;
        /// <summary>
        /// 是否是Plus会员
        /// </summary>
        public bool isPlusMember
        {
            get => _isPlusMember;
            set
            {
                if (_isPlusMember == value)
                {
                    return;
                }
                _isPlusMember = value;
                this.OnPropertyChanged("isPlusMember");
            }
        }

        /// <summary>
        /// Defaults to false, so the original amount is reported as hidden until turned on; the
        /// initializer only restates the bool default.
        /// </summary>
        private bool isShowOriAmount = false;
        /// <summary>
        /// 是否显示原价
        /// </summary>
        public bool IsShowOriAmount
        {
            get => isShowOriAmount;
            set
            {
                if (isShowOriAmount == value)
                {
                    return;
                }
                isShowOriAmount = value;
                this.OnPropertyChanged("IsShowOriAmount");
            }
        }
    }

    /// <summary>
    /// 副屏幕设置
    /// </summary>
    public class ViceScreenSetting : BaseModel
    {
        /// <summary>
        /// Starts false, so the secondary view is off on a new instance.
        /// </summary>
        private bool isEnableSencondView;
        public bool IsEnableSencondView
        {
            get => isEnableSencondView;
            set
            {
                if (isEnableSencondView == value)
                {
                    return;
                }
                isEnableSencondView = value;
                this.OnPropertyChanged("IsEnableSencondView");
            }
        }

        /// <summary>
        /// Kept as a string defaulting to "3", so consumers must parse it themselves. Text like
        /// "03" counts as a different value from "3" and triggers a notification.
        /// </summary>
        private string shufflingTime = "3";
        public string ShufflingTime
        {
            get => shufflingTime;
            set
            {
                // For strings, == compares contents ordinally, like the string.Equals checks
                // elsewhere, so this behaves the same despite the different form.
                if (shufflingTime == value)
                {
                    return;
                }
                shufflingTime = value;
                this.OnPropertyChanged("ShufflingTime");
            }
        }

        /// <summary>
        /// Starts false and, like the other settings here, notifies only when the value actually
        /// flips.
        /// </summary>
        private bool isShowWeight;
        public bool IsShowWeight
        {
            get => isShowWeight;
            set
            {
                if (isShowWeight == value)
                {
                    return;
                }
                isShowWeight = value;
                this.OnPropertyChanged("IsShowWeight");
            }
        }
    }
}
