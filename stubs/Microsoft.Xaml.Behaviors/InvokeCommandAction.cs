// Stand-in for Microsoft.Xaml.Behaviors.Wpf: only the members this program uses.
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// Executes Command with CommandParameter when its trigger fires, if the command can execute;
    /// with PassEventArgsToCommand and no CommandParameter, the event's arguments are the parameter.
    /// </summary>
    public class InvokeCommandAction : Animatable
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(InvokeCommandAction));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(InvokeCommandAction));

        public static readonly DependencyProperty PassEventArgsToCommandProperty =
            DependencyProperty.Register(nameof(PassEventArgsToCommand), typeof(bool), typeof(InvokeCommandAction));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public bool PassEventArgsToCommand
        {
            get => (bool)GetValue(PassEventArgsToCommandProperty);
            set => SetValue(PassEventArgsToCommandProperty, value);
        }

        internal void Invoke(EventArgs eventArgs)
        {
            // This stub builds the parameter only from CommandParameter or the raw event
            // arguments; the library's InvokeCommandAction can also convert the arguments through
            // EventArgsConverter or EventArgsParameterPath.
            object parameter = CommandParameter ?? (PassEventArgsToCommand ? eventArgs : null);
            if (Command != null && Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new InvokeCommandAction();
        }
    }
}
