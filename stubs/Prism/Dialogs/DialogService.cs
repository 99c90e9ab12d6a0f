// Stand-in for Prism (Prism.Wpf): only the members this program calls.
using System.ComponentModel;
using System.Windows;
using Prism.Constants;
using Prism.Ioc;
using Prism.Mvvm;

namespace Prism.Services.Dialogs
{
    /// <summary>Shows dialogs registered with RegisterDialog.</summary>
    public interface IDialogService
    {
        /// <summary>Shows the dialog registered under the name modally; the callback gets its result once it is closed.</summary>
        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);
    }

    /// <summary>
    /// Creates the dialog window (the registered IDialogWindow), resolves the dialog's view by name and gives it its view model, which must be
    /// IDialogAware. The window shares the view model as DataContext and is owned by the active
    /// window. The view model's RequestClose closes the window with that result; CanCloseDialog
    /// can refuse a close; once closed the view model gets OnDialogClosed and the callback the
    /// result (ButtonResult.None when none was given).
    /// </summary>
    public class DialogService : IDialogService
    {
        private readonly IContainerExtension _containerExtension;

        public DialogService(IContainerExtension containerExtension)
        {
            _containerExtension = containerExtension;
        }

        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            parameters ??= new DialogParameters();
            IDialogWindow window = _containerExtension.Resolve<IDialogWindow>();
            ConfigureEvents(window, callback);
            ConfigureContent(name, window, parameters);
            window.ShowDialog();
        }

        private void ConfigureContent(string dialogName, IDialogWindow window, IDialogParameters parameters)
        {
            object content = _containerExtension.Resolve(typeof(object), dialogName);
            if (!(content is FrameworkElement dialogContent)) throw new NullReferenceException(ErrorMessages.DialogContentNotFrameworkElement);
            ViewModelLocator.AutowireViewModel(dialogContent);
            if (!(dialogContent.DataContext is IDialogAware viewModel)) throw new NullReferenceException(ErrorMessages.DialogViewModelNotDialogAware);

            window.Content = dialogContent;
            window.DataContext = viewModel;
            if (window.Owner == null)
                window.Owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);

            MvvmHelpers.ViewAndViewModelAction<IDialogAware>(viewModel, d => d.OnDialogOpened(parameters));
        }

        private static void ConfigureEvents(IDialogWindow window, Action<IDialogResult> callback)
        {
            Action<IDialogResult> requestCloseHandler = result =>
            {
                window.Result = result;
                window.Close();
            };

            RoutedEventHandler loadedHandler = null;
            loadedHandler = (o, e) =>
            {
                window.Loaded -= loadedHandler;
                ViewModelOf(window).RequestClose += requestCloseHandler;
            };
            window.Loaded += loadedHandler;

            CancelEventHandler closingHandler = (o, e) =>
            {
                if (!ViewModelOf(window).CanCloseDialog()) e.Cancel = true;
            };
            window.Closing += closingHandler;

            EventHandler closedHandler = null;
            closedHandler = (o, e) =>
            {
                window.Closed -= closedHandler;
                window.Closing -= closingHandler;
                IDialogAware viewModel = ViewModelOf(window);
                viewModel.RequestClose -= requestCloseHandler;
                viewModel.OnDialogClosed();
                window.Result ??= new DialogResult();
                callback?.Invoke(window.Result);
                window.DataContext = null;
                window.Content = null;
            };
            window.Closed += closedHandler;
        }

        private static IDialogAware ViewModelOf(IDialogWindow window) => (IDialogAware)window.DataContext;
    }
}
