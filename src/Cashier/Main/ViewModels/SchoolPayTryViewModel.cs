/*
 * Runs a trial payment when shown in MaskHost. Init sends a pay request, installs PayResult as the
 * manager's callback, and starts a one-second DispatcherTimer that counts Min down from 30. When a
 * result arrives or the count reaches 0, Back stops the timer, cancels the request by its id and
 * closes the mask. Leaving the view also stops the timer through Close.
 */
using System.Windows.Input;
using Cashier.Common.Extens;
using Cashier.Main.Business.Pay;
using Cashier.Main.Mask;
using Cashier.Model.Enums;
using Cashier.Model.Pay;
using Cashier.Interfaces;
using Cashier.UIPro.Prompt;
using NLog;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;

namespace Cashier.Main.ViewModels
{
    public class SchoolPayTryViewModel : BindableBase, INavigationAware
    {
        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly NavManager _navManager;
        private readonly IDispatcherService _dispatcherService;

        /// <summary>
        /// Holds the value returned by Pay. Only Item2 is used, as the id passed to CancelPay.
        /// </summary>
        private (bool, ushort) payRequst;
        private System.Windows.Threading.DispatcherTimer _closeTimer;

        public int Min
        {
            get { return _min; }
            set
            {
                if (_min == value)
                    return;
                SetProperty(ref _min, value);
                // Every change to Min also raises a change notification for BackCommand.
                RaisePropertyChanged(nameof(BackCommand));
            }
        }

        public int _min = 30;

        public SchoolPayTryViewModel(NavManager navManager, IDispatcherService dispatcherService)
        {
            _navManager = navManager;
            _dispatcherService = dispatcherService;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Only stops the timer. It neither cancels the payment nor clears OnPayResult.
            this.Close();
        }

        private void Close()
        {
            if (_closeTimer != null)
            {
                _closeTimer.Tick -= CloseTimer_Tick;
                _closeTimer.Stop();
                _closeTimer = null;
            }
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            Init();
        }

        private void Init()
        {
            Min = 30;
            // The GUID in "N" format has 32 hex characters. Substring(3, 28) takes characters 3 to
            // 30, so the trade number is "FACE" plus 28 characters, 32 in all, in upper case.
            var outTradeNo = "FACE" + System.Guid.NewGuid().ToString("N").ToUpper().Substring(3, 28);
            payRequst = ObtarexPayManger.Instance.Pay((int)EnumHmBusinessType.Pay, outTradeNo,
                DateTime.Now.FormatyyyyMMddHHmmss(),
                "");

            // Assignment replaces any earlier handler, so the manager holds only this one
            // callback.
            ObtarexPayManger.Instance.OnPayResult = PayResult;

            this._closeTimer = new System.Windows.Threading.DispatcherTimer();
            this._closeTimer.Tick += CloseTimer_Tick;
            // With a one-second interval, the starting value of 30 gives about 30 seconds before
            // timeout.
            this._closeTimer.Interval = new TimeSpan(0, 0, 0, 1);
            this._closeTimer.Start();
        }

        /// <summary>
        /// 计时
        /// </summary>
        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            // When the count reaches 0, the callback is cleared first so a late result cannot run
            // PayResult. The request is then cancelled, and Back plus a timeout toast are posted
            // through the dispatcher service.
            Min--;
            if (Min <= 0)
            {
                _logger.Info("试一笔海马支付超时关闭");
                ObtarexPayManger.Instance.OnPayResult = null;
                ObtarexPayManger.Instance.CancelPay(payRequst.Item2);

                _dispatcherService.BeginInvoke(() =>
                {
                    Back();
                    Toast.Show("支付超时", IconTypeEnum.Warning);
                });
            }
        }

        /// <summary>
        /// A Pay result shows a success, timeout or failure toast. QueryPayTimeOut and any other
        /// type show nothing, but every result ends with Back posted through the dispatcher
        /// service.
        /// </summary>
        private void PayResult(ObtarexPayResult obtarexPay)
        {
            switch (obtarexPay.BusinessType)
            {
                case EnumHmBusinessType.Pay:
                {
                    if (obtarexPay.Success)
                    {
                        Toast.Show("支付成功￥0.01", IconTypeEnum.Success);
                    }
                    else if (obtarexPay.PayTimeOut)
                    {
                        Toast.Show("支付超时", IconTypeEnum.Warning);
                    }
                    else
                    {
                        Toast.Show("支付失败", IconTypeEnum.Warning);
                    }

                    break;
                }
                case EnumHmBusinessType.QueryPayTimeOut:
                {
                    break;
                }
            }

            _dispatcherService.BeginInvoke(() => { Back(); });
        }

        public ICommand BackCommand
        {
            get => backCommand ?? (backCommand = new DelegateCommand(Back));
        }

        private DelegateCommand backCommand;

        /// <summary>
        /// Shared by the back command, the timeout and PayResult: it stops the timer, cancels the
        /// request by its id and closes MaskHost.
        /// </summary>
        private void Back()
        {
            Close();
            ObtarexPayManger.Instance.CancelPay(payRequst.Item2);
            _navManager.CloseMask("MaskHost");
        }
    }
}
