/*
 * Represents one selectable payment option on screen: its id, icon, translated name, tag,
 * commands, sign type and sign, linked SymeDorPayMode, status flags, amount and group-buy data.
 * Each setter returns early when the value is unchanged. It then either writes the field and calls
 * OnPropertyChanged, or hands both steps to SetProperty from ModelBase. Only IsChecked does more,
 * invoking the ChangeChanged callback with this instance after a real change. Reference-type
 * properties compare with object.Equals, so swapping in a new object notifies while editing the
 * current one does not.
 */
using Cashier.Common.Enums;
using Cashier.Common.Model;
using Cashier.Model.InpcBase;
using Shared.Language.Helper;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Cashier.Model.Pay
{
    /// <summary>
    /// 支付方式实体类
    /// </summary>
    public class PayTypeModel : ModelBase
    {
        /// <summary>
        /// 支付方式标识
        /// </summary>
        private long id;
        public long Id
        {
            get => id;
            set
            {
                if (id == value) return;
                id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// A public delegate field, not an event; IsChecked invokes it with the model whose check
        /// state changed. Assigning with = replaces any earlier handler, while += chains handlers.
        /// When it is null, the check change still happens without a callback.
        /// </summary>
        public Action<PayTypeModel> ChangeChanged;        

        /// <summary>
        /// 支付方式图标
        /// </summary>
        private string imageSource;
        public string ImageSource
        {
            get => imageSource;
            set
            {
                if (string.Equals(imageSource, value, StringComparison.Ordinal))
                {
                    return;
                }
                imageSource = value;
                OnPropertyChanged(nameof(ImageSource));
            }
        }

        /// <summary>
        /// 支付方式名称
        /// </summary>
        private string text;
        public string Text
        {
            get => text;
            set
            {
                // The check compares the raw incoming value with the already translated text. If
                // translation changes the string, assigning the same key twice passes this check
                // both times, so it is translated and notified again. If translation leaves the
                // string unchanged, the second assignment returns here.
                if (string.Equals(text, value, StringComparison.Ordinal))
                {
                    return;
                }
                //先翻译下，再赋值
                text = LocalizationHelper.GetString(value);
                // The change is raised after the translated text is stored, so bound views read
                // the translation rather than the key.
                OnPropertyChanged(nameof(Text));
            }
        }

        /// <summary>
        /// 支付方式标签
        /// </summary>
        private int tag;
        public int Tag
        {
            get => tag;
            set
            {
                if (tag == value)
                {
                    return;
                }
                tag = value;
                OnPropertyChanged(nameof(Tag));
            }
        }

        /// <summary>
        /// 支付下命令
        /// </summary>
        private ICommand command;
        public ICommand Command
        {
            get => command;
            set
            {
                // The static object.Equals is null-safe. For command types that do not override
                // Equals it compares references, so assigning a different command instance
                // notifies.
                if (Equals(command, value))
                {
                    return;
                }
                command = value;
                OnPropertyChanged(nameof(Command));
            }

        }

        /// <summary>
        /// 取消支付下命令
        /// </summary>
        private ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get => cancelCommand;
            set
            {
                if (Equals(cancelCommand, value))
                {
                    return;
                }
                cancelCommand = value;
                OnPropertyChanged(nameof(CancelCommand));
            }
        }

        /// <summary>
        /// 支付命令参数
        /// </summary>
        private object commandParameter;
        public object CommandParameter
        {
            get => commandParameter;
            set
            {
                // CommandParameter is an object. For boxed values such as ints, object.Equals
                // compares contents, so assigning another boxed 5 while 5 is held returns early.
                if (Equals(commandParameter, value))
                {
                    return;
                }
                commandParameter = value;
                OnPropertyChanged(nameof(CommandParameter));
            }

        }

        /// <summary>
        /// 支付方式类型
        /// </summary>
        private PmSignType pmSignType;
        public PmSignType PmSignType
        {
            get => pmSignType;
            set
            {
                if (pmSignType == value)
                {
                    return;
                }
                pmSignType = value;
                OnPropertyChanged(nameof(PmSignType));
            }
        }

        /// <summary>
        /// 支付方式渠道标识
        /// </summary>
        private string pmSign;
        public string PmSign
        {
            get => pmSign;
            set
            {
                if (string.Equals(pmSign, value, StringComparison.Ordinal))
                {
                    return;
                }
                pmSign = value;
                OnPropertyChanged(nameof(PmSign));
            }
        }

        /// <summary>
        /// posPayMode
        /// </summary>
        private SymeDorPayMode posPayMode;
        /// <summary>
        /// Replacing the object notifies. Changes made inside the current SymeDorPayMode raise
        /// nothing here.
        /// </summary>
        public SymeDorPayMode PosPayMode
        {
            get => posPayMode;
            set
            {
                if (Equals(posPayMode, value))
                {
                    return;
                }
                posPayMode = value;
                OnPropertyChanged(nameof(PosPayMode));
            }
        }

        /// <summary>
        /// 是否在线支付
        /// </summary>
        private bool _isOnlinePay;
        public bool IsOnlinePay
        {
            get => _isOnlinePay;
            set
            {
                // Unlike the properties above, these flags store and notify through SetProperty
                // instead of writing the field and calling OnPropertyChanged. The early return
                // before it still skips unchanged values.
                if (_isOnlinePay == value)
                {
                    return;
                }
                SetProperty(ref _isOnlinePay, value, propertyName: nameof(IsOnlinePay));
            }
        }

        /// <summary>
        /// 是否可用状态
        /// </summary>
        private bool _isNotConnect;
        public bool IsNotConnect
        {
            get => _isNotConnect;
            set
            {
                if (_isNotConnect == value)
                {
                    return;
                }
                SetProperty(ref _isNotConnect, value, propertyName: nameof(IsNotConnect));
            }
        }

        /// <summary>
        /// 键盘快捷键
        /// </summary>
        private string _shortcutKey;
        public string ShortcutKey
        {
            get => _shortcutKey;
            set
            {
                if (string.Equals(_shortcutKey, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref _shortcutKey, value, propertyName: nameof(ShortcutKey));
            }
        }
        /// <summary>
        /// 选择
        /// </summary>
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
                // The new value is stored and notified before the callback runs, so a
                // ChangeChanged handler reading IsChecked sees it. Because of the early return,
                // handlers run only on an actual change, not when the same value is reassigned.
                SetProperty(ref isChecked, value, propertyName: nameof(IsChecked));
                ChangeChanged?.Invoke(this);
            }
        }

        /// <summary>
        /// 支付金额 公用，主要通用型的支付
        /// </summary>
        private decimal payAmt;
        public decimal PayAmt
        {
            get => payAmt;
            set
            {
                // With 20.0 stored, assigning 20.00 returns here, since decimal.Equals ignores
                // scale.
                if (decimal.Equals(payAmt, value))
                {
                    return;
                }
                payAmt = value;
                OnPropertyChanged(nameof(PayAmt));
            }
        }
        #region 团购渠道相关

        /// <summary>
        /// 标签
        /// </summary>
        private List<string> lableList;
        public List<string> LableList
        {
            get => lableList;
            set
            {
                // List<string> raises no change events itself, so adding to or removing from the
                // current list updates no binding. Only assigning a different list instance
                // notifies.
                if (Equals(lableList, value))
                {
                    return;
                }
                lableList = value;
                OnPropertyChanged(nameof(LableList));
            }
        }

        /// <summary>
        /// 绑定团购列表
        /// </summary>
        private List<GroupVoucherInfo> groupVoucherList;
        public List<GroupVoucherInfo> GroupVoucherList
        {
            get => groupVoucherList;
            set
            {
                // Same rule as LableList: only replacing the list notifies, and editing a
                // GroupVoucherInfo inside it raises nothing for this property.
                if (Equals(groupVoucherList, value))
                {
                    return;
                }
                groupVoucherList = value;
                OnPropertyChanged(nameof(GroupVoucherList));
            }

        }

        #endregion

        private bool _isNotActiveGroup;

        public bool IsNotActiveGroup
        {
            get => _isNotActiveGroup;
            set
            {
                if (_isNotActiveGroup == value)
                {
                    return;
                }
                // Uses the same guard-then-SetProperty pattern as IsOnlinePay and IsNotConnect.
                SetProperty(ref _isNotActiveGroup, value, propertyName: nameof(IsNotActiveGroup));
            }
        }
    }
}
