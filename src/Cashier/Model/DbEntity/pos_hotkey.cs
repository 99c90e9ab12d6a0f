/*
 * A bindable hotkey record. Every property setter compares the incoming value with its backing
 * field and returns early when they are equal. Otherwise it stores the value and calls
 * OnPropertyChanged, which raises PropertyChanged with the property's own lowercase name. Handlers
 * therefore hear only real changes, and always after the new value is readable from the property.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cashier.Model.DbEntity
{
    
    /// <summary>
    /// pos端热键表
    /// </summary>
    public class pos_hotkey:INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until a handler subscribes; every raise goes through a null-conditional
        /// invoke, so setting properties with no subscribers does nothing extra.
        /// </summary>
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
        private string _keyValue;
        /// <summary>
        /// 快捷键值
        /// </summary>
        public string keyValue
        {
            get => _keyValue;
            set
            {
                // string.Equals here is ordinal and case-sensitive. Changing "f1" to "F1"
                // notifies, while setting null over null returns early.
                if(string.Equals(_keyValue, value)) return;
                _keyValue = value;
                OnPropertyChanged();
            }
        }
        private string _keyName;
        /// <summary>
        /// 快捷键名称
        /// </summary>
        public string keyName
        {
            get => _keyName;
            set
            {
                if(string.Equals(_keyName,value))return;
                _keyName = value;
                OnPropertyChanged();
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
                // Any int is stored; the setter does not restrict values to the documented 1–5
                // codes.
                if(_businessType == value) return;
                _businessType = value;
                OnPropertyChanged();
            }
        }
        private string _keyFunc;
        /// <summary>
        /// 快捷键Func
        /// </summary>
        public string keyFunc
        {
            get => _keyFunc;
            set
            {
                if(string.Equals(_keyFunc, value))return;
                _keyFunc = value;
                OnPropertyChanged();
            }
        }

        private string _showKey;
        /// <summary>
        /// 显示快捷键
        /// </summary>
        public string showKey
        {
            get => _showKey;
            set
            {
                if(string.Equals(_showKey, value))return;
                _showKey = value;
                OnPropertyChanged();
                
                // This raises PropertyChanged a second time with the same name "showKey", so each
                // real change of showKey reaches handlers twice.
                PropertyChanged?.Invoke(this,new PropertyChangedEventArgs(nameof(showKey)));
            }
        }
        private bool _isUsable;
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool isUsable
        {
            get => _isUsable;
            set
            {
                if(_isUsable == value)return;
                _isUsable = value;
                OnPropertyChanged();
            }
        }
        private int _hotKeySetting;
        /// <summary>
        /// 是否默认设置 0否 1是 默认设置不可被删除
        /// </summary>
        public int hotKeySetting
        {
            get => _hotKeySetting;
            set
            {
                // The setter only stores the number; whether a default entry may be deleted is not
                // decided by this class.
                if(_hotKeySetting == value)return;
                _hotKeySetting = value;
                OnPropertyChanged();
            }
        }
        private int _eKey;
        /// <summary>
        /// 快捷键编码，自定义的
        /// </summary>
        public int eKey
        {
            get => _eKey;
            set
            {
                if(_eKey == value)return;
                _eKey = value;
                OnPropertyChanged();
            }
        }

        private int _hotkeyType;
        /// <summary>
        /// 快捷键类型 0：PlaceOrder 1: CashierSetting
        /// </summary>
        public int hotkeyType
        {
            get => _hotkeyType;
            set
            {
                if(_hotkeyType == value)return;
                _hotkeyType = value;
                OnPropertyChanged();
            }
        }

        private string _viewModel;
        /// <summary>
        /// 站位页面ViewModel
        /// </summary>
        public string viewModel
        {
            get => _viewModel;
            set
            {
                if(string.Equals(_viewModel,value))return;
                _viewModel = value;
                OnPropertyChanged();
            }
        }
        private bool _isCommonUse;
        /// <summary>
        /// 是否常用快捷键
        /// </summary>
        public bool isCommonUse
        {
            get => _isCommonUse;
            set
            {
                if(_isCommonUse == value)return;
                _isCommonUse = value;
                OnPropertyChanged();
            }
        }
        private int _sortNum;
        public int sortNum
        {
            get => _sortNum;
            set
            {
                if(_sortNum == value)return;
                _sortNum = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling setter's name, so setters call this with no
        /// argument. For example, the eKey setter produces an event named "eKey". A null event
        /// means no subscribers, and then nothing is raised.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
