using Prism.Services.Dialogs;
using System;

namespace Cashier.Core.Interface
{
    /// <summary>
    /// This is a separate type from Prism.Services.Dialogs.IDialogAware despite having the same
    /// members. Code expecting Prism's interface needs that one implemented.
    /// </summary>
    public interface IDialogAware
    {
        /// <summary>
        /// 是否可以关闭弹窗
        /// </summary>
        /// <returns></returns>
        bool CanCloseDialog();

        /// <summary>
        /// 弹窗关闭前回调
        /// </summary>
        void OnDialogClosed();

        /// <summary>
        /// 弹窗打开后，接受参数
        /// </summary>
        /// <param name="parameters"></param>
        void OnDialogOpened(IDialogParameters parameters);

        /// <summary>
        /// 弹窗标题
        /// </summary>
        String Title { get; set; }

        /// <summary>
        /// 请求关闭
        /// </summary>
        event Action<IDialogResult> RequestClose;

    }
}
