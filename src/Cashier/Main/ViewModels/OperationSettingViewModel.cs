/*
 * Backs the business settings page, which covers third-party takeaway options (auto-accept,
 * auto-complete and its delay) and three local print switches. OnNavigatedTo calls InitData, which
 * fills the delay choices and reads the takeaway config from ITakeOrderService. It then reads the
 * print flags from PosSettingService and mirrors every value into the static Global fields that
 * other code reads. SaveCommand writes the print flags locally and to Global straight away. It
 * then sends the takeaway config remotely and copies those three values to Global only if the
 * remote call succeeds.
 */
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Toast;
using Cashier.Infrastructure;
using Cashier.Interfaces;
using Cashier.Main.Mask;
using Cashier.Main.Views;
using Cashier.Model.Order;
using Cashier.Service.Sys.Setting;
using Cashier.UIPro.Prompt;
using Order.Core.Interfaces;
using Order.Core.Models.TakeOrder.Response;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Toast = Cashier.UIPro.Prompt.Toast;

namespace Cashier.Main.ViewModels
{
    /// <summary>
    /// 营业设置
    /// </summary>
    public class OperationSettingViewModel : MiveDorViewModelBase, INavigationAware
    {
        /// <summary>
        /// The field initializer creates a PosSettingService, but the constructor replaces it with
        /// the container-resolved instance. All reads and writes use the resolved one.
        /// </summary>
        private readonly PosSettingService _posSettingService = new PosSettingService();
        private bool isAutoComplete;
        private bool isAutoAcceptOrder;
        private bool isAutoAcceptOrderPrint;
        private bool isAutoPrintPaymentCode;
        private bool isAutoPrintSharePay;
        private AutoCompleteModel selectCompleteTime;
        private List<AutoCompleteModel> autoCompleteTime = new List<AutoCompleteModel>();
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly NavManager _navManager;
        private readonly IContainerProvider _containerProvider;
        private readonly IOperationCheck _operationCheck;
        private readonly ITakeOrderService _takeOrderService;

        public bool IsAutoComplete
        {
            get
            {
                return this.isAutoComplete;
            }
            set
            {
                if (this.isAutoComplete != value)
                    this.SetProperty<bool>(ref this.isAutoComplete, value, "IsAutoComplete");
            }
        }

        public bool IsAutoAcceptOrder
        {
            get
            {
                return this.isAutoAcceptOrder;
            }
            set
            {
                if (this.isAutoAcceptOrder != value)
                    this.SetProperty<bool>(ref this.isAutoAcceptOrder, value, "IsAutoAcceptOrder");
            }
        }

        public bool IsAutoAcceptOrderPrint
        {
            get
            {
                return this.isAutoAcceptOrderPrint;
            }
            set
            {
                if (this.isAutoAcceptOrderPrint != value)
                    this.SetProperty<bool>(ref this.isAutoAcceptOrderPrint, value, "IsAutoAcceptOrderPrint");
            }
        }

        public bool IsAutoPrintPaymentCode
        {
            get
            {
                return this.isAutoPrintPaymentCode;
            }
            set
            {
                if (this.isAutoPrintPaymentCode != value)
                    this.SetProperty<bool>(ref this.isAutoPrintPaymentCode, value, "IsAutoPrintPaymentCode");
            }
        }

        public bool IsAutoPrintSharePay
        {
            get
            {
                return this.isAutoPrintSharePay;
            }
            set
            {
                if (this.isAutoPrintSharePay != value)
                    this.SetProperty<bool>(ref this.isAutoPrintSharePay, value, "IsAutoPrintSharePay");
            }
        }

        public List<AutoCompleteModel> AutoCompleteTime
        {
            get
            {
                return this.autoCompleteTime;
            }
            set
            {
                if (object.Equals((object)this.autoCompleteTime, (object)value))
                    return;
                this.SetProperty<List<AutoCompleteModel>>(ref this.autoCompleteTime, value, "AutoCompleteTime");
            }
        }

        public AutoCompleteModel SelectCompleteTime
        {
            get
            {
                return this.selectCompleteTime;
            }
            set
            {
                if (object.Equals((object)this.selectCompleteTime, (object)value))
                    return;
                this.SetProperty<AutoCompleteModel>(ref this.selectCompleteTime, value, "SelectCompleteTime");
            }
        }

