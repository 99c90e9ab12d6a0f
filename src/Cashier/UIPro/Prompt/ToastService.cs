using Infrastructure.Interfaces;
using InfraIcon = Infrastructure.Enums.IconTypeEnum;

namespace Cashier.UIPro.Prompt;

/// <summary>
/// The toast behind IToast: shows the message in the program's tip window, with the matching icon.
/// </summary>
public class ToastService : IToast
{
    public void Show(string message, InfraIcon iconTypeEnum = InfraIcon.None)
    {
        var icon = iconTypeEnum switch
        {
            InfraIcon.CheckMark => IconTypeEnum.Success,
            InfraIcon.InfoExclamationMark => IconTypeEnum.Info,
            InfraIcon.WarnExclamationMark => IconTypeEnum.Warning,
            InfraIcon.ErrorMark => IconTypeEnum.Error,
            _ => IconTypeEnum.None
        };
        Toast.Show(message, icon);
    }
}
