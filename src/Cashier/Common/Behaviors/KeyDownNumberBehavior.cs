/*
 * Turns digit key presses on the attached element into Command executions: top-row and numeric-pad
 * digits pass their value 0 to 9, Backspace passes null, and every other key is ignored. The
 * element is focused once the dispatcher reaches idle priority after attachment, so it can receive
 * key events without first being clicked.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Cashier.Common.Behaviors
{
    /// <summary>
    /// 数字键绑定行为类，实现通过键盘数字键（0-9）触发命令的功能。
    /// </summary>
    public class KeyDownNumberBehavior : Behavior<UIElement>
    {
        /// <summary>
        /// 命令依赖属性
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand),
                typeof(KeyDownNumberBehavior));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
        protected override void OnAttached()
        {
            base.OnAttached();
            // ApplicationIdle priority delays the focus call until the dispatcher has finished its
            // higher-priority work.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                AssociatedObject.Focus();

            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);

            AssociatedObject.PreviewKeyDown += AssociatedObject_PreviewKeyDown;
        }


        private void AssociatedObject_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var key = e.Key;

            int? digit;

            // Digit keys are consecutive in the Key enum, so subtraction gives the value, for
            // example Key.NumPad7 - Key.NumPad0 = 7. CanExecute is not consulted, and the key is
            // not marked handled, so it still reaches the element.
            if (key >= Key.D0 && key <= Key.D9) digit = key - Key.D0;
            else if (key >= Key.NumPad0 && key <= Key.NumPad9) digit = key - Key.NumPad0;
            else if (key == Key.Back) digit = null;
            else return;

            // 执行命令
            Command?.Execute(digit);
        }
    }
}
