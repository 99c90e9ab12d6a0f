/*
 * Dialog view model that offers three choices for adding an image and reports the chosen one to
 * the dialog's caller through the ButtonResult it closes with: local maps to No, AI to OK, the
 * removal action to Retry and Close to Cancel. The caller tells the choices apart only by these
 * codes, so changing one mapping changes what the caller does. OnDialogOpened sets ShowDelected
 * from the Image parameter before any command can run.
 */
using Prism.Commands;
using Prism.Services.Dialogs;
using PropertyChanged;
using System.Windows;

namespace Product.Main.ViewModel;

[AddINotifyPropertyChangedInterface]
public class AddImageViewModel : IDialogAware
{
    /// <summary>
    /// The dialog shows an empty title.
    /// </summary>
    public string Title => "";
    public event Action<IDialogResult> RequestClose;
    public DelegateCommand LocalCommand { get; set; }
    public DelegateCommand AiCommand { get; set; }
    public DelegateCommand DelectedCommand { get; set; }
    /// <summary>
    /// Bound by the view to decide whether the removal choice is offered, and set on every open.
    /// </summary>
    public bool ShowDelected { get; set; }

    public AddImageViewModel()
    {
        this.LocalCommand = new DelegateCommand(LocalMethod);
        this.AiCommand = new DelegateCommand(AiMethod);
        this.DelectedCommand = new DelegateCommand(DelectedMethod);
    }

    /// <summary>
    /// Cancel is the only result that does not come from one of the three commands.
    /// </summary>
    public void Close()
    {
        RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
        
    }

    private void AiMethod()
    {
        this.RequestClose.Invoke(new DialogResult(ButtonResult.OK));
    }

    private void DelectedMethod()
    {
        this.RequestClose.Invoke(new DialogResult(ButtonResult.Retry));
    }

    private void LocalMethod()
    {
        this.RequestClose.Invoke(new DialogResult(ButtonResult.No));
    }

    #region 弹窗相关

    public bool CanCloseDialog()
    {
        return true;
    }

    public void OnDialogClosed()
    {
        return;
    }

    public void OnDialogOpened(IDialogParameters parameters)
    {
        //Image
        var message = parameters.GetValue<string>("Image");
        // ShowDelected is true only when the Image parameter is present and non-empty.
        if (!string.IsNullOrEmpty(message))
        {
            this.ShowDelected = true;
        }
        else
        {
            this.ShowDelected = false;
        }


    }
    #endregion
}
