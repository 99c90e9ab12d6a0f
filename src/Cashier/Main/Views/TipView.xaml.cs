/*
 * Text tip control that raises PropertyChanged for TipContent and, on Loaded, sizes itself 100
 * units wider than its text block. The string constructor also starts a 3-second WinForms timer
 * whose tick only stops it. UpdateContent swaps the text, reruns the width step and restarts the
 * timer.
 */
using PropertyChanged;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Timer = System.Windows.Forms.Timer;

namespace Cashier.Main.Views
{
    /// <summary>
    /// TipView.xaml 的交互逻辑
    /// </summary>
    public partial class TipView : UserControl, INotifyPropertyChanged
    {
        private Timer timer;
        private string tipContent;
        public event PropertyChangedEventHandler PropertyChanged;
        public string TipContent
        {
            get => tipContent;
            set
            {
                if (string.Equals(tipContent, value)) return;
                tipContent = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TipContent)));
            }
        }
        public TipView()
        {
            InitializeComponent();
            Loaded += TipView_Loaded;
        }

        private void TipView_Loaded(object sender, RoutedEventArgs e)
        {
            // ActualWidth is known only after layout, which is why this runs on Loaded; text 250
            // wide gives a control width of 350.
            Width = this.txtContent.ActualWidth + 100;
        }

        public TipView(string strContent, double width = 600)
        {
            this.TipContent = strContent;
            InitializeComponent();
            InitTimer();
            Loaded += TipView_Loaded;
        }

        private void InitTimer()
        {
            this.timer = new Timer();
            this.timer.Interval = 3000;
            this.timer.Tick += new System.EventHandler(Timer_Tick);
            timer.Start();
        }

        public void UpdateContent(string strContent)
        {
            this.TipContent = strContent;
            // Called directly with null arguments because the handler ignores them; ActualWidth
            // may still reflect the previous text until layout runs again.
            TipView_Loaded(null, null);
            // The parameterless constructor creates no timer, hence the null check before a new
            // one is created.
            this.timer?.Stop();
            InitTimer();
        }

        private void Timer_Tick(object sender, System.EventArgs e)
        {
            this.timer?.Stop();
        }
    }
}
