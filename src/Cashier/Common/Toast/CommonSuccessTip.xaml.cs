/*
 * A small non-activating tip window that closes itself two seconds after it is created. The
 * constructor starts a DispatcherTimer at once, and its first Tick stops the timer and closes the
 * window. ResetTimer restarts the full two-second countdown so that a reused tip stays up longer.
 * Toast keeps one instance and drops its reference when Closed fires.
 */
using System.Windows.Threading;

namespace Cashier.Common.Toast
{
    /// <summary>
    /// CommonSuccessTip.xaml 的交互逻辑
    /// </summary>
    public partial class CommonSuccessTip : XWindow
    {
        private DispatcherTimer timer;
        private string tipContent;

        #region 接口

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        public CommonSuccessTip()
        {
            InitializeComponent();
            this.InitTimer();
            this.ShowActivated = false;
        }

        public CommonSuccessTip(string tip)
            : this()
        {
            // The text block is filled directly here; later TipContent assignments only store the
            // string and raise PropertyChanged.
            this.txtContent.Text = tip;
            this.TipContent = tip;
        }


        public string TipContent
        {
            get => this.tipContent;
            set
            {
                this.tipContent = value;
                this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("TipContent"));
            }
        }

        private void InitTimer()
        {
            this.timer = new DispatcherTimer();
            this.timer.Interval = new System.TimeSpan(0, 0, 2);
            this.timer.Tick += Timer_Tick;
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
    }
}
