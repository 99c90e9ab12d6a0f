/*
 * Base for the on-screen keyboard views. Subclasses fill Keys through AddKey and bind keys to one
 * KeyCommandHandler each. Construction makes the view its own DataContext and registers its close
 * action in the KeyBoardSettings singleton. Setting IsVisible both collapses or shows the control
 * and reports the new state to that same singleton. Navigation can resize and place the view.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Cashier.UIPro.Controls;
using Prism.Regions;
using TKeyboard.Main.Common;
using TKeyboard.Main.Enum;
using TKeyboard.Share;

namespace TKeyboard.Main.View
{
    /// <summary>
    /// What the two on-screen keyboards share: the keys shown, showing and hiding (IsVisible), and
    /// the navigation parameters the open-keyboard behaviors pass ("position", "width").
    /// </summary>
    public abstract class KeyboardViewBase : UserControl, INavigationAware
    {
        protected KeyboardViewBase()
        {
            DataContext = this;
            // Each construction replaces the previous CloseKeyboard, so the most recently created
            // keyboard is the one that gets closed.
            KeyBoardSettings.Instance.CloseKeyboard = () => IsVisible = false;
        }

        protected KeyCommandHandler Handler { get; } = new KeyCommandHandler();

        public ObservableCollection<KeyModel> Keys { get; } = new ObservableCollection<KeyModel>();

        /// <summary>
        /// Shows or hides the keyboard (Visibility) and tells KeyBoardSettings.KeyboardStatusChanged.
        /// </summary>
        public new bool IsVisible
        {
            // Hidden also counts as not visible; only Visible returns true.
            get => Visibility == Visibility.Visible;
            set
            {
                Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                // Raised on every set, even when the value does not change.
                KeyBoardSettings.Instance.KeyboardStatusChanged?.Invoke(value);
            }
        }

        protected void AddKey(string content, KeyType keyType, System.Windows.Input.ICommand command, int row, int column, int columnSpan = 2)
        {
            // ColumnSpan defaults to 2, one letter key's width, matching AddRow placing keys two
            // columns apart.
            Keys.Add(new KeyModel { Content = content, KeyType = keyType, KeyCommand = command, Row = row, Column = column, ColumnSpan = columnSpan });
        }

        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            var parameters = navigationContext.Parameters;
            if (parameters.ContainsKey("width"))
            {
                Width = parameters.GetValue<double>("width");
            }
            // Only CenterBottom changes alignment; without the parameter, the current alignment
            // stays.
            if (parameters.ContainsKey("position") && parameters.GetValue<KeyboardPosition>("position") == KeyboardPosition.CenterBottom)
            {
                HorizontalAlignment = HorizontalAlignment.Center;
                VerticalAlignment = VerticalAlignment.Bottom;
            }
        }

        /// <summary>
        /// Always true, so the region reuses this instance instead of creating a new keyboard.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext) => true;

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
    }
}
