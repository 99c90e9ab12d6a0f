// Stand-in for Prism (Prism.Wpf): only the members this program calls.
namespace Prism.Services.Dialogs
{
    public enum ButtonResult
    {
        Cancel = 2,
        No = 7,
        None = 0,
        OK = 1,
        Retry = 4,
        Yes = 6
    }

    /// <summary>What a dialog closed with: a button and parameters.</summary>
    public interface IDialogResult
    {
        IDialogParameters Parameters { get; }

        ButtonResult Result { get; }
    }

    public class DialogResult : IDialogResult
    {
        public DialogResult()
        {
        }

        public DialogResult(ButtonResult result)
        {
            Result = result;
        }

        public DialogResult(ButtonResult result, IDialogParameters parameters)
        {
            Result = result;
            Parameters = parameters;
        }

        public IDialogParameters Parameters { get; private set; } = new DialogParameters();

        public ButtonResult Result { get; private set; } = ButtonResult.None;
    }
}
