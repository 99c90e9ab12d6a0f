/*
 * Base class for page view models. It holds a page title and two hotkey flags that notify bindings
 * only when their value changes. It also exposes load, unload and key commands that forward to
 * virtual handlers. Each command is built on first read and cached in its field, so a binding that
 * reads the property again gets the same instance. Subclasses take part by overriding
 * LoadCmdMthod, UnLoadCmdMthod and the Short* key handlers, which all do nothing here, and they
 * share the one static logger.
 */
using System.Threading.Tasks;
using Cashier.Common.Base;
using NLog;
using Prism.Commands;
using Prism.Mvvm;
using System;
using Prism.Ioc;

namespace Cashier.Main.ViewModels
{
    public abstract class CyBaseViewModel : BindableBase
    {
        /// <summary>
        /// Static, so one logger named after this base class serves every derived view model.
        /// </summary>
        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private string _title;

        /// <summary>
        /// 页面标题
        /// </summary>
        public string Title
        {
            get => _title;
            set
            {
                // Ordinal comparison is case-sensitive, so changing "abc" to "ABC" still raises
                // PropertyChanged, while assigning the same string does not.
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }
                _title = value;
                // nameof keeps the notified name in step with the property if it is renamed.
                RaisePropertyChanged(nameof(Title));
            }
        }
        /// <summary>
        /// 是否开启快捷键
        /// </summary>
        private bool _isOpenHotKey;

        /// <summary>
        /// 是否开启快捷键
        /// </summary>
        public bool IsOpenHotKey
        {
            get => _isOpenHotKey;
            set
            {
                // Skipping equal values keeps bindings from being notified when the flag is set to
                // what it already holds.
                if (_isOpenHotKey == value)
                {
                    return;
                }
                _isOpenHotKey = value;
                RaisePropertyChanged(nameof(IsOpenHotKey));
            }
        }


        /// <summary>
        /// 是否显示快捷键提示
        /// </summary>
        private bool _isShowHotKeyTip;

        /// <summary>
        /// 是否显示快捷键提示
        /// </summary>
        public bool IsShowHotKeyTip
        {
            get => _isShowHotKeyTip;
            set
            {
                if (_isShowHotKeyTip == value)
                {
                    return;
                }
                _isShowHotKeyTip = value;
                RaisePropertyChanged(nameof(IsShowHotKeyTip));
            }
        }
        private DelegateCommandAsync loadCmd;
        /// <summary>
        /// Built once on first read; the async command wraps LoadCmdMthod, so an override can await
        /// work when the page loads.
        /// </summary>
        public System.Windows.Input.ICommand LoadCmd => loadCmd ?? (loadCmd = new DelegateCommandAsync(LoadCmdMthod));

        /// <summary>
        /// Built lazily like LoadCmd and routed to the virtual UnLoadCmdMthod.
        /// </summary>
        private DelegateCommand unLoadCmd;
        /// <summary>
        /// 页面关闭时事件
        /// </summary>
        public System.Windows.Input.ICommand UnLoadCmd => unLoadCmd ?? (unLoadCmd = new DelegateCommand(UnLoadCmdMthod));

        /// <summary>
        /// 页面打开时处理事件
        /// </summary>
        public virtual Task LoadCmdMthod()
        {
            // Returns an already completed task, so the load command finishes at once unless a
            // subclass overrides this.
            return Task.FromResult(0);
        }

        /// <summary>
        /// 保存快捷键
        /// </summary>
        public void SaveShort()
        {

        }
        #region 快捷键
        /// <summary>
        /// 页面关闭时处理事件
        /// </summary>
        public virtual void UnLoadCmdMthod()
        {
        }

        private DelegateCommand enterKeyCommand;

        /// <summary>
        /// Each key command below follows the same pattern: the field starts null, the ??
        /// assignment builds the DelegateCommand on first read and later reads reuse it, and
        /// running it calls the matching virtual Short* handler.
        /// </summary>
        public System.Windows.Input.ICommand EnterKeyCommand => enterKeyCommand ?? (enterKeyCommand = new DelegateCommand(ShortEnter));

        private DelegateCommand escKeyCommand;

        public System.Windows.Input.ICommand EscKeyCommand => escKeyCommand ?? (escKeyCommand = new DelegateCommand(ShortEsc));

        private DelegateCommand<object> tabKeyCommand;

        /// <summary>
        /// The only key command with a parameter: whatever command parameter the binding passes
        /// reaches ShortTab as obj.
        /// </summary>
        public System.Windows.Input.ICommand TabKeyCommand => tabKeyCommand ?? (tabKeyCommand = new DelegateCommand<object>(ShortTab));

        private DelegateCommand leftKeyCommand;

        public System.Windows.Input.ICommand LeftKeyCommand => leftKeyCommand ?? (leftKeyCommand = new DelegateCommand(ShortLeft));

        private DelegateCommand rightKeyCommand;

        public System.Windows.Input.ICommand RightKeyCommand => rightKeyCommand ?? (rightKeyCommand = new DelegateCommand(ShortRight));

        private DelegateCommand upKeyCommand;

        public System.Windows.Input.ICommand UpKeyCommand => upKeyCommand ?? (upKeyCommand = new DelegateCommand(ShortUp));

        private DelegateCommand downKeyCommand;

        public System.Windows.Input.ICommand DownKeyCommand => downKeyCommand ?? (downKeyCommand = new DelegateCommand(ShortDown));

        private DelegateCommand addKeyCommand;

        public System.Windows.Input.ICommand AddKeyCommand => addKeyCommand ?? (addKeyCommand = new DelegateCommand(ShortAdd));

        private DelegateCommand subKeyCommand;

        public System.Windows.Input.ICommand SubKeyCommand => subKeyCommand ?? (subKeyCommand = new DelegateCommand(ShortSub));

        private DelegateCommand delKeyCommand;

        public System.Windows.Input.ICommand DelKeyCommand => delKeyCommand ?? (delKeyCommand = new DelegateCommand(ShortDel));

        private DelegateCommand clearKeyCommand;

        public System.Windows.Input.ICommand ClearKeyCommand => clearKeyCommand ?? (clearKeyCommand = new DelegateCommand(ShortClear));

        /// <summary>
        /// 记录打开时的快捷键原始值
        /// </summary>
        private string _originalSnapshot;

        /// <summary>
        /// 回车事件
        /// </summary>
        public virtual void ShortEnter() { }

        /// <summary>
        /// Esc事件
        /// </summary>
        public virtual void ShortEsc() { }

        /// <summary>
        /// Tab事件
        /// </summary>
        public virtual void ShortTab(object obj) { }

        /// <summary>
        /// 向左事件
        /// </summary>
        public virtual void ShortLeft() { }

        /// <summary>
        /// 向右事件
        /// </summary>
        public virtual void ShortRight() { }

        /// <summary>
        /// 向上事件
        /// </summary>
        public virtual void ShortUp() { }

        /// <summary>
        /// 向下事件
        /// </summary>
        public virtual void ShortDown() { }

        /// <summary>
        /// +事件
        /// </summary>
        public virtual void ShortAdd() { }

        /// <summary>
        /// -事件
        /// </summary>
        public virtual void ShortSub() { }

        /// <summary>
        /// 删除事件
        /// </summary>
        public virtual void ShortDel() { }

        /// <summary>
        /// 清空
        /// </summary>
        public virtual void ShortClear() { }
        #endregion
    }
}
