/*
 * Executes Command when a mouse button is pressed anywhere in the window that contains the
 * associated element but not over the element itself, as judged by a hit test. The window handler
 * is subscribed when the element loads and removed on detach. A press whose original source is
 * exactly IgnoreControl never counts, and when IgnoreControl is a TextBox its caret is moved to
 * the end before the command runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Microsoft.Xaml.Behaviors;

namespace TKeyboard.Main.Behavior
{
    public class OutsideClickBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(
                "Command",
                typeof(ICommand),
                typeof(OutsideClickBehavior));

        public static readonly DependencyProperty IgnoreControlProperty =
            DependencyProperty.Register(
                "IgnoreControl",
                typeof(System.Windows.Controls.Control),
                typeof(OutsideClickBehavior));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public System.Windows.Controls.Control IgnoreControl
        {
            get => (System.Windows.Controls.Control)GetValue(IgnoreControlProperty);
            set => SetValue(IgnoreControlProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // 添加空值检查避免潜在异常
            var window = Window.GetWindow(AssociatedObject);
            // GetWindow returns null when the element is not hosted in a Window, in which case no
            // outside presses are watched.
            if (window != null)
            {
                // 订阅PreviewMouseDown事件
                window.PreviewMouseDown += Window_PreviewMouseDown;
            }
        }

        protected override void OnDetaching()
        {
            // 取消订阅PreviewMouseDown事件
            var window = Window.GetWindow(AssociatedObject);
            if (window != null)
            {
                window.PreviewMouseDown -= Window_PreviewMouseDown;
            }

            AssociatedObject.Loaded -= AssociatedObject_Loaded;

            base.OnDetaching();
        }

        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only an exact reference match is skipped; a press whose original source is a part
            // inside the control's template is not caught here.
            if (IgnoreControl != null && e.OriginalSource == IgnoreControl)
            {
                return;
            }

            // 判断鼠标事件是否发生在AssociatedObject外
            var hitResult = VisualTreeHelper.HitTest(AssociatedObject, e.GetPosition(AssociatedObject));
            // HitTest returns null when the point, taken relative to the element, falls on no
            // hit-testable part of it. For example, an element spanning window x 100 to 400
            // pressed at window x 50 gives x -50, so the command runs.
            if (hitResult == null)
            {
                // 鼠标点击在AssociatedObject外
                if (Command != null && Command.CanExecute(null))
                {
                    if (IgnoreControl is TextBox tb)
                    {
                        // 将光标移动到输入内容的末尾，不选中任何文本
                        tb.CaretIndex = tb.Text.Length;
                        tb.SelectionLength = 0;
                    }
                    // 如果绑定了命令则执行命令
                    Command.Execute(null);
                }
            }
        }

        /// <summary>
        /// Walks up visual parents from child and returns true when parent is reached; it stops and
        /// returns false at the first element that is neither Visual nor Visual3D.
        /// </summary>
        private bool IsChildOf(DependencyObject parent, DependencyObject child)
        {
            while (child != null)
            {
                if (child == parent)
                {
                    return true;
                }

                if (child is Visual || child is Visual3D)
                {
                    child = VisualTreeHelper.GetParent(child);
                }
                else
                {
                    break;
                }
            }
            return false;
        }

    }
}
