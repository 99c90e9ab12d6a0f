/*
 * A floating on-screen keyboard drawn inside a caller-supplied Canvas, which it positions, lets
 * the user drag, and clears on close. Letter, Backspace, Enter and Caps Lock buttons edit no
 * control directly. They synthesize system-wide key presses through KeyBoard_Event, so the text
 * lands in whatever has input focus. Number and clear buttons go through CustomKeyboardHelper
 * instead. Button_Click dispatches on each button's Tag. The static MainView fields must be filled
 * before the control loads, because SetLocation reads them for the first position. capsShown keeps
 * the shown letter case and the system Caps Lock in step.
 */
using System;
using System.Windows;
using Cashier.UIPro.Controls;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Cashier.Model.Enums;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// KeyBoardNew.xaml 的交互逻辑
    /// </summary>
    public partial class KeyBoardNew : UserControl
    {
        /// <summary>
        /// 关闭
        /// </summary>
        public event Action OnClosed;
        /// <summary>
        /// 点击回车
        /// </summary>
        public event Action OnEnter;
        /// <summary>
        /// 绘制容器
        /// </summary>
        private Canvas _canvas;
        /// <summary>
        /// Shared by all instances and read in this class only by SetLocation, as the area the
        /// default position is measured against.
        /// </summary>
        public static double MainViewWidth;
        public static double MainViewHeight;
        public static double MainViewLeft;
        public static double MainViewTop;
        /// <summary>
        /// -1 marks an unplaced keyboard. SetLocation computes a default only while left is still
        /// -1, so a caller that presets left and top keeps that position.
        /// </summary>
        public double left = -1;
        public double top = -1;
        //用于建立一个按键事件
        private const int KEYEVENTF_KEYDOWN = 0;//按下
        private const int KEYEVENTF_KEYUP = 2;//松开 
                                              //拖动坐标
        private Point startPoint;
        /// <summary>
        /// 鼠标是否按下
        /// </summary>
        private bool mouseDown;
        /// <summary>
        /// 当前按键是否显示大写
        /// </summary>
        private bool capsShown = false;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="canvas"></param>
        public KeyBoardNew(Canvas canvas)
        {
            InitializeComponent();
            // The canvas is both the parent this control is drawn on and the bounds for dragging.
            // With a null canvas, dragging does nothing and closing only raises OnClosed.
            this._canvas = canvas;
            this.Loaded += KeyBoardNew_Loaded;
        }

        /// <summary>
        /// 加载完成
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件参数</param>
        private void KeyBoardNew_Loaded(object sender, RoutedEventArgs e)
        {
            //首次设置键盘在右下角
            //设置坐标
            this.SetLocation();
            // Placement runs on Loaded because SetLocation needs ActualWidth and ActualHeight,
            // which are zero before layout.
            Canvas.SetLeft(this, this.left);
            Canvas.SetTop(this, this.top);
            // Matches the system-wide Caps Lock to the case the keys show. This affects
            // every application, not just this one.
            if (KeyBoard_Event.IsKeyPressed(VirtualKeyStates.VK_CAPITAL) != this.capsShown)
            {
                KeyBoard_Event.keybd_event(20, 0, 0, 0);  //CapLock键被按下
                KeyBoard_Event.keybd_event(20, 0, KEYEVENTF_KEYUP, 0);  //CapLock键被松开
            }
        }

        /// <summary>
        /// 设置默认位置
        /// </summary>
        public void SetLocation()
        {
            if (this.left == -1)
            {
                // Bottom-right with a 10-unit right margin and a 160-unit bottom margin. For
                // example, a 1920x1080 view and an 800x300 keyboard give left 1110 and top 620.
                this.left = MainViewWidth - this.ActualWidth - 10;
                this.top = MainViewHeight - this.ActualHeight - 160;
            }
        }

        /// <summary>
        /// 按钮点击事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件参数</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button != null)
            {
                var tag = button.Tag.ToString();
                switch (tag)
                {
                    case "keyValue":
                        // Letter keys carry their virtual key code in TabIndex, which is truncated
                        // to a byte when sent.
                        this.KeyBoardEvent(button.TabIndex);
                        break;
                    case "close":
                        this.CloseKeyBoard();
                        break;
                    case "delete":
                        this.Delete();
                        break;
                    case "CapLock":
                    case "CapUnLock":
                        this.NavChangeCapsLock(button);
                        break;
                    case "enter":
                        this.Enter();
                        break;
                    case "numValue":
                    case "clearValue":
                        // Number and clear keys pass their visible Content, not their Tag, to the
                        // helper.
                        this.NumKeyBoardEvent(sender, e);
                        break;
                }
            }
        }

        /// <summary>
        /// 输入数字键盘触发
        /// </summary>
        private void NumKeyBoardEvent(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            CustomKeyboardHelper.HandleInput(btn.Content.ToString());
        }

        /// <summary>
        /// 键盘事件
        /// </summary>
        /// <param name="value"></param>
        private void KeyBoardEvent(int value)
        {
            KeyBoard_Event.keybd_event((byte)(value), 0, 0, 0); //按下键盘上key值对应的键
            KeyBoard_Event.keybd_event((byte)(value), 0, KEYEVENTF_KEYUP, 0); //松开键盘上key对应的键
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void CloseKeyBoard()
        {
            if (Window.GetWindow(this) != null && this._canvas != null)
            {
                // Removes every child of the canvas, not only this keyboard, and only while the
                // control still belongs to a window. OnClosed fires in either case.
                this._canvas.Children.Clear();
            }
            this.OnClosed?.Invoke();
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void Delete()
        {
            // Sends Backspace (virtual key 8) to the focused window rather than editing a control.
            KeyBoard_Event.keybd_event(8, 0, 0, 0);
            KeyBoard_Event.keybd_event(8, 0, KEYEVENTF_KEYUP, 0);
        }

        /// <summary>
        /// 大小写切换
        /// </summary>
        /// <param name="button">按钮</param>
        private void NavChangeCapsLock(Button button)
        {
            // The system Caps Lock is flipped without reading it first. Label and real case agree
            // afterwards only if they agreed before, which KeyBoardNew_Loaded arranges.
            KeyBoard_Event.keybd_event(20, 0, 0, 0);  //CapLock键被按下
            KeyBoard_Event.keybd_event(20, 0, KEYEVENTF_KEYUP, 0);  //CapLock键被松开
            bool isCap = false;
            // The label names the case a click switches to. "大写" means the letters are lowercase
            // now, so the click makes them upper and relabels the button "小写". Both resulting tags
            // route back here.
            if (button.Content.ToString() == "大写")
            {
                button.Content = "小写";
                button.Tag = "CapLock";
                isCap = true;
            }
            else
            {
                button.Content = "大写";
                button.Tag = "CapUnLock";
                isCap = false;
            }
            this.capsShown = isCap;
            //切换所有按钮的大小写
            for (int i = 1; i < 4; i++)
            {
                var sp = this.FindName($"sp{i}") as StackPanel;
                if (sp != null)
                {
                    foreach (var tem in sp.Children)
                    {
                        //判断tag为字母
                        if (tem is Button tembtn)
                        {
                            if (tembtn.Tag.ToString() == "keyValue")
                            {
                                if (isCap)
                                {
                                    tembtn.Content = tembtn.Content.ToString().ToUpper();
                                }
                                else
                                {
                                    tembtn.Content = tembtn.Content.ToString().ToLower();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 回车确定
        /// </summary>
        private void Enter()
        {
            // The synthesized Enter reaches the focused control before OnEnter runs.
            KeyBoard_Event.keybd_event(13, 0, 0, 0);
            KeyBoard_Event.keybd_event(13, 0, KEYEVENTF_KEYUP, 0);
            this.OnEnter?.Invoke();
        }

        /// <summary>
        /// 鼠标按下-用来移动
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件参数</param>
        private void abcBorder_MouseButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this._canvas != null)
            {
                this.mouseDown = true;
                startPoint = e.GetPosition(this._canvas);
            }
        }

        /// <summary>
        /// 鼠标移动 -用来移动
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件参数</param>
        private void abcBorder_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this._canvas != null && this.mouseDown)
            {
                var endPoint = e.GetPosition(this._canvas);
                var changedX = endPoint.X - this.startPoint.X;
                var changedY = endPoint.Y - this.startPoint.Y;
                // Each move adds the pointer delta since the last move, then clamps the keyboard
                // inside the canvas. For example, left 20 moved by -50 gives -30, which is clamped
                // to 0.
                left += changedX;
                top += changedY;

                if (left < 0)
                {
                    left = 0;
                }
                if (left > this._canvas.ActualWidth - this.ActualWidth)
                {
                    left = this._canvas.ActualWidth - this.ActualWidth;
                }
                if (top < 0)
                {
                    top = 0;
                }
                if (top > this._canvas.ActualHeight - this.ActualHeight)
                {
                    top = this._canvas.ActualHeight - this.ActualHeight;
                }
                Canvas.SetLeft(this, left);
                Canvas.SetTop(this, top);
                // The reference point becomes the raw pointer position even when clamping held the
                // keyboard back. Moving back from past an edge therefore moves the keyboard at
                // once.
                this.startPoint = endPoint;
            }
        }

        /// <summary>
        /// 鼠标按键抬起 -用来移动
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件参数</param>
        private void abcBorder_MouseButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Ends the drag begun in abcBorder_MouseButtonDown, so later moves are ignored.
            this.mouseDown = false;
        }
    }
}
