// Stand-in for Prism (Prism.Wpf): only the members this program calls.
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

namespace Prism.Services.Dialogs
{
    /// <summary>The window that hosts a dialog's view.</summary>
    public interface IDialogWindow
    {
        object Content { get; set; }

        void Close();

        Window Owner { get; set; }

        void Show();

        bool? ShowDialog();

        object DataContext { get; set; }

        event RoutedEventHandler Loaded;

        event EventHandler Closed;

        event CancelEventHandler Closing;

        IDialogResult Result { get; set; }

        Style Style { get; set; }
    }

    /// <summary>The default dialog window: sized to its content, centred on its owner, titled by the view model's Title.</summary>
    public class DialogWindow : Window, IDialogWindow
    {
        public DialogWindow()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            SetBinding(TitleProperty, new Binding(nameof(IDialogAware.Title)));
        }

        public IDialogResult Result { get; set; }
    }
}
