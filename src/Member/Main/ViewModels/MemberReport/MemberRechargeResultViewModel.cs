/*
 * Shows the outcome of a member recharge. OnNavigatedTo reads the payment breakdown, the amount
 * and its display flag from the navigation parameters. LoadCmdMthod then derives ShowPayDic and
 * starts a countdown whose ticks feed TotalSeconds. When the countdown completes, or the close
 * command runs, Stop closes PayResultRegion, so the screen removes itself either way.
 * OnNavigatedFrom clears the amount and breakdown so that a reused instance starts out empty.
 */
using Member.Main.CommonHelper;
using Member.Main.Extensions;
using Member.Share.Models.Dto;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Windows;
using Cashier.Common.Model;
using Cashier.Common.Global;

namespace Member.Main.ViewModels.MemberReport
{
    /// <summary>
    /// 会员充值结果
    /// </summary>
    public class MemberRechargeResultViewModel : MemberBaseViewModel, INavigationAware
    {
        private bool _showActualAmount;
        /// <summary>
        /// 是否显示充值金额
        /// </summary>
        public bool ShowActualAmount
        {
            get { return _showActualAmount; }
            set { SetProperty(ref _showActualAmount, value); }
        }
        private decimal _actualAmount;
        /// <summary>
        /// 充值金额
        /// </summary>
        public decimal ActualAmount
        {
            get { return _actualAmount; }
            set { SetProperty(ref _actualAmount, value); }
        }
        private Dictionary<string, decimal> _payTypeDic;
        /// <summary>
        /// 支付方式
        /// </summary>
        public Dictionary<string, decimal> PayTypeDic
        {
            get { return _payTypeDic; }
            set { SetProperty(ref _payTypeDic, value); }
        }

        private bool _showPayDic;
        /// <summary>
        /// 是否显示支付方式
        /// </summary>
        public bool ShowPayDic
        {
            get { return _showPayDic; }
            set { SetProperty(ref _showPayDic, value); }
        }

        private double _totalSeconds;
        /// <summary>
        /// 倒计时剩余秒数
        /// </summary>
        public double TotalSeconds
        {
            get { return _totalSeconds; }
            set { SetProperty(ref _totalSeconds, value); }
        }

        private bool _isShowSendSmsVisis;
        public bool IsShowSendSmsVisis
        {
            get { return _isShowSendSmsVisis; }
            set { SetProperty(ref _isShowSendSmsVisis, value); }
        }


        private readonly IEventAggregator _ea;
        private IContainerProvider _provider;
        /// <summary>
        /// 关闭事件
        /// </summary>
        public DelegateCommand CloseCommand => new(Close);
        /// <summary>
        /// 倒计时
        /// </summary>
        private CountdownTimer _cdt;


        /// <summary>
        /// The region manager passed here is not kept; Stop resolves one from the container each
        /// time it runs.
        /// </summary>
        public MemberRechargeResultViewModel(IContainerProvider provider, IRegionManager regionManager, IEventAggregator eventAggregator)
        {
            this._provider = provider;
            this._ea = eventAggregator;
        }
        public override void LoadCmdMthod()
        {
            // This is evaluated once per load, so PayTypeDic must already be set from the payItems
            // parameter when it runs; a null dictionary hides the breakdown.
            ShowPayDic = PayTypeDic != null;
            // The timer is created with this interval; each tick pushes the reported TimeSpan into
            // TotalSeconds, and completion closes the screen through Stop.
            int interval = 2;
            //倒计时
            _cdt = new CountdownTimer(interval, Tick, Complete);
            _cdt.Start();
            base.LoadCmdMthod();

        }
        /// <summary>
        /// 倒计时 
        /// </summary>
        private void Tick(TimeSpan ts)
        {
            TotalSeconds = ts.TotalSeconds;
        }
        /// <summary>
        /// 倒计时完成
        /// </summary>
        private void Complete()
        {
            Stop();

        }
        /// <summary>
        /// 关闭
        /// </summary>

        private void Close()
        {
            Stop();
        }

        /// <summary>
        /// 关闭结果界面
        /// </summary>
        public void Stop()
        {
            // Closes the region by name instead of navigating away, so whatever view is hosted in
            // PayResultRegion is removed; both Close and Complete end here.
            _provider.Resolve<IRegionManager>().CloseRegion("PayResultRegion", null, null, false);
        }
        /// <summary>
        /// 进入页面
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            PayTypeDic = navigationContext.Parameters.GetValue<Dictionary<string, decimal>>("payItems");
            ActualAmount = navigationContext.Parameters.GetValue<decimal>("actualAmount");
            ShowActualAmount = navigationContext.Parameters.GetValue<bool>("showActualAmount");
            // The SMS notice appears only when both global flags are true; if either is false it
            // stays hidden.
            IsShowSendSmsVisis = GlobalData.IsShowSendUserText && GlobalData.IsSendSmsMember;
        }
        /// <summary>
        /// 是否是页面
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance for later navigations to the result
            // view, which is why OnNavigatedFrom resets the shown values.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Clearing these means the reused instance holds zero and a null breakdown until the
            // next OnNavigatedTo reads new parameters.
            ActualAmount = decimal.Zero;
            PayTypeDic = null;
        }


    }
}
