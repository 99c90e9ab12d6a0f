/*
 * Base view model for dialogs that reports the outcome through a DialogResult property with change
 * notification. Its commands all go through CloseWindowInternal. Cancel passes false and must pass
 * ValidateClosing; confirm passes true after OnConfirming; null is set directly. Derived classes
 * override these hooks. ReturnCommand only calls ValidateClosing and leaves DialogResult
 * unchanged.
 */
using PropertyChanged;
using Prism.Commands;
using Prism.Mvvm;
using System.ComponentModel;
using System.Windows;

namespace Cashier.UI.ViewModel
{
    /// <summary>
    /// 无特殊业务，单纯界面视图的基类
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class LibViewModelBase : BindableBase
    {
        /// <summary>
        /// null-持续，false-关闭操作被取消，true-成功的完成了关闭操作
        /// </summary>
        private bool? _dialogResult;
        public bool? DialogResult
        {
            get { return _dialogResult; }

            set
            {
                _dialogResult = value;
                // Change notification is raised on every set, including when the value does not
                // change.
                RaisePropertyChanged("DialogResult");
            }
        }

        /// <summary>
        /// Reads the design-mode flag from a new DependencyObject on every access.
        /// </summary>
        public bool IsInDesignMode => DesignerProperties.GetIsInDesignMode(new DependencyObject());

        /// <summary>
        /// 取消当前窗口的操作
        /// </summary>
        public DelegateCommand CloseWindowCommand
        {
            // Each get creates a new DelegateCommand, so two reads of the property give two
            // distinct command objects.
            get
            {
                return new DelegateCommand(CloseWindowCancelled);
            }
        }

        /// <summary>
        /// 确认提交当前窗口所做的操作
        /// </summary>
        public DelegateCommand ConfirmWindowCommand
        {
            get
            {
                return new DelegateCommand(Confirm);
            }
        }

        /// <summary>
        /// 标识用户要返回
        /// </summary>
        public virtual DelegateCommand ReturnCommand
        {
            get
            {
                return new DelegateCommand(GoBack);
            }
        }

        /// <summary>
        /// 初始化窗体的数据
        /// </summary>
        public virtual void InitData()
        {
            return;
        }

        /// <summary>
        /// 在确认按钮被点击的时候执行附加操作
        /// </summary>
        protected virtual void OnConfirming()
        {
            return;
        }

        private void Confirm()
        {
            CloseWindowOk();
        }

        /// <summary>
        /// 在取消的时候执行验证操作
        /// </summary>
        /// <returns>true-通过验证，false-未通过验证则停留在当前窗口</returns>
        public virtual bool ValidateClosing()
        {
            return true;
        }

        /// <summary>
        /// 关闭用户控件对话框
        /// </summary>
        /// <param name="dialogResult">null-持续，false-关闭操作被取消，true-成功的完成了关闭操作</param>
        private void CloseWindowInternal(bool? dialogResult)
        {
            // CloseWindow(false) with ValidateClosing returning false returns early, and
            // DialogResult stays as it was. CloseWindow(true) runs OnConfirming before the value
            // is set, so the confirm hook still sees the old DialogResult.
            if (dialogResult == false)
            {
                if (!ValidateClosing()) return;
            }
            else if (dialogResult == true)
            {
                this.OnConfirming();
            }

            this.DialogResult = dialogResult;

        }

        /// <summary>
        /// 供后台调用
        /// </summary>
        /// <param name="dialogResult">null-持续，false-关闭操作被取消，true-成功的完成了关闭操作</param>

        public void CloseWindow(bool? dialogResult)
        {
            CloseWindowInternal(dialogResult);

        }
        /// <summary>
        /// 供后台调用
        /// </summary>
        public void CloseWindowOk()
        {
            CloseWindowInternal(true);
        }

        protected void CloseWindowCancelled()
        {
            CloseWindowInternal(false);
        }

        private void GoBack()
        {
            ValidateClosing();
        }

    }
}
