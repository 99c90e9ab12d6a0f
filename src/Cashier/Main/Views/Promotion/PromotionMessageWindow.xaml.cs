/*
 * Defines a modal promotion message dialog and a static helper that keeps at most one such dialog
 * open at a time. Show takes button mode, button texts, title parts and content blocks, assigns
 * them to dependency properties that the window binds to through itself, and blocks in ShowDialog.
 * OK yields true; Cancel, the close button and a call rejected because a dialog is already visible
 * all yield false. PromotionMsgContent is the plain data shape of one content block.
 */
using Cashier.UIPro.Windows;
using Shared.Language.Helper;
using System.Collections.Generic;
using System.Windows;

namespace Cashier.Main.Views.Promotion
{
    /// <summary>
    /// PromotionMessageWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PromotionMessageWindow
    {
        #region DependencyProperty
        /// <summary>
        /// The default metadata holds one list instance shared by every window that never sets this
        /// property, so mutating that default list would affect all of them; Show always assigns a
        /// new list.
        /// </summary>
        public static readonly DependencyProperty MessageBoxTitlePartsProperty =
            DependencyProperty.Register(nameof(MessageBoxTitleParts), typeof(List<CyMessagePart>), typeof(PromotionMessageWindow),
                                                     new PropertyMetadata(new List<CyMessagePart>()));
        public List<CyMessagePart> MessageBoxTitleParts
        {
            get { return (List<CyMessagePart>)GetValue(MessageBoxTitlePartsProperty); }
            set { SetValue(MessageBoxTitlePartsProperty, value); }
        }

        public List<PromotionMsgContent> MsgContent
        {
            get { return (List<PromotionMsgContent>)GetValue(MsgContentProperty); }
            set { SetValue(MsgContentProperty, value); }
        }

        public string CancelContext
        {
            get { return (string)GetValue(CancelContextProperty); }
            set { SetValue(CancelContextProperty, value); }
        }

        public string OkContent
        {
            get { return (string)GetValue(OkContentProperty); }
            set { SetValue(OkContentProperty, value); }
        }

        /// <summary>
        /// Same shared-default rule; Show assigns the caller's list itself rather than a copy, so
        /// the window reads whatever that list holds.
        /// </summary>
        public static readonly DependencyProperty MsgContentProperty =
            DependencyProperty.Register("MsgContent", typeof(List<PromotionMsgContent>), typeof(PromotionMessageWindow), new PropertyMetadata(new List<PromotionMsgContent>()));


        /// <summary>
        /// The localized default is fetched once, when the static fields initialize, and is kept
        /// for every later window; only the overload without a cancel text relies on it.
        /// </summary>
        public static readonly DependencyProperty CancelContextProperty =
            DependencyProperty.Register("CancelContext", typeof(string), typeof(PromotionMessageWindow), new PropertyMetadata(LocalizationHelper.GetString("Common_Cancel")));

        /// <summary>
        /// Fetched once at type initialization like the cancel text; both Show overloads overwrite
        /// it with okContext.
        /// </summary>
        public static readonly DependencyProperty OkContentProperty =
            DependencyProperty.Register("OkContent", typeof(string), typeof(PromotionMessageWindow), new PropertyMetadata(LocalizationHelper.GetString("确定")));

        /// <summary>
        /// 消息按钮
        /// </summary>
        public static readonly DependencyProperty CyMessageBoxButtonProperty =
            DependencyProperty.Register("CyMessageBoxButton", typeof(CyMessageBoxButton), typeof(PromotionMessageWindow)
                , new PropertyMetadata(CyMessageBoxButton.OKCancel, new PropertyChangedCallback(CyMessageBoxButtonChanged)));
        public CyMessageBoxButton CyMessageBoxButton
        {
            get { return (CyMessageBoxButton)GetValue(CyMessageBoxButtonProperty); }
            set { SetValue(CyMessageBoxButtonProperty, value); }
        }
        /// <summary>
        /// Acts only on a change to OK: it collapses the cancel button and restyles the OK button
        /// with the TButtonCancelStyle resource, and FindResource throws if that key can't be
        /// found. Switching back to OKCancel restores neither. Because the callback runs only on
        /// changes, a window left at the default OKCancel never reaches it.
        /// </summary>
        private static void CyMessageBoxButtonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is PromotionMessageWindow cyWindow)
            {
                var newState = e.NewValue;
                if (newState is CyMessageBoxButton option)
                {
                    if (option == CyMessageBoxButton.OK)
                    {
                        cyWindow.btnCancel.Visibility = Visibility.Collapsed;
                        cyWindow.btn_OK.Style = (Style)cyWindow.FindResource("TButtonCancelStyle");
                    }
                }

            }
        }
        #endregion


        public PromotionMessageWindow()
        {
            InitializeComponent();
            // Binding to itself lets the XAML reach the message properties directly through
            // DataContext.
            DataContext = this;
        }
        /// <summary>
        /// Outcome kept on the window: true for OK, false for Cancel, null when closed through the
        /// close button.
        /// </summary>
        public bool? DResult { get; set; }
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            DResult = null;
            Close();
        }
        private void OKClick(object sender, RoutedEventArgs e)
        {
            DResult = true;
            // Setting DialogResult on a window shown with ShowDialog also closes it and makes
            // ShowDialog return this value.
            DialogResult = true;
        }
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            DResult = false;
            DialogResult = false;
        }
    }

    public static class PromotionMessageBox
    {
        /// <summary>
        /// The dialog currently open, or null; read and written only while holding _lockObject.
        /// </summary>
        private static PromotionMessageWindow _currentWindow = null;
        private static readonly object _lockObject = new object();

        public static bool Show(CyMessageBoxButton cyMessageBox, string okContext,string cancelContext, CyMessagePart[] titleParts, List<PromotionMsgContent> contents, params CyMessagePart[] parts)
        {
            lock (_lockObject)
            {
                // A second request while a dialog is visible restores and focuses the existing one
                // and returns false at once instead of stacking another dialog.
                if (_currentWindow != null && _currentWindow.IsVisible)
                {
                    if (_currentWindow.WindowState == WindowState.Minimized) _currentWindow.WindowState = WindowState.Normal;
                    _currentWindow.Activate();
                    return false;
                }

                // titleParts is copied into a new list, and the List constructor throws
                // ArgumentNullException if the array is null.
                var window = new PromotionMessageWindow
                {
                    MessageBoxTitleParts = new List<CyMessagePart>(titleParts),
                    MsgContent = contents,
                    CyMessageBoxButton = cyMessageBox,
                    OkContent = okContext,
                    CancelContext = cancelContext
                };

                // Recorded before the dialog is shown, so the visibility check above sees it for
                // as long as the dialog stays open.
                _currentWindow = window;
                // The handler clears the field only if it still points at this window, so it never
                // wipes out a newer dialog's entry.
                window.Closed += (s, e) =>
                {
                    lock (_lockObject)
                    {
                        if (_currentWindow == window) _currentWindow = null;
                    }
                };
                // ShowDialog blocks while the lock is held; the Closed handler re-enters the lock
                // on the same thread, which C# lock allows, while a call from another thread waits
                // until the dialog closes. Only true, meaning OK, returns true.
                return window.ShowDialog() == true;
            }
        }

        /// <summary>
        /// Same flow as the other overload, except CancelContext keeps its localized default
        /// because no cancel text is passed.
        /// </summary>
        public static bool Show(CyMessageBoxButton cyMessageBox, string okContext, CyMessagePart[] titleParts, List<PromotionMsgContent> contents, params CyMessagePart[] parts)
        {
            lock (_lockObject)
            {
                if (_currentWindow != null && _currentWindow.IsVisible)
                {
                    if (_currentWindow.WindowState == WindowState.Minimized) _currentWindow.WindowState = WindowState.Normal;
                    _currentWindow.Activate();
                    return false;
                }

                var window = new PromotionMessageWindow
                {
                    MessageBoxTitleParts = new List<CyMessagePart>(titleParts),
                    MsgContent = contents,
                    CyMessageBoxButton = cyMessageBox,
                    OkContent = okContext,
                };

                _currentWindow = window;
                window.Closed += (s, e) =>
                {
                    lock (_lockObject)
                    {
                        if (_currentWindow == window) _currentWindow = null;
                    }
                };
                return window.ShowDialog() == true;
            }
        }
    }
    /// <summary>
    /// One content block of the dialog: a main line plus sub and bottom lines built from message
    /// parts; every property starts empty, not null.
    /// </summary>
    public class PromotionMsgContent
    {
        public string MainMsg { get; set; } = "";
        public List<CyMessagePart> SubMsgParts { get; set; } = new();
        public List<CyMessagePart> BottomMsgParts { get; set; } = new();
    }
}
