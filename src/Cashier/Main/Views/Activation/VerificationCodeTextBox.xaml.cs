/*
 * Displays a four-character verification code as four boxes, each with a cursor rectangle. A
 * single Storyboard holds one endlessly reversing opacity animation and is retargeted to whichever
 * rectangle marks the active box. Changing Code rewrites the four text blocks and moves the
 * highlight and the cursor. Changing Result redraws the same way, except that all four borders
 * take an error colour when Result is false. Clicking a box focuses the control and moves the
 * highlight there without touching Code.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Cashier.Common.Util;

namespace Cashier.Main.Views.Activation
{
    /// <summary>
    /// VerificationCodeTextBox.xaml 的交互逻辑
    /// </summary>
    public partial class VerificationCodeTextBox : UserControl
    {
        /// <summary>
        /// Validity flag for the entered code. Its change callback redraws the boxes through
        /// ResultChanged.
        /// </summary>
        public bool Result
        {
            get { return (bool)GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }

        private static void OnResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((VerificationCodeTextBox)d).ResultChanged();
        }

        /// <summary>
        /// The entered characters. Only the first four are shown, one per box.
        /// </summary>
        public string Code
        {
            get { return (string)GetValue(CodeProperty); }
            set { SetValue(CodeProperty, value); }
        }

        private static void OnCodeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((VerificationCodeTextBox)d).CodeChanged();
        }

        /// <summary>
        /// Its metadata gives it a default of 72.0.
        /// </summary>
        public double Size
        {
            get { return (double)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }


        /// <summary>
        /// Registered with only a change callback, so the default is false. Setting false on a
        /// fresh control therefore raises no callback, because the value does not change.
        /// </summary>
        public static readonly DependencyProperty ResultProperty =
                DependencyProperty.Register("Result", typeof(bool), typeof(VerificationCodeTextBox),new PropertyMetadata(OnResultChanged));

        /// <summary>
        /// The default is null. Every change, including to an empty string, runs CodeChanged.
        /// </summary>
        public static readonly DependencyProperty CodeProperty =
           DependencyProperty.Register("Code", typeof(string), typeof(VerificationCodeTextBox),new PropertyMetadata(OnCodeChanged));

        public static readonly DependencyProperty SizeProperty =
          DependencyProperty.Register("Size", typeof(double), typeof(VerificationCodeTextBox), new PropertyMetadata(72.0));

        /// <summary>
        /// One storyboard is shared by all four boxes, so only one cursor blinks at a time. Moving
        /// the cursor always means Stop, SetTarget, then Begin.
        /// </summary>
        private Storyboard storyboard;
        private DoubleAnimation blinkAnimation;

        public VerificationCodeTextBox()
        {
            InitializeComponent();
          
            // Opacity runs from 1 to 0 in 0.5 s and back again, forever, giving a one-second blink
            // cycle.
            blinkAnimation = new DoubleAnimation
            {
                From = 1,
                To = 0,
                Duration = new Duration(TimeSpan.FromSeconds(0.5)),
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever
            };

            // 创建 Storyboard 并添加动画
            storyboard = new Storyboard();
            // The storyboard is started at the end of the constructor, so box 1 blinks before any
            // code is entered.
            storyboard.Children.Add(blinkAnimation);

            // 设置目标和属性
            Storyboard.SetTarget(blinkAnimation, MyRectangle1);
            Storyboard.SetTargetProperty(blinkAnimation, new PropertyPath(UIElement.OpacityProperty));

            // 开始动画
            storyboard.Begin();
        }
        /// <summary>
        /// Focus pulls keyboard focus onto the control. Stopping and beginning again is what
        /// applies the new target. The three handlers below repeat this for boxes 2, 3 and 4.
        /// </summary>
        private void txt1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Focus();
            ClearBorder();
            txt1.BorderBrush = ResourceUtil.GetMainBrush();

            storyboard.Stop();
            Storyboard.SetTarget(blinkAnimation, MyRectangle1);
            storyboard.Begin();
        }
        /// <summary>
        /// Handles box 2, despite its name; the next two handle boxes 3 and 4.
        /// </summary>
        private void txt1_MouseDown2(object sender, MouseButtonEventArgs e)
        {
            Focus();
            ClearBorder();
            txt2.BorderBrush = ResourceUtil.GetMainBrush();

            storyboard.Stop();
            Storyboard.SetTarget(blinkAnimation, MyRectangle2);
            storyboard.Begin();
        }
        private void txt1_MouseDown3(object sender, MouseButtonEventArgs e)
        {
            Focus();
            ClearBorder();
            txt3.BorderBrush = ResourceUtil.GetMainBrush();

            storyboard.Stop();
            Storyboard.SetTarget(blinkAnimation, MyRectangle3);
            storyboard.Begin();
        }
        private void txt1_MouseDown4(object sender, MouseButtonEventArgs e)
        {
            Focus();
            ClearBorder();
            txt4.BorderBrush = ResourceUtil.GetMainBrush();

            storyboard.Stop();
            Storyboard.SetTarget(blinkAnimation, MyRectangle4);
            storyboard.Begin();
        }

        /// <summary>
        /// Resets all four borders to the neutral colour before one of them is highlighted.
        /// </summary>
        private void ClearBorder()
        {
            txt1.BorderBrush = CovertorBrush("#F4F6F9");
            txt2.BorderBrush = CovertorBrush("#F4F6F9");
            txt3.BorderBrush = CovertorBrush("#F4F6F9");
            txt4.BorderBrush = CovertorBrush("#F4F6F9");
        }

        /// <summary>
        /// Each call parses the colour string with ColorConverter and returns a new brush.
        /// </summary>
        private SolidColorBrush CovertorBrush(string value)
        {
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(value));
        }

        private void CodeChanged()
        {
            // Clearing first means a shorter code leaves the trailing boxes empty. For example,
            // going from "123" to "12" blanks box 3.
            tname1.Text = "";
            tname2.Text = "";
            tname3.Text = "";
            tname4.Text = "";

            if (Code != null && Code.Count() > 0)
            {
                // Characters past index 3 match no case and are not displayed.
                for (int i =0 ;i < Code.Length ;i ++)
                {
                    switch (i)
                    {
                        case 0:
                            tname1.Text = Code[i].ToString();
                            break;
                        case 1:
                            tname2.Text = Code[i].ToString();
                            break;
                        case 2:
                            tname3.Text = Code[i].ToString();
                            break;
                        case 3:
                            tname4.Text = Code[i].ToString();
                            break;
                    }
                }
            }

            ClearBorder();

            storyboard.Stop();

            
            // The character count picks the box: a count from 1 to 4 highlights that box, while
            // null, empty or more than four fall back to box 1. For example, "12" fills boxes 1
            // and 2 and puts the highlight and cursor on box 2.
            switch (Code?.Count() ?? 0)
            {
                case 1:
                    Storyboard.SetTarget(blinkAnimation, MyRectangle1);
                    txt1.BorderBrush = ResourceUtil.GetMainBrush();
                    break;
                case 2:
                    Storyboard.SetTarget(blinkAnimation, MyRectangle2);
                    txt2.BorderBrush = ResourceUtil.GetMainBrush();
                    break;
                case 3:
                    Storyboard.SetTarget(blinkAnimation, MyRectangle3);
                    txt3.BorderBrush = ResourceUtil.GetMainBrush();
                    break;
                case 4:
                    Storyboard.SetTarget(blinkAnimation, MyRectangle4);
                    txt4.BorderBrush = ResourceUtil.GetMainBrush();
                    break;
                default:
                    Storyboard.SetTarget(blinkAnimation, MyRectangle1);
                    txt1.BorderBrush = ResourceUtil.GetMainBrush();
                    break;
            }

            storyboard.Begin();
        }

        /// <summary>
        /// Refreshes the texts exactly as CodeChanged does, then styles the borders from Result.
        /// </summary>
        private void ResultChanged()
        {
            tname1.Text = "";
            tname2.Text = "";
            tname3.Text = "";
            tname4.Text = "";

            if (Code != null && Code.Count() > 0)
            {
                for (int i = 0; i < Code.Length; i++)
                {
                    switch (i)
                    {
                        case 0:
                            tname1.Text = Code[i].ToString();
                            break;
                        case 1:
                            tname2.Text = Code[i].ToString();
                            break;
                        case 2:
                            tname3.Text = Code[i].ToString();
                            break;
                        case 3:
                            tname4.Text = Code[i].ToString();
                            break;
                    }
                }
            }

            // With a null code, the texts are cleared, but the borders and the cursor keep their
            // previous state.
            if (Code == null) return;

            ClearBorder();

            storyboard.Stop();

            // Preset target, so both the default branch and the false branch leave the cursor on
            // box 1.
            Storyboard.SetTarget(blinkAnimation, MyRectangle1);
            // When Result is true, the layout matches CodeChanged. For example, "1234" highlights
            // box 4.
            if (Result)
            {
                switch (Code.Count())
                {
                    case 1:
                        Storyboard.SetTarget(blinkAnimation, MyRectangle1);
                        txt1.BorderBrush = ResourceUtil.GetMainBrush();
                        break;
                    case 2:
                        Storyboard.SetTarget(blinkAnimation, MyRectangle2);
                        txt2.BorderBrush = ResourceUtil.GetMainBrush();
                        break;
                    case 3:
                        Storyboard.SetTarget(blinkAnimation, MyRectangle3);
                        txt3.BorderBrush = ResourceUtil.GetMainBrush();
                        break;
                    case 4:
                        Storyboard.SetTarget(blinkAnimation, MyRectangle4);
                        txt4.BorderBrush = ResourceUtil.GetMainBrush();
                        break;
                    default:
                        txt1.BorderBrush = ResourceUtil.GetMainBrush();
                        break;
                }
            }
            else
            {
                // When Result is false, all four borders take the error colour.
                txt1.BorderBrush = CovertorBrush("#F33B04");
                txt2.BorderBrush = CovertorBrush("#F33B04");
                txt3.BorderBrush = CovertorBrush("#F33B04");
                txt4.BorderBrush = CovertorBrush("#F33B04");
            }

            storyboard.Begin();
        }
    }
}
