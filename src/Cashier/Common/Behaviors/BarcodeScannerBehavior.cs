/*
 * Collects characters from the element's PreviewTextInput into a per-instance buffer and, when a
 * carriage return arrives, passes the collected string to the bound Command. Characters only keep
 * adding to the same barcode while each arrives within InputTimeout milliseconds of the previous
 * one; a longer gap throws away what was collected. OnAttached subscribes the handler and
 * OnDetaching removes it, and the buffer and last-character time are shared across all events of
 * one behavior instance.
 */
using Microsoft.Xaml.Behaviors;
using NLog;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace Cashier.Common.Behaviors
{
    /// <summary>
    /// 条码扫描行为
    /// </summary>
    public class BarcodeScannerBehavior : Behavior<UIElement>
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 扫描结束符（通常是回车）
        /// </summary>
        public Key TerminatorKey { get; set; } = Key.Enter;

        /// <summary>
        /// 输入超时时间（毫秒）
        /// </summary>
        public int InputTimeout { get; set; } = 100;

        /// <summary>
        /// 命令依赖属性
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand),
                typeof(BarcodeScannerBehavior));

        /// <summary>
        /// Receives the finished barcode string as its parameter; CanExecute is asked first with
        /// the same string, and a null Command just drops the scan.
        /// </summary>
        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Holds the scan in progress; emptied after a non-empty terminator, whether or not the
        /// command ran, and whenever the gap since the last character exceeds InputTimeout.
        /// </summary>
        private StringBuilder _barcodeBuffer = new StringBuilder();
        /// <summary>
        /// Starting at MinValue makes the first character always see a gap larger than the timeout,
        /// so it begins with an empty buffer.
        /// </summary>
        private DateTime _lastKeyTime = DateTime.MinValue;

        protected override void OnAttached()
        {
            base.OnAttached();

            // The preview (tunnelling) event is used so the behavior sees each character before
            // the element's own text input handling.
            AssociatedObject.PreviewTextInput += OnPreviewTextInput;
        }

        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // 处理扫描器发送的字符输入
            var now = DateTime.Now;
            // With the default 100 ms, characters arriving 20 ms apart accumulate, but one
            // arriving 150 ms after the previous clears the buffer first and the barcode restarts
            // from that character. A terminator that comes late finds the buffer already empty and
            // sends nothing.
            if ((now - _lastKeyTime).TotalMilliseconds > InputTimeout)
            {
                _barcodeBuffer.Clear();
            }

            // The Enter key reaches text input as a carriage return, so this is where a scan ends.
            if (e.Text == "\r" || e.Text == "\r\n")
            {
                var barcode = _barcodeBuffer.ToString();
                // An empty buffer leaves the terminator unhandled, so a plain Enter still reaches
                // the element.
                if (!string.IsNullOrEmpty(barcode))
                {
                    // 检查命令并执行
                    if (Command?.CanExecute(barcode) == true)
                    {
                        Command.Execute(barcode);
                    }
                    _barcodeBuffer.Clear();
                    // Marking the terminator handled keeps the Enter of a completed scan from
                    // reaching the element.
                    e.Handled = true;
                }
            }
            else
            {
                // 确保只追加有效字符
                if (!string.IsNullOrEmpty(e.Text))
                {
                    _barcodeBuffer.Append(e.Text);
                }
                // Only non-terminator input refreshes the timestamp, so the timeout is measured
                // from the last data character.
                _lastKeyTime = now;
            }
        }


        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.PreviewTextInput -= OnPreviewTextInput;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // 处理扫描器发送的按键输入
            var now = DateTime.Now;
            if ((now - _lastKeyTime).TotalMilliseconds > InputTimeout)
            {
                _barcodeBuffer.Clear();
            }

            if (e.Key == TerminatorKey)
            {
                var barcode = _barcodeBuffer.ToString();
                if (!string.IsNullOrEmpty(barcode))
                {
                    // 检查命令并执行
                    if (Command?.CanExecute(barcode) == true)
                    {
                        Command.Execute(barcode);
                    }
                    _barcodeBuffer.Clear();
                    e.Handled = true;
                }
            }
            else
            {
                var converter = new KeyConverter();
                var keyAsString = converter.ConvertToString(e.Key);
                var keyChar = KeyToChar(e.Key);

                if (!string.IsNullOrEmpty(keyChar))
                {
                    _barcodeBuffer.Append(keyChar);
                }
                _lastKeyTime = now;
            }
        }

        /// <summary>
        /// 按键转换为字符
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private static string KeyToChar(Key key)
        {
            // 处理字母键
            if ((key >= Key.A && key <= Key.Z) || (key >= Key.NumPad0 && key <= Key.NumPad9) || (key >= Key.D0 && key <= Key.D9))
            {
                return ((char)key).ToString();
            }
            return string.Empty;
        }
    }
}
