/*
 * Code-behind for a user control that forwards left-button presses on the border and work area,
 * work-area mouse moves, left-button releases and canvas key presses to commands on its
 * EditLabelTemplateViewModel data context.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Printer.Main.ViewModels.Template;

namespace Printer.Main.Views.Template
{
    /// <summary>
    /// EditLabelTemplateView.xaml 的交互逻辑
    /// </summary>
    public partial class EditLabelTemplateView : UserControl
    {
        public EditLabelTemplateView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The 'as' cast yields null when DataContext is unset or of another type, and each
        /// handler's null-conditional call then drops the event rather than throwing.
        /// </summary>
        private EditLabelTemplateViewModel ViewModel => DataContext as EditLabelTemplateViewModel;

        // The view model's work-area commands read the mouse or key event itself, so these
        // handlers hand it over.
        private void border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel?.BorderWorkAreaMouseLeftCommand.Execute(e);
        }

        private void workArea_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel?.WorkAreaMouseLeftCommand.Execute(e);
        }

        private void workArea_MouseMove(object sender, MouseEventArgs e)
        {
            ViewModel?.WorkAreaMouseMoveCommand.Execute(e);
        }

        private void workArea_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The release goes to MouseLeftButtonUpCommand, which lacks the work-area prefix the
            // press and move commands carry.
            ViewModel?.MouseLeftButtonUpCommand.Execute(e);
        }

        private void canvas_KeyDown(object sender, KeyEventArgs e)
        {
            ViewModel?.CanvasKeyDownCommand.Execute(e);
        }
    }
}
