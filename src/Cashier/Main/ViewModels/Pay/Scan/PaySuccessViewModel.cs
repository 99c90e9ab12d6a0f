/*
 * View model for the payment success screen, reached in the MaskHost region. Its only action, the
 * confirm command, closes that mask; the navigation hooks do nothing, and Money is a bindable
 * amount string that only changes through its setter.
 */
using System;
using System.Windows.Input;
using Cashier.Common.Enums;
using Cashier.Dtos;
using Cashier.Main.Mask;
using Prism.Commands;
using Prism.Regions;
using System.Windows.Threading;
using Cashier.Common.Extens;
using Cashier.Infrastructure.Global;
using Cashier.Interfaces;
using Cashier.Service.Pay.PayProcess;

namespace Cashier.Main.ViewModels.Pay.Scan
{
    public class PaySuccessViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly NavManager _navManager;

        public PaySuccessViewModel( NavManager navManager)
            : base()
        {
            _navManager = navManager;
        }

        /// <summary>
        /// 导航之前
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes the region reuse this instance for every navigation to the
            // success view.
            return true;
        }

        /// <summary>
        /// 导航之后
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// 导航到当前界面
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// 金额
        /// </summary>
        private string money;
        public string Money
        {
            get { return money; }
            set
            {
                // An ordinal comparison skips the change notification when the new text is
                // identical.
                if (string.Equals(money,value,StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref money, value);
            }
        }

        /// <summary>
        /// 确认按钮
        /// </summary>
        private DelegateCommand confirmCmd;
        public ICommand ConfirmCmd
        {
            get { return confirmCmd ?? (confirmCmd = new DelegateCommand(PerformConfirmCmd)); }
        }
        [Obsolete("产品优化：这里应该有个自动确认的，支付成功后不可能一直卡在成功页面")]
        private void PerformConfirmCmd()
        {
            this._navManager.CloseMask("MaskHost");
        }
    }
}
