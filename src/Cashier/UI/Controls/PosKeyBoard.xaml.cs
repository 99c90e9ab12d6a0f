/*
 * Draggable soft keyboard hosted on a Canvas given to its constructor. Each key is sent as a
 * synthetic press and release, so input reaches whatever control has focus. Its position is kept
 * in static fields shared by every instance: it is set once from MainViewWidth and MainViewHeight
 * on the first Loaded and afterwards changes only by dragging. Button Tags pick the action, and
 * one button swaps between letter and number layouts of different sizes.
 */
namespace Cashier.UI.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Cashier.Model.Enums;

    public partial class PosKeyBoard : UserControl
    {
        public string CurrentStatus { get; set; } = "abc";

        /// <summary>
        /// Callers must set MainViewWidth and MainViewHeight before the first Loaded. If they are
        /// still 0, SetLocation gives negative coordinates; with an ActualWidth of 1064, left = 0 -
        /// 1064 - 10 = -1074.
        /// </summary>
        public static double MainViewWidth;
        public static double MainViewHeight;
        
        public static double MainViewLeft;
        public static double MainViewTop;
        
        
        /// <summary>
        /// -1 marks "not yet placed", and SetLocation tests only left. Dragging clamps left to at
        /// least 0 when the canvas is at least as wide as the control, so after a drag the position
        /// is never recomputed.
        /// </summary>
        public static double left = -1;
        public static double top = -1;
       
        Canvas _canvas;
        public PosKeyBoard(Canvas canvas)
        {
            InitializeComponent();
            _canvas = canvas;
            this.Loaded += PosKeyBoard_Loaded;
        }
        private void PosKeyBoard_Loaded(object sender, RoutedEventArgs e)
        {
            SetLocation();

            Canvas.SetLeft(this, left);
            Canvas.SetTop(this, top);
            // When IsKeyPressed reports VK_CAPITAL, one toggle is sent here and a second inside
            // NavChangeCapsLock, so the two cancel for the system. NavChangeCapsLock also flips
            // the caps button's caption and the case of the letter keys. Loaded fires again
            // whenever the control re-enters the visual tree.
            if (KeyBoard_Event.IsKeyPressed(VirtualKeyStates.VK_CAPITAL))
            {
                KeyBoard_Event.keybd_event((byte)VirtualKeyStates.VK_CAPITAL, 0, 0, 0);
                KeyBoard_Event.keybd_event((byte)VirtualKeyStates.VK_CAPITAL, 0, KeyBoard_Event.KEYEVENTF_KEYUP, 0);
                
                NavChangeCapsLock(this.caplockbtn);
            }

        }
        public void SetLocation()
        {
            // Example: MainViewWidth 1280 and ActualWidth 1064 give left = 1280 - 1064 - 10 = 206;
            // MainViewHeight 768 and ActualHeight 310 give top = 768 - 310 - 62 = 396. ActualWidth
            // is 0 before the first layout pass, so this has to run after layout.
            if (left == -1)
            {
                left = MainViewWidth - this.ActualWidth - 10;
                top = MainViewHeight - this.ActualHeight - 62;
            }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var key_Value = sender as Button;
            if (key_Value != null)
            {
                switch (key_Value.Tag.ToString())
                {
                    case "keyValue":
                        // The button's TabIndex doubles as the virtual-key code and is cast to
                        // byte, so values above 255 wrap (300 becomes 44).
                        KeyBoardEvent(key_Value.TabIndex);
                        break;
                    case "close":
                        CloseKeyBoard();
                        break;
                    case "delete":
                        Delete();
                        break;
                    case "CapLock":
                    case "CapUnLock":
                        NavChangeCapsLock(key_Value);
                        break;
                    case "num":
                    case "abc":
                        NumKeyBoard(key_Value);
                        break;
                    case "enter":
                        Enter();
                        break;
                }
            }
        }
        /// <summary>
        /// 小键盘事件
        /// </summary>
        /// <param name="value"></param>
        private void KeyBoardEvent(int value)
        {
            KeyBoard_Event.keybd_event((byte)value, 0, 0, 0);
            KeyBoard_Event.keybd_event((byte)value, 0, KeyBoard_Event.KEYEVENTF_KEYUP, 0);
        }
        /// <summary>
        /// 退出软键盘
        /// </summary>
        private void CloseKeyBoard()
        {
            // Clears every child of the shared canvas, not only this keyboard, and does nothing
            // while the control is not inside a window.
            if (Window.GetWindow(this) != null)
            {
                _canvas.Children.Clear();
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        private void Delete()
        {
            KeyBoard_Event.keybd_event((byte)VirtualKeyStates.VK_BACK, 0, 0, 0);
            KeyBoard_Event.keybd_event((byte)VirtualKeyStates.VK_BACK, 0, KeyBoard_Event.KEYEVENTF_KEYUP, 0);
        }
        /// <summary>
        /// 大小写切换
        /// </summary>
        private void NavChangeCapsLock(Button button)
        {
            KeyBoard_Event.keybd_event((byte)VirtualKeyStates.VK_CAPITAL, 0, 0, 0);
            KeyBoard_Event.keybd_event((byte)VirtualKeyStates.VK_CAPITAL, 0, KeyBoard_Event.KEYEVENTF_KEYUP, 0);
            var isUpper = false;
            // The caption decides the new state. "大写" switches to "小写", sets Tag to CapLock and
            // makes the letters uppercase; any other caption switches back. The system toggle
            // above is sent in both cases.
            if (button.Content.ToString() == "大写")
            {
                button.Content = "小写";
                button.Tag = "CapLock";
                isUpper = true;
            }
            else
            {
                button.Content = "大写";
                button.Tag = "CapUnLock";
                isUpper = false;
            }
            // Only panels sp1 to sp3 are scanned, and only buttons tagged "keyValue" change case;
            // other children and missing panels are skipped.
            for (int i = 1; i < 4; i++)
            {
                var panel = this.FindName($"sp{i}") as StackPanel;
                if (panel != null)
                    foreach (var child in panel.Children)
                    {
                        var keyButton = child as Button;
                        if (keyButton != null && keyButton.Tag.ToString() == "keyValue")
                        {
                            if (isUpper)
                            {
                                keyButton.Content = keyButton.Content.ToString().ToUpper();
                            }
                            else
                            {
                                keyButton.Content = keyButton.Content.ToString().ToLower();
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// 数字键盘
        /// </summary>
        /// <param name="button"></param>
        private void NumKeyBoard(Button button)
        {
            // Swapping layouts also resizes the control (1064 x 310 for letters, 404 x 377 for
            // numbers) but leaves left and top unchanged, so the new size is not re-clamped to the
            // canvas. Hidden keeps the hidden border's layout space.
            if (CurrentStatus == "abc")
            {
                numBorder.Visibility = Visibility.Visible;
                abcBorder.Visibility = Visibility.Hidden;
                CurrentStatus = "num";
                this.Width = 404d;
                this.Height = 377d;
            }
            else
            {
                numBorder.Visibility = Visibility.Hidden;
                abcBorder.Visibility = Visibility.Visible;
                CurrentStatus = "abc";
                this.Width = 1064d;
                this.Height = 310d;
            }
        }
        /// <summary>
        /// 回车
        /// </summary>
        private void Enter()
        {
            KeyBoard_Event.keybd_event((byte)VirtualKeyStates.VK_RETURN, 0, 0, 0);
            KeyBoard_Event.keybd_event((byte)VirtualKeyStates.VK_RETURN, 0, KeyBoard_Event.KEYEVENTF_KEYUP, 0);
        }

        /// <summary>
        /// Last pointer position in canvas coordinates; each MouseMove applies only the change
        /// since it, then moves it forward.
        /// </summary>
        Point startPoint;
        private void abcBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            startPoint = e.GetPosition(_canvas);
        }

        private void abcBorder_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point position = e.GetPosition(_canvas);
                // Example: startPoint (100, 50) and position (130, 45) add 30 to left and -5 to
                // top. The clamps below then keep the keyboard inside the canvas, using its
                // current ActualWidth and ActualHeight.
                double offsetX = position.X - startPoint.X;
                double offsetY = position.Y - startPoint.Y;
                left += offsetX;
                top += offsetY;
                if (left < 0)
                {
                    left = 0;
                }
                if (left > _canvas.ActualWidth - ActualWidth)
                {
                    left = _canvas.ActualWidth - ActualWidth;
                }
                if (top < 0)
                {
                    top = 0;
                }
                if (top > _canvas.ActualHeight - ActualHeight)
                {
                    top = _canvas.ActualHeight - ActualHeight;
                }
                Canvas.SetLeft(this, left);
                Canvas.SetTop(this, top);
                startPoint = position;
            }
        }
    }
}
