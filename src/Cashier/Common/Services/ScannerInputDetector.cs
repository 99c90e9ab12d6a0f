/*
 * Tells barcode-scanner input apart from hand typing by timing the gaps between key presses. The
 * constructor seeds the scan threshold in the local ini file and registers a PreviewKeyDown class
 * handler on every Window, with handledEventsToo set, so keys still arrive after other handlers
 * mark them handled. On each key the handler reloads the threshold at most once every five seconds
 * and then calls ProcessKeyDown. That method buffers printable characters with their Stopwatch
 * timestamps. On Enter it measures the gaps between consecutive characters and raises
 * OnBarcodeScanned when enough of them are fast. The buffer, the timestamp list, the last-key
 * ticks and the stopwatch are shared state, updated and cleared together through ResetDetection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Cashier.Common.Util;
using System.Runtime.InteropServices;
using Cashier.Common.Global;

namespace Cashier.Common.Services
{
    public class ScannerInputDetector
    {
        /// <summary>
        /// Upper limit in milliseconds for one gap between characters to count as scanner speed.
        /// LoadConfiguration overwrites it from the ini "Performance" section.
        /// </summary>
        public int ScanThresholdMilliseconds { get; set; } = 100;  // 全局扫码枪速度阈值
        /// <summary>
        /// Stopwatch ticks of the previously buffered character. ResetDetection sets it to 0.
        /// </summary>
        private long _lastKeyTimeTicks;
        /// <summary>
        /// One entry per buffered character, so n characters yield n−1 intervals. ResetDetection
        /// leaves the list alone; it is cleared when the first character of the next sequence
        /// arrives.
        /// </summary>
        private List<long> _charTimestamps = new List<long>();   // 改成 ticks
        /// <summary>
        /// Share of intervals that must be within the threshold. For example, 10 characters give 9
        /// gaps, and 0.75 × 9 = 6.75, so at least 7 gaps must be fast.
        /// </summary>
        public double MinScannerIntervalRatio { get; set; } = 0.75; // 至少 75% 满足才是扫码枪
        /// <summary>
        /// Checked against the buffer length when Enter arrives.
        /// </summary>
        public int MinScannerLength { get; set; } = 4;             // 最少 4个字符才算扫码枪

        public event Action<string> OnBarcodeScanned;
        public event Action<string> OnHandle;
        private readonly NLog.Logger _logger
            = NLog.LogManager.GetCurrentClassLogger();
        private readonly StringBuilder _inputBuffer = new StringBuilder();
        /// <summary>
        /// Only its running state is read: it runs while a sequence is being collected and is
        /// stopped on reset or evaluation.
        /// </summary>
        private Stopwatch _inputStopwatch = new Stopwatch();
        private IniHelper _iniFile = new IniHelper();

        /// <summary>
        /// Starting at MinValue makes the first key press load the configuration.
        /// </summary>
        private DateTime _lastConfigLoadTime = DateTime.MinValue;
        private const int ConfigCacheIntervalSeconds = 5; // 配置缓存5秒
        /// <summary>
        /// A gap longer than 2000 ms before a new character drops the characters collected so far.
        /// </summary>
        private int InputTimeoutMs = 2000;  // 设置一个输入超时时间，当两次字符输入间隔大于此时间，重置检测

        /// <summary>
        /// Class handlers stay registered for the life of the process. Each detector that gets
        /// constructed adds one more handler, and every such handler receives each key press.
        /// </summary>
        public ScannerInputDetector()
        {
            // Writes the current value (100) to the ini only when no threshold has been saved yet.
            if (string.IsNullOrEmpty(_iniFile.GetValue("Performance", "ScanThresholdMilliseconds", Global.Global.LocalConfigPath)))
                _iniFile.WriteValue("Performance", "ScanThresholdMilliseconds", ScanThresholdMilliseconds.ToString(), Global.Global.LocalConfigPath);
            RegisterGlobalEventHandlers();
        }

        /// <summary>
        /// 注册全局按键事件
        /// </summary>
        private void RegisterGlobalEventHandlers()
        {
            // 注册全局按键事件（适用于所有文本输入控件）
            EventManager.RegisterClassHandler(
                typeof(Window),
                Keyboard.PreviewKeyDownEvent,
                new KeyEventHandler(OnGlobalPreviewKeyDown),
                true);
        }

        /// <summary>
        /// 加载配置
        /// </summary>
        private void LoadConfiguration()
        {
            // If reading or converting the value throws, the threshold falls back to 80 ms. That
            // differs from the 100 ms written when the key is missing.
            try
            {
                string iniValue = _iniFile.GetValue("Performance", "ScanThresholdMilliseconds", Global.Global.LocalConfigPath);
                if (!string.IsNullOrEmpty(iniValue))
                {
                    ScanThresholdMilliseconds = iniValue.ToInt();
                }
                else
                {
                    ScanThresholdMilliseconds = 100;
                    _iniFile.WriteValue("Performance", "ScanThresholdMilliseconds",
                        ScanThresholdMilliseconds.ToString(), Global.Global.LocalConfigPath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("加载扫码配置失败，使用默认值", ex);
                ScanThresholdMilliseconds = 80; // 使用默认值
            }
        }

        /// <summary>
        /// 全局按键事件处理（类似Windows字符最大延迟检测机制）
        /// </summary>
        private void OnGlobalPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // 缓存配置5秒
            if ((DateTime.Now - _lastConfigLoadTime).TotalSeconds > ConfigCacheIntervalSeconds)
            {
                // Reloading before processing means a changed threshold already applies to the
                // current key. The timestamp is taken after the load, so the next reload comes no
                // sooner than five seconds later.
                LoadConfiguration();
                _lastConfigLoadTime = DateTime.Now;
            }
            ProcessKeyDown(e);
        }

        public void ProcessKeyDown(KeyEventArgs e)
        {
            // A modifier key switches the current input language to en-US and is never buffered.
            // Shift still takes effect, because the following letter key reads Keyboard.Modifiers
            // and is converted with Shift applied.
            if (e.Key == Key.LeftShift || e.Key == Key.RightShift || e.Key == Key.LeftCtrl ||
                        e.Key == Key.RightCtrl || e.Key == Key.LeftAlt || e.Key == Key.RightAlt)
            {
                System.Windows.Input.InputLanguageManager.Current.CurrentInputLanguage = new System.Globalization.CultureInfo("en-US");
                return;
            }
            // 回车表示一次扫码结束
            if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                // Length > 1 guarantees at least one interval for the ratio below, even if
                // MinScannerLength is set to 1 or less. If the conditions fail, nothing is raised,
                // but the state is still reset.
                if (_inputStopwatch.IsRunning && _inputBuffer.Length > 1 && _inputBuffer.Length >= MinScannerLength)
                {
                    _inputStopwatch.Stop();

                    var intervals = CalcIntervalMs();

                    // 判断间隔是否一致（扫码枪时间戳）
                    int lessThreshold = intervals.Count(interval => interval <= ScanThresholdMilliseconds);
                    // Example: 8 characters give 7 intervals. If 6 of them are 100 ms or less, the
                    // ratio is 6/7 ≈ 0.857, which is at least 0.75, so the buffer counts as a
                    // barcode.
                    double intervalRatio = (double)lessThreshold / intervals.Count;

                    if (intervalRatio >= MinScannerIntervalRatio)
                    {
                        string barcode = _inputBuffer.ToString();
                        // The barcode holds only the buffered characters. Enter returns before it
                        // is appended, so it is never part of the string. Back, Tab and Space are
                        // buffered as '\b', '\t' and ' '.
                        OnBarcodeScanned?.Invoke(barcode);
                    }
                }

                // The reset runs whatever the outcome, so each Enter starts a new sequence.
                ResetDetection();
                return;
            }

            // 将按键转换为字符（补充PreviewTextInput可能遗漏的按键）
            // Process键
            char? inputChar = null;
            // When an IME handles the key, e.Key is ImeProcessed and the physical key is in
            // ImeProcessedKey.
            if (e.Key == Key.ImeProcessed) // Process键
            {
                // 尝试使用IME处理后的键值转换为字符
                inputChar = KeyToChar(e.ImeProcessedKey, Keyboard.Modifiers);
            }
            else
            {
                inputChar = KeyToChar(e.Key, Keyboard.Modifiers);
            }

            if (inputChar.HasValue)
            {
                // GetTimestamp returns high-resolution ticks. Dividing the difference by Frequency
                // and multiplying by 1000 gives milliseconds.
                long nowTicks = Stopwatch.GetTimestamp();

                double intervalMs = (double)(nowTicks - _lastKeyTimeTicks) / Stopwatch.Frequency * 1000;
                // 检查输入超时，如果超过设定时间没有输入，则重置检测
                if (_inputBuffer.Length > 0 && _inputStopwatch.IsRunning && intervalMs > InputTimeoutMs)
                {
                    this._logger?.Debug($"输入超时，重置检测");
                    ResetDetection();
                    // ResetDetection emptied the buffer, so the block below treats this character
                    // as the first one and restarts the stopwatch again.
                    _inputStopwatch.Restart();  // 重新开始计时
                }
                // 如果是第一个字符，启动计时器
                if (_inputBuffer.Length == 0)
                {
                    // The first character's timestamp starts a fresh list, which drops the
                    // timestamps left over from the previous sequence.
                    _inputStopwatch.Restart();
                    _charTimestamps.Clear();
                    _charTimestamps.Add(nowTicks); // 第一个时间戳
                    _lastKeyTimeTicks = nowTicks;
                    _inputBuffer.Append(inputChar.Value);
                    return;
                }

                _charTimestamps.Add(nowTicks); // 插入每个字符的时间点
                _inputBuffer.Append(inputChar.Value);

                _lastKeyTimeTicks = nowTicks;
                return;

            }
        }
        //扫描枪输入前第一个字母会被聚焦的输入框被输入，清除（流水状态查询-主账户扫描会员二维码）
        private void ClearFirstCharFromFocusedElement()
        {
            // Works only when the focused element derives from TextBoxBase, and changes text only
            // for a TextBox. Example: the text "a123" with the caret at 4 becomes "123" with the
            // caret at 3; a caret at 0 stays at 0.
            var element = Keyboard.FocusedElement as FrameworkElement;
            if (!(element is TextBoxBase textBox)) return;

            // 确保在UI线程执行修改
            textBox.Dispatcher.Invoke(() =>
            {
                // 根据控件类型进行不同处理
                if (textBox is TextBox tb && tb.Text.Length > 0)
                {
                    // 保存光标位置
                    int cursorPos = tb.SelectionStart;
                    // 移除首字符
                    tb.Text = tb.Text.Substring(1);
                    // 调整光标位置（移动1位当其值>0）
                    tb.SelectionStart = Math.Max(0, cursorPos - 1);
                }
            });
        }
        /// <summary>
        /// Example: timestamps t0, t1, t2 give the two values (t1−t0) and (t2−t1), converted to
        /// milliseconds. A list with one or no entries gives an empty result.
        /// </summary>
        private List<double> CalcIntervalMs()
        {
            var intervals = new List<double>();
            for (int i = 1; i < _charTimestamps.Count; i++)
            {
                double intervalMs = (double)(_charTimestamps[i] - _charTimestamps[i - 1])
                                    / Stopwatch.Frequency * 1000;
                intervals.Add(intervalMs);
            }
            return intervals;
        }
        /// <summary>
        /// The timestamp list is not cleared here; ProcessKeyDown clears it when the next first
        /// character arrives.
        /// </summary>
        private void ResetDetection()
        {
            _inputBuffer.Clear();
            _inputStopwatch.Stop();
            _lastKeyTimeTicks = 0;
        }

        /// <summary>
        /// 将按键转换为字符（支持大小写和符号）
        /// </summary>
        private static char? KeyToChar(Key key, ModifierKeys modifiers)
        {
            // 处理控制字符
            if (key == Key.Enter)
                return '\n';
            if (key == Key.Back)
                return '\b';
            if (key == Key.Tab)
                return '\t';
            if (key == Key.Space)
                return ' ';

            // 使用键盘布局转换
            string charStr = KeyboardHelper.GetCharFromKey(key, modifiers);
            // The layout can produce no character, or several characters for one key. Only a
            // result of exactly one character is accepted; anything else returns null, and the key
            // is not buffered.
            if (!string.IsNullOrEmpty(charStr) && charStr.Length == 1)
            {
                return charStr[0];
            }

            return null;
        }


    }
    /// <summary>
    /// 处理键盘按键
    /// </summary>
    public static class KeyboardHelper
    {
        /// <summary>
        /// P/Invoke declarations for the user32 functions that turn a virtual key and a keyboard
        /// state into Unicode text under the active layout.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int ToUnicode(
            uint wVirtKey,
            uint wScanCode,
            byte[] lpKeyState,
            [Out][MarshalAs(UnmanagedType.LPWStr)] StringBuilder pwszBuff,
            int cchBuff,
            uint wFlags);

        [DllImport("user32.dll")]
        private static extern bool GetKeyboardState(byte[] lpKeyState);

        [DllImport("user32.dll")]
        private static extern uint MapVirtualKey(uint uCode, uint uMapType);

        /// <summary>
        /// Converts the WPF Key to a Win32 virtual key, maps it to a scan code, and takes a
        /// snapshot of the current keyboard state. After setting the modifier bits it asks
        /// ToUnicode for at most 5 characters.
        /// </summary>
        public static string GetCharFromKey(Key key, ModifierKeys modifiers)
        {
            // 获取虚拟键码
            int virtualKey = KeyInterop.VirtualKeyFromKey(key);
            uint scanCode = MapVirtualKey((uint)virtualKey, 0);// MAPVK_VK_TO_VSC
                                                               // 获取当前键盘布局
            IntPtr keyboardLayout = System.Windows.Forms.InputLanguage.CurrentInputLanguage.Handle;

            // 获取键盘状态
            byte[] keyboardState = new byte[256];
            // GetKeyboardState fills all 256 entries. A key counts as down when the high bit
            // (0x80) of its entry is set.
            GetKeyboardState(keyboardState);

            // 应用修饰键（Shift, Ctrl, Alt）
            if ((modifiers & ModifierKeys.Shift) != 0)
                keyboardState[(int)Key.LeftShift] = 0x80;
            if ((modifiers & ModifierKeys.Control) != 0)
                keyboardState[(int)Key.LeftCtrl] = 0x80;
            if ((modifiers & ModifierKeys.Alt) != 0)
                keyboardState[(int)Key.LeftAlt] = 0x80;

            // 转换按键为Unicode字符
            StringBuilder stringBuilder = new StringBuilder(5);
            // ToUnicode returns the number of characters written, a negative value for a dead key,
            // or 0 when the key has no character.
            int result = ToUnicode(
                (uint)virtualKey,
                scanCode,
                keyboardState,
                stringBuilder,
                stringBuilder.Capacity,
                0);

            // Dead keys and keys with no character both return null.
            return result > 0 ? stringBuilder.ToString() : null;
        }
    }
}
