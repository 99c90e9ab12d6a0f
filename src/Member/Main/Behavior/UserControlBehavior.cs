/*
 * Lets XAML bind commands to an element's lifecycle. Loaded, Unloaded and the moment the element
 * becomes visible each execute the matching command, with the behavior itself as the parameter; a
 * null command is skipped. Handlers are wired in OnAttached and removed in OnDetaching.
 * Separately, the IsCanUncheck attached property can be set on any FrameworkElement without
 * attaching the behavior, and marks MouseLeftButtonUp as handled on elements where it is true.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Input;

namespace Member.Main.Behavior
{
    public class UserControlBehavior : Microsoft.Xaml.Behaviors.Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty ShownCommandProperty =
            DependencyProperty.Register("ShownCommand", typeof(ICommand), typeof(UserControlBehavior), new PropertyMetadata((PropertyChangedCallback)null));

        public static readonly DependencyProperty LoadCommandProperty =
            DependencyProperty.Register("LoadCommand", typeof(ICommand), typeof(UserControlBehavior), new PropertyMetadata((PropertyChangedCallback)null));

        public static readonly DependencyProperty UnLoadCommandProperty =
            DependencyProperty.Register("UnLoadCommand", typeof(ICommand), typeof(UserControlBehavior), new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Unlike the three command properties, this one is attached, and its change callback does
        /// the subscription work, so setting it true in XAML is enough to activate it.
        /// </summary>
        public static readonly DependencyProperty IsCanUncheckProperty =
         DependencyProperty.RegisterAttached("IsCanUncheck", typeof(bool), typeof(UserControlBehavior), new UIPropertyMetadata(false, OnIsCanUncheckChanged));

        public ICommand ShownCommand
        {
            get
            {
                return (ICommand)this.GetValue(UserControlBehavior.ShownCommandProperty);
            }
            set
            {
                this.SetValue(UserControlBehavior.ShownCommandProperty, (object)value);
            }
        }

        public ICommand LoadCommand
        {
            get
            {
                return (ICommand)this.GetValue(UserControlBehavior.LoadCommandProperty);
            }
            set
            {
                this.SetValue(UserControlBehavior.LoadCommandProperty, (object)value);
            }
        }

        public ICommand UnLoadCommand
        {
            get
            {
                return (ICommand)this.GetValue(UserControlBehavior.UnLoadCommandProperty);
            }
            set
            {
                this.SetValue(UserControlBehavior.UnLoadCommandProperty, (object)value);
            }
        }

        public UserControlBehavior()
        {
        }

        protected override void OnAttached()
        {
            // Visibility is forwarded as well because an element can be hidden and shown again
            // without being unloaded, which Loaded alone would not report.
            this.AssociatedObject.IsVisibleChanged += new DependencyPropertyChangedEventHandler(this.AssociatedObject_IsVisibleChanged);
            this.AssociatedObject.Loaded += new RoutedEventHandler(this.AssociatedObject_Loaded);
            this.AssociatedObject.Unloaded += new RoutedEventHandler(this.AssociatedObject_Unloaded);
            base.OnAttached();
        }

        private void AssociatedObject_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the change to visible runs ShownCommand; becoming hidden is ignored.
            if (!(bool)e.NewValue)
                return;
            ICommand shownCommand = this.ShownCommand;
            if (shownCommand == null)
                return;
            // Execute is called without consulting CanExecute, and the behavior is the parameter,
            // so the command can reach AssociatedObject through it.
            shownCommand.Execute((object)this);
        }

        protected override void OnDetaching()
        {
            // A new delegate for the same instance method compares equal to the one added, so each
            // -= removes the matching subscription.
            this.AssociatedObject.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(this.AssociatedObject_IsVisibleChanged);
            this.AssociatedObject.Loaded -= new RoutedEventHandler(this.AssociatedObject_Loaded);
            this.AssociatedObject.Unloaded -= new RoutedEventHandler(this.AssociatedObject_Unloaded);
        }

        /// <summary>
        /// Loaded can fire again when the element is re-added to the visual tree, so LoadCommand
        /// may run more than once while the behavior stays attached.
        /// </summary>
        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            ICommand loadCommand = this.LoadCommand;
            if (loadCommand == null)
                return;
            loadCommand.Execute((object)this);
        }

        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            ICommand unLoadCommand = this.UnLoadCommand;
            if (unLoadCommand == null)
                return;
            unLoadCommand.Execute((object)this);
        }

        public static bool GetIsCanUncheck(FrameworkElement item)
        {
            return (bool)item.GetValue(UserControlBehavior.IsCanUncheckProperty);
        }

        public static void SetIsCanUncheck(FrameworkElement item, bool value)
        {
            item.SetValue(UserControlBehavior.IsCanUncheckProperty, value);
        }

        private static void OnIsCanUncheckChanged(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement frameworkElement = (FrameworkElement)d;
            // The callback runs only when the value actually changes, so each switch to true adds
            // the handler once and the next switch to false removes it. The handler is static, so
            // the delegate built here for removal compares equal to the one that was added.
            if ((bool)e.NewValue)
                frameworkElement.MouseLeftButtonUp += new MouseButtonEventHandler(Contorl_MouseRightButtonUp);
            else
                frameworkElement.MouseLeftButtonUp -= new MouseButtonEventHandler(Contorl_MouseRightButtonUp);
        }

        private static void Contorl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Marking the left-button release as handled stops ordinary handlers further along the
            // bubbling route from running; listeners registered with handledEventsToo still
            // receive it.
            e.Handled = true;
        }
    }
}
