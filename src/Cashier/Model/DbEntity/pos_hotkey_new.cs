/*
 * A bindable hotkey definition that keeps the key code and the modifier combination as ints,
 * alongside a name, business type, function name and a type flag. Every setter skips equal values
 * and otherwise stores the value and notifies through OnPropertyChanged with the member's name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Cashier.Model.Enums;

namespace Cashier.Model.DbEntity
{
    public class pos_hotkey_new:INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private long _id;

        /// <summary>
        /// 响应式主键
        /// </summary>
        public long id
        {
            get => _id;
            set
            {
                if(_id == value) return;
                _id = value;
                OnPropertyChanged();
            }
        }
        

        /// <summary>
        /// The key is compared as a plain int, so a change is detected only when the numeric code
        /// differs; 0 is the unset default.
        /// </summary>
        private int _keyValue;

        /// <summary>
        /// 主键代码
        /// </summary>
        public int keyValue
        {
            get => _keyValue;
            set
            {
                if (_keyValue == value)
                {
                    return;
                }

                _keyValue = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The combined modifier keys are kept as one int and compared as a whole, so any change in
        /// the combination notifies once.
        /// </summary>
        private int _modifiers;

        /// <summary>
        /// 联合键
        /// </summary>
        public int modifiers
        {
            get => _modifiers;
            set
            {
                if (_modifiers == value)
                {
                    return;
                }

                _modifiers = value;
                OnPropertyChanged();
            }
        }

        private string _keyName;

        /// <summary>
        /// 按键名称
        /// </summary>
        public string keyName
        {
            get => _keyName;
            set
            {
                // The ordinal, case-sensitive comparison means a case-only rename counts as a
                // change.
                if (string.Equals(_keyName, value))
                {
                    return;
                }

                _keyName = value;
                OnPropertyChanged();
                // After the "keyName" event, a second event named "KeyName" with a capital K is
                // raised. Listeners using either spelling are refreshed, and a handler that
                // accepts both sees two events per change.
                PropertyChanged?.Invoke(this,new PropertyChangedEventArgs("KeyName"));
            }
        }
        private int _businessType;
        /// <summary>
        /// 业务类型：1-商品管理 2-日常操作 3-订单管理 4-报表 5-其他
        /// </summary>
        public int businessType
        {
            get => _businessType;
            set
            {
                if(_businessType == value) return;
                _businessType = value;
                OnPropertyChanged();
            }
        }
        private string _funcName;

        /// <summary>
        /// 方法名称
        /// </summary>
        public string funcName
        {
            get => _funcName;
            set
            {
                if (string.Equals(_funcName, value))
                {
                    return;
                }
                _funcName = value;
                OnPropertyChanged();
            }
        }
        private int _hotkeyType;

        /// <summary>
        /// 0：键盘事件 1：方法
        /// </summary>
        public int hotkeyType
        {
            get => _hotkeyType;
            set
            {

                // Documented values are 0 for a keyboard event and 1 for a method; other ints are
                // stored without a check.
                if (_hotkeyType == value)
                {
                    return;
                }

                _hotkeyType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A null event means no subscribers, so setters can run before any binding exists.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
