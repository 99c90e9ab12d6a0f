/*
 * A non-activating message window with an optional icon that closes itself two seconds after it is
 * constructed. Every constructor chains to the default one, which starts the DispatcherTimer. Tick
 * stops the timer and closes the window, and ResetTimer restarts the two-second countdown when
 * Toast reuses an open window for a new message. The window's height follows the size of the text
 * block.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Cashier.Common.Toast
{
    /// <summary>
    /// CommonTipWin.xaml 的交互逻辑
    /// </summary>
    public partial class CommonTipWin : XWindow, System.ComponentModel.INotifyPropertyChanged
    {
        private DispatcherTimer timer;
        private string tipContent;

        #region 接口

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        public CommonTipWin()
        {
            InitializeComponent();
            this.InitTimer();
            this.ShowActivated = false;
        }

        public CommonTipWin(string tip)
            : this()
        {
            this.TipContent = tip;
            this.iconBorder.Visibility = Visibility.Collapsed;
            this.ShowActivated = false;
        }

        public CommonTipWin(string tip, string img)
            : this()
        {
            this.TipContent = tip;
            if (string.IsNullOrEmpty(img))
            {
                this.iconBorder.Visibility = Visibility.Collapsed;
            }
            else
            {
                // img must be an absolute URI such as a pack URI; a relative string makes the Uri
                // constructor throw UriFormatException.
                this.iconImage.Source = new BitmapImage(new Uri(img));
                this.iconBorder.Visibility = Visibility.Visible;
            }
        }

        public string TipContent
        {
            get => this.tipContent;
            set
            {
                // Because of the ordinal comparison, setting the same message again raises no
                // PropertyChanged.
                if (!string.Equals(this.tipContent, value, System.StringComparison.Ordinal))
                {
                    this.tipContent = value;
                    this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("TipContent"));
                }
            }
        }

        private void InitTimer()
        {
            this.timer = new DispatcherTimer();
            this.timer.Interval = new System.TimeSpan(0, 0, 2);
            this.timer.Tick += this.Timer_Tick;
            this.timer.Start();
        }
        private void Timer_Tick(object sender, System.EventArgs e)
        {
            this.timer.Stop();
            this.Close();
        }

        public void ResetTimer()
        {
            this.timer.Stop();
            this.timer.Start();
        }

        private void txtContent_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            var _this = (System.Windows.Controls.TextBlock)sender;
            // Height is the text height, floored at 28, plus twice the top margin of sp. A 20-high
            // text with a top margin of 10 gives 28 + 20 = 48, and a 40-high text gives 40 + 20 =
            // 60.
            this.Height = (_this.ActualHeight > 28 ? _this.ActualHeight : 28) + (this.sp.Margin.Top * 2);
        }

        
    }

    
}
