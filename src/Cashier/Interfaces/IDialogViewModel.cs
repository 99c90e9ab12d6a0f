using System.Windows.Input;

namespace Cashier.Interfaces;

/// <summary>
/// Dialog views bind these three commands, and close is kept apart from cancel.
/// </summary>
public interface IDialogViewModel
{
    /// <summary>
    /// 取消
    /// </summary>
    ICommand CancelCmd { get; }
    /// <summary>
    /// 确认
    /// </summary>
    ICommand ConfirmCmd { get; }
    /// <summary>
    /// 关闭
    /// </summary>
    ICommand CloseCmd { get; }
}
