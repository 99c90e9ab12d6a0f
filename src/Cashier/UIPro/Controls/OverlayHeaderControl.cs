/*
 * A HeaderedContentControl with two overlay layers, each with a visibility flag and its own
 * content, plus a header height and a back command, all as dependency properties for the control
 * template. The static constructor points the default style at this type. OnApplyTemplate finds
 * the template part "btnBack" and hooks its Click to run BackCommand, so the back action reaches
 * whatever command the host binds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.UIPro.Controls
{
    public class OverlayHeaderControl : HeaderedContentControl
    {
        /// <summary>
        /// Both overlay flags default to false, so overlays start hidden.
        /// </summary>
        public static readonly DependencyProperty IsOverlayVisibleProperty = DependencyProperty.Register(
           "IsOverlayVisible", typeof(bool), typeof(OverlayHeaderControl), new PropertyMetadata(false));
        public bool IsOverlayVisible
        {
            get { return (bool)GetValue(IsOverlayVisibleProperty); }
            set { SetValue(IsOverlayVisibleProperty, value); }
        }

        public static readonly DependencyProperty OverlayContentProperty = DependencyProperty.Register(
                 "OverlayContent", typeof(object), typeof(OverlayHeaderControl), new PropertyMetadata(null));
        public object OverlayContent
        {
            get { return GetValue(OverlayContentProperty); }
            set { SetValue(OverlayContentProperty, value); }
        }

        /// <summary>
        /// No metadata, so BackCommand is null unless bound, and pressing back then does nothing.
        /// </summary>
        public static readonly DependencyProperty BackCommandProperty = DependencyProperty.Register(
                     "BackCommand", typeof(ICommand), typeof(OverlayHeaderControl));


        public static readonly DependencyProperty IsSecondaryOverlayVisibleProperty = DependencyProperty.Register(
          "IsSecondaryOverlayVisible", typeof(bool), typeof(OverlayHeaderControl), new PropertyMetadata(false));
        public bool IsSecondaryOverlayVisible
        {
            get { return (bool)GetValue(IsSecondaryOverlayVisibleProperty); }
            set { SetValue(IsSecondaryOverlayVisibleProperty, value); }
        }

        public static readonly DependencyProperty SecondaryOverlayContentProperty = DependencyProperty.Register(
                 "SecondaryOverlayContent", typeof(object), typeof(OverlayHeaderControl), new PropertyMetadata(null));
        public object SecondaryOverlayContent
        {
            get { return GetValue(SecondaryOverlayContentProperty); }
            set { SetValue(SecondaryOverlayContentProperty, value); }
        }

        /// <summary>
        /// Header height is an int defaulting to 60.
        /// </summary>
        public static readonly DependencyProperty HeaderHeightProperty = DependencyProperty.Register(
             "HeaderHeight", typeof(int), typeof(OverlayHeaderControl), new PropertyMetadata(60));
        public int HeaderHeight
        {
            get { return (int)GetValue(HeaderHeightProperty); }
            set { SetValue(HeaderHeightProperty, value); }
        }

        public ICommand BackCommand
        {
            get { return (ICommand)GetValue(BackCommandProperty); }
            set { SetValue(BackCommandProperty, value); }
        }

        static OverlayHeaderControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OverlayHeaderControl),
              new FrameworkPropertyMetadata(typeof(OverlayHeaderControl)));

        }
        /// <summary>
        /// Runs each time a template is applied; a template without an ImageButton named "btnBack"
        /// leaves back unwired.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var btnBack = GetTemplateChild("btnBack") as ImageButton;
            if (null != btnBack)
            {
                btnBack.Click += BtnBack_Click;
            }
        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            if (null != this.BackCommand)
            {
                // The command runs with a null parameter, and CanExecute is not checked first.
                this.BackCommand.Execute(null);
            }
        }
    }
}
