/*
 * Asks the cashier to confirm saving the order as an offline order, and throws
 * OperationCancelledException unless the dialog confirms, so the calling flow stops there.
 */
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Interfaces;
using Cashier.UIPro.Windows;

namespace Cashier.Main.Business.Check;
/// <summary>
/// 收为离线订单前确认的实现类
/// </summary>
public class AddOfflineOrderCheck : IOfflineOrder
{
    public void AddOfflineOrder()
    {
        // Any result other than true counts as a cancel, because the check compares against true.
        if (CyMessageBox.Show(Shared.Language.Strings.Strings.确定收为离线订单,$"{Shared.Language.Strings.Strings.AddErrorOrder1}{Shared.Language.Strings.Strings.以避免发生漏单风险}", Shared.Language.Strings.Strings.Common_Confirm, Shared.Language.Strings.Strings.Common_Cancel) != true)
        {
            throw new OperationCancelledException();
        }
    }
}
