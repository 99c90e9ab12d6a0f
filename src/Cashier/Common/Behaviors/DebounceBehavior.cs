/*
 * Runs the bound Command once per click and then locks the button for Interval milliseconds. The
 * click disables the button and sets a processing flag; a DispatcherTimer created in OnAttached
 * clears both when it ticks. Further clicks in between are ignored, so at most one execution
 * happens per interval.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Xaml.Behaviors;

namespace Cashier.Common.Behaviors
{
    /// <summary>
    /// 防抖行为（阻止命令重复执行）
    /// </summary>
    public class DebounceBehavior : Behavior<Button>
    {
        private DispatcherTimer _timer;
        /// <summary>
        /// True from a click until the timer ticks; checked first in OnButtonClick to drop repeat
        /// clicks.
        /// </summary>
        private bool _isProcessing;

        /// <summary>
        /// Default 500 ms. The value is read on every click, so a change applies from the next
        /// click.
        /// </summary>
        public static readonly DependencyProperty IntervalProperty =
            DependencyProperty.Register(nameof(Interval), typeof(int),
                typeof(DebounceBehavior), new PropertyMetadata(500));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand),
                typeof(DebounceBehavior));

        public int Interval
        {
            get => (int)GetValue(IntervalProperty);
            set => SetValue(IntervalProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Click += OnButtonClick;
            _timer = new DispatcherTimer();
            _timer.Tick += OnTimerTick;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.Click -= OnButtonClick;
            _timer.Tick -= OnTimerTick;
            _timer.Stop();
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            if (_isProcessing) return;

            _isProcessing = true;
            AssociatedObject.IsEnabled = false;

            // The command gets a null parameter for both CanExecute and Execute, and the lock
            // still starts when CanExecute is false.
            if (Command?.CanExecute(null) == true)
                Command.Execute(null);

            _timer.Interval = TimeSpan.FromMilliseconds(Interval);
            _timer.Start();
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // Stopping on the first tick makes the timer act as a one-shot delay.
            _timer.Stop();
            _isProcessing = false;
            AssociatedObject.IsEnabled = true;
        }
    }
}
