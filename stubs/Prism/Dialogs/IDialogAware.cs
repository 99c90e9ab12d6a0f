// Stand-in for Prism (Prism.Wpf): only the members this program calls.
namespace Prism.Services.Dialogs
{
    /// <summary>The view model of a dialog: its title, whether it may close, and its open/close notices.</summary>
    public interface IDialogAware
    {
        bool CanCloseDialog();

        void OnDialogClosed();

        void OnDialogOpened(IDialogParameters parameters);

        string Title { get; }

        /// <summary>Raised by the view model to close its dialog with a result.</summary>
        event Action<IDialogResult> RequestClose;
    }
}