        /// <summary>
        /// A new DelegateCommand is built on every read of the property. Each binding that reads it
        /// gets its own instance.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // The print flags are saved as the strings "1" or "0" and applied to Global
                    // before the remote call. They stay saved even if the takeaway update below
                    // fails.
                    this._posSettingService.SaveIsAutoAcceptOrderPrintConfig((this.IsAutoAcceptOrderPrint ? 1 : 0).ToString());
                    Global.IsAutoAcceptOrderPrint = this.IsAutoAcceptOrderPrint;
                    this._posSettingService.SaveIsAutoPrintPaymentCode((this.IsAutoPrintPaymentCode ? 1 : 0).ToString());
                    Global.IsAutoPrintPaymentCode = this.IsAutoPrintPaymentCode;
                    this._posSettingService.SaveIsAutoPrintSharePay((this.IsAutoPrintSharePay ? 1 : 0).ToString());
                    Global.IsAutoPrintSharePay = this.IsAutoPrintSharePay;
                    // With no delay selected, orderCompTime defaults to 3, the first entry of the
                    // list. receiveType is 1 for auto-accept and 2 otherwise, matching the == 1
                    // check in InitData.
                    StoreTakeWayConfig config = new StoreTakeWayConfig() { compSwitch = this.IsAutoComplete ? 1 : 0, orderCompTime = this.selectCompleteTime?.Key ?? 3, receiveType = this.IsAutoAcceptOrder ? 1 : 2 };
                    var result = await this._takeOrderService.UpdateTakeWayConfig(config);
                    // On failure only a toast is shown. Global keeps its old takeaway values while
                    // the page keeps the user's edits.
                    if (!result.Success)
                    {
                        Toast.Show("三方外卖相关设置保存失败，失败原因：" + result.Message, IconTypeEnum.Info);
                    }
                    else
                    {
                        Global.IsAutoComplete = this.IsAutoComplete;
                        Global.AutoCompleteTime = this.selectCompleteTime?.Key ?? 3;
                        Global.IsAutoAcceptOrder = this.IsAutoAcceptOrder;
                        Toast.Show("保存成功", IconTypeEnum.Info);
                    }
                });
            }
        }

        public OperationSettingViewModel(
          IContainerProvider containerProvider,
          IRegionManager regionManager,
          IEventAggregator eventAggregator,
          NavManager navManager,
          IOperationCheck operationCheck,
          ITakeOrderService takeOrderService)
          : base(null)
        {
            this._containerProvider = containerProvider;
            this._regionManager = regionManager;
            this._eventAggregator = eventAggregator;
            this._navManager = navManager;
            this._operationCheck = operationCheck;
            this._takeOrderService = takeOrderService;
            // Replaces the instance created by the field initializer.
            this._posSettingService = GlobalContainer.Resolve<PosSettingService>();
        }

        private async void InitData()
        {
            // Key is the delay sent as orderCompTime. The list is rebuilt on every navigation, so
            // SelectCompleteTime must be re-matched against these new objects.
            this.AutoCompleteTime = new List<AutoCompleteModel>()
      {
        new AutoCompleteModel() { Key = 3, Value = "3小时后" },
        new AutoCompleteModel() { Key = 6, Value = "6小时后" },
        new AutoCompleteModel() { Key = 12, Value = "12小时后" },
        new AutoCompleteModel() { Key = 24, Value = "1天后" }
            };
            StoreTakeWayConfigResp result = await this._takeOrderService.GetTakeWayConfig();
            // When the call fails or returns no data, the takeaway switches keep their current
            // page values and Global is not touched for them.
            if (result.Success && result.ActualData != null)
            {
                this.IsAutoComplete = result.ActualData.compSwitch == 1;
                this.IsAutoAcceptOrder = result.ActualData.receiveType == 1;
                AutoCompleteModel match = this.AutoCompleteTime.FirstOrDefault<AutoCompleteModel>((Func<AutoCompleteModel, bool>)(t => t.Key == result.ActualData.orderCompTime));
                // A server delay not among 3, 6, 12 or 24 leaves SelectCompleteTime unchanged.
                // That is null on first load, or an object from the previous list.
                if (match != null)
                    this.SelectCompleteTime = match;
                Global.IsAutoComplete = this.IsAutoComplete;
                // Uses 3 when no delay is selected, the same default as SaveCommand.
                Global.AutoCompleteTime = this.SelectCompleteTime?.Key ?? 3;
                Global.IsAutoAcceptOrder = this.IsAutoAcceptOrder;
            }
            // The print flags are read from PosSettingService whatever the remote result, and each
            // one is copied to Global.
            Global.IsAutoAcceptOrderPrint = this._posSettingService.GetIsAutoAcceptOrderPrint();
            this.IsAutoAcceptOrderPrint = Global.IsAutoAcceptOrderPrint;
            this.IsAutoPrintSharePay = this._posSettingService.GetIsAutoPrintSharePay();
            Global.IsAutoPrintSharePay = this.IsAutoPrintSharePay;
            this.IsAutoPrintPaymentCode = this._posSettingService.GetIsAutoPrintPaymentCode();
            Global.IsAutoPrintPaymentCode = this.IsAutoPrintPaymentCode;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // InitData is async void and is not awaited. The takeaway fields fill in after the
            // remote call returns, so the page can briefly show stale values.
            this.InitData();
        }
    }
}
