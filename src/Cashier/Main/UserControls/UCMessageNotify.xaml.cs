/*
 * Shows a bound list of notifications one at a time in a slot that scrolls vertically. It watches
 * the Messages collection: with no messages the slot is empty, with one that message stays still,
 * and with two or more a three-second DispatcherTimer slides the current message up and the next
 * one in from below. _currentIndex, _timer and _isAnimating carry the rotation state between ticks
 * and collection changes.
 */
using Cashier.Main.Models;
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
namespace Cashier.Main.UserControls
{
    public partial class UCMessageNotify : UserControl
    {
        public static readonly DependencyProperty OpenLinkCmdProperty = DependencyProperty.Register(nameof(OpenLinkCmd), typeof(ICommand), typeof(UCMessageNotify), new PropertyMetadata(null));
        public ICommand OpenLinkCmd
        {
            get => (ICommand)GetValue(OpenLinkCmdProperty);
            set => SetValue(OpenLinkCmdProperty, value);
        }

        public static readonly DependencyProperty CloseNotityCmdProperty = DependencyProperty.Register(nameof(CloseNotityCmd), typeof(ICommand), typeof(UCMessageNotify), new PropertyMetadata(null));
        public ICommand CloseNotityCmd
        {
            get { return (ICommand)GetValue(CloseNotityCmdProperty); }
            set { SetValue(CloseNotityCmdProperty, value); }
        }


        public UCMessageNotify()
        {
            InitializeComponent();
            // Timer state follows the visual tree: unloading stops rotation, and loading again
            // rebuilds the display and restarts rotation when there are two or more messages.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void  OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateDisplay();
        }


        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            StopTimer();
        }

        public static readonly DependencyProperty MessagesProperty =
            DependencyProperty.Register(
                nameof(Messages),
                typeof(System.Collections.ObjectModel.ObservableCollection<MessageNotifyModel>),
                typeof(UCMessageNotify),
                new PropertyMetadata(null, OnMessagesChanged));

        public System.Collections.ObjectModel.ObservableCollection<MessageNotifyModel> Messages
        {
            get => (System.Collections.ObjectModel.ObservableCollection<MessageNotifyModel>)GetValue(MessagesProperty);
            set => SetValue(MessagesProperty, value);
        }

        private static void OnMessagesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (UCMessageNotify)d;
            // Detaching from the old collection keeps a replaced list from still driving this
            // control.
            if (e.OldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= control.OnCollectionChanged;
            }

            if (e.NewValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += control.OnCollectionChanged;
            }

            control.UpdateDisplay();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var messages = Messages;
            if (messages == null) return;

            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Replace ||
                e.Action == NotifyCollectionChangedAction.Remove ||
                e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Move actions are ignored. The timer is started only if it is not
                // already running.
                if (messages.Count >= 2 && _timer == null)
                {
                    // Starts the timer only; the content already shown and _currentIndex stay as
                    // they are until the first tick.
                    StartAutoScroll();
                }
                else if (messages.Count < 2)
                {
                    // Dropping below two messages stops rotation and redraws: one message is shown
                    // still, and no messages clear the slot.
                    StopTimer();
                    UpdateDisplay();
                }
                else
                {
                    // With the timer already running, UpdateDisplay changes nothing; new or
                    // replaced items appear as the rotation reaches them, because each tick reads
                    // Messages afresh.
                    UpdateDisplay();
                }
            }
        }

        private void UpdateDisplay()
        {
            var messages = Messages;
            if (messages == null || messages.Count == 0)
            {
                CurrentMessage.Content = null;
                StopTimer();
                return;
            }

            if (messages.Count == 1)
            {
                // Passing null removes any running slide animation on Y, so the local value 0 set
                // next takes effect.
                CurrentTransform.BeginAnimation(TranslateTransform.YProperty, null);
                CurrentTransform.Y = 0;
                CurrentMessage.Content = messages[0];
                NextMessage.Opacity = 0;
                NextMessage.Content = null;
                StopTimer();
            }
            else if (_timer == null)
            {
                // Rotation restarts from the first message whenever a new timer is started here.
                _currentIndex = 0;
                CurrentMessage.Content = messages[0];
                StartAutoScroll();
            }
        }

        private int _currentIndex = 0;
        private DispatcherTimer _timer;
        private bool _isAnimating = false;

        private void StartAutoScroll()
        {
            StopTimer();
            var messages = Messages;
            if (messages == null || messages.Count < 2) return;

            // The timer runs on this control's dispatcher at Background priority, so ticks give
            // way to input and rendering work.
            _timer = new DispatcherTimer(TimeSpan.FromSeconds(3), DispatcherPriority.Background, OnTick, Dispatcher);
            _timer.Start();
        }

        private void StopTimer()
        {
            _timer?.Stop();
            _timer = null;
            _isAnimating = false;
        }

        private void OnTick(object sender, EventArgs e)
        {
            // When Messages is null, the lifted comparison null < 2 is false, so that case falls
            // through to AnimateToNextMessage, which returns on it.
            if (_isAnimating || Messages?.Count < 2) return;
            AnimateToNextMessage();
        }

        private int GetNextIndex()
        {
            // Wraps around: at index 2 of three messages, (2 + 1) % 3 gives 0.
            return (_currentIndex + 1) % Messages.Count;
        }

        private void AnimateToNextMessage()
        {
            if (_isAnimating || Messages == null || Messages.Count < 2) return;

            _isAnimating = true;
            // The list may have shrunk since the last slide, so an index past its end restarts at
            // 0.
            if (_currentIndex >= Messages.Count) _currentIndex = 0;
            _isAnimating = true;
            int nextIndex = GetNextIndex();
            if (nextIndex >= Messages.Count)
            {
                _isAnimating = false;
                return;
            }
            NextMessage.Content = Messages[nextIndex];
            NextMessage.Opacity = 1;
            var duration = new Duration(TimeSpan.FromSeconds(0.5));
            // The current message moves from 0 to -60 while the next moves from 60 to 0, both over
            // 0.5 seconds, so the next message slides up into the current one's place.
            var currentOut = new DoubleAnimation(0, -60, duration);
            var nextIn = new DoubleAnimation(60, 0, duration);

            int completed = 0;
            // Runs once per Completed event; the counter makes the content swap happen only after
            // both animations have finished.
            Action onCompleted = () =>
            {
                if (++completed == 2)
                {
                    // Items can be removed during the half-second slide, so the index is checked
                    // again, falling back to the first message or to nothing.
                    if (_currentIndex >= 0 && _currentIndex < Messages.Count)
                    {
                        CurrentMessage.Content = Messages[_currentIndex];
                    }
                    else if (Messages.Count > 0)
                    {
                        CurrentMessage.Content = Messages[0];
                        _currentIndex = 0;
                    }
                    else
                    {
                        CurrentMessage.Content = null;
                    }

                    CurrentTransform.Y = 0;
                    _isAnimating = false;
                }
            };
            currentOut.Completed += (s, e) => onCompleted();
            nextIn.Completed += (s, e) => onCompleted();

            CurrentTransform.BeginAnimation(TranslateTransform.YProperty, currentOut);
            NextTransform.BeginAnimation(TranslateTransform.YProperty, nextIn);
            // Advanced as soon as the animations start; their Completed handlers run later, so
            // they read the new index. From index 1 of three, nextIndex is 2, and after both
            // animations finish CurrentMessage shows Messages[2].
            _currentIndex = nextIndex;
        }
    }
}
