/*
 * Holds the bindable state of one second-level menu button: its sort value, text, shortcut key,
 * operation type, command, badge, hang-order count and coupon icons. Each setter compares the new
 * value with its backing field. Only when the value differs does it store the value and raise
 * PropertyChanged through OnPropertyChanged, so a bound UI refreshes only on a real change. The
 * properties do not read or depend on one another.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.Main.ViewModels.Goods
{
    /// <summary>
    /// 二级菜单按钮信息
    /// </summary>
    public class ButtonBindingInfo: INotifyPropertyChanged
    {
        private int _sort;

        public int Sort
        {
            get => _sort;
            set
            {
                if (_sort == value)
                {
                    return;
                }
                _sort = value;
                OnPropertyChanged();
            }
        }

        private string? _content;

        public string?  Content
        {
            get => _content;
            set
            {
                // string.Equals on two strings compares ordinally and case-sensitively, so "F1"
                // and "f1" count as different and do notify; two nulls count as equal.
                if (string.Equals(_content,value))
                {
                    return;
                }
                _content = value;
                OnPropertyChanged();
            }
        }
        private string? _shortcutKey;

        /// <summary>  
        /// 快捷键
        /// </summary>  
        public string? ShortcutKey
        {
            get => _shortcutKey;
            set
            {
                if (string.Equals(_shortcutKey,value))
                {
                    return;
                }
                _shortcutKey = value;
                OnPropertyChanged();
            }
        }
        private Model.OperationMenus _operationType;

        public Model.OperationMenus  OperationType
        {
            get => _operationType;
            set
            {
                if (_operationType == value)
                {
                    return;
                }
                _operationType = value;
                OnPropertyChanged();
            }
        }

        private ICommand? _command;

        public ICommand? Command
        {
            get => _command;
            set
            {
                // object.Equals first checks reference identity and then defers to the command's
                // own Equals, so assigning the same instance again raises nothing.
                if (object.Equals(_command,value))
                {
                    return;
                }
                _command = value;
                OnPropertyChanged();
            }
        }

        private int _badge;

        public int Badge
        {
            get => _badge;
            set
            {
                if (_badge == value)
                {
                    return;
                }
                _badge = value;
                OnPropertyChanged();
            }
        }

        private  int _hangOrderCount;
        /// <summary>  
        /// 挂单数量 
        /// </summary>  
        public int HangOrderCount
        {
            get { return _hangOrderCount; }
            set
            {
                if (_hangOrderCount != value)
                {
                    _hangOrderCount = value;
                    OnPropertyChanged();
                }
            }
        }

        private ObservableCollection<ImageSource?>? _couponIconSources;
        public ObservableCollection< ImageSource?>? CouponIconSources
        {
            get => _couponIconSources;
            set
            {
                // Only swapping in a different collection instance notifies here; items added to
                // or removed from the current collection are announced by ObservableCollection's
                // own CollectionChanged event, not by this property.
                if (!ReferenceEquals(_couponIconSources, value))
                {
                    _couponIconSources = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>  
        /// 属性更改事件
        /// </summary>  
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>  
        /// 属性更改通知
        /// </summary>  
        protected void OnPropertyChanged([CallerMemberName]string? propertyName = null)
        {
            // CallerMemberName fills propertyName with the calling property's name, so the setters
            // pass no argument; the null-conditional invoke does nothing when no handler is
            // attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
