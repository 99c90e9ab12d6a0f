/*
 * Watches a TextBlock and runs TruncatedCommand with CommandParameter when its text becomes
 * trimmed. The work happens only while Global.Global.FirstShowPopupEx is true, both when the
 * behavior attaches and when a check runs. If the block is already loaded, the check is queued at
 * Background priority; otherwise it runs on each Loaded event. _wasTrimmed keeps the last result,
 * so the command fires only when the state changes from untrimmed to trimmed.
 */
using Cashier.Common.Global;
using Cashier.Common.Helper;

using Microsoft.Xaml.Behaviors;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Common.Behaviors
{
    public class ReportTruncationBehavior : Behavior<TextBlock>
    {
        public static readonly DependencyProperty TruncatedCommandProperty =
            DependencyProperty.Register(nameof(TruncatedCommand), typeof(ICommand), typeof(ReportTruncationBehavior),
                new PropertyMetadata()
            );

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(ReportTruncationBehavior),
                new PropertyMetadata()
            );

        /// <summary>
        /// Starts false. A first check that finds trimmed text therefore fires the command, and one
        /// that finds untrimmed text stays silent.
        /// </summary>
        private bool _wasTrimmed = false;

        public ICommand TruncatedCommand
        {
            get
            {
                return (ICommand)GetValue(TruncatedCommandProperty);
            }
            set
            {
                SetValue(TruncatedCommandProperty, value);
            }
        }

        public object CommandParameter
        {
            get
            {
                return GetValue(CommandParameterProperty);
            }
            set
            {
                SetValue(CommandParameterProperty, value);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            // Read only once, at attach time. If it is false here, no check is ever scheduled,
            // even if the flag turns true later.
            if (Global.Global.FirstShowPopupEx)
            {
                if (AssociatedObject.IsLoaded)
                {
                    // Background priority lets pending layout finish first, so the trim
                    // measurement uses the final size.
                    Application.Current.Dispatcher.BeginInvoke(new Action(CheckTruncation), System.Windows.Threading.DispatcherPriority.Background);
                }
                else
                {
                    // Loaded can be raised again when the element re-enters the tree, and each
                    // time it re-runs the check.
                    AssociatedObject.Loaded += OnLoaded;
                }
            }

        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            CheckTruncation();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= OnLoaded;
            base.OnDetaching();
        }

        private void CheckTruncation()
        {
            // With no command bound, nothing is measured and _wasTrimmed stays unchanged.
            if (TruncatedCommand == null)
            {
                return;
            }

            if (!Global.Global.FirstShowPopupEx)
            {
                return;
            }

            try
            {
                bool trimmed = TextTruncationHelper.IsTextTrimmed(AssociatedObject);

                // For example, if the first check is trimmed, the command is queued. A later check
                // that is still trimmed does nothing. If the text later becomes untrimmed and then
                // trimmed again, the command fires again.
                if (trimmed != _wasTrimmed)
                {
                    _wasTrimmed = trimmed;

                    if (trimmed)
                    {
                        // CanExecute is evaluated now, but Execute runs afterwards at Background
                        // priority on the application dispatcher.
                        if (TruncatedCommand.CanExecute(CommandParameter))
                        {
                            // Use Dispatcher.BeginInvoke to detach the WPF layout calculation from the command execution
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                TruncatedCommand.Execute(CommandParameter);
                            }), System.Windows.Threading.DispatcherPriority.Background);
                        }
                    }
                }
            }
            catch
            {
                // Ignore
            }
        }
    }
}
