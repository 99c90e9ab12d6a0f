/*
 * Sends a payment result to the screens. SetPayResult puts the result in navigation parameters
 * under "PayResultObj". On success it marks the result primary and navigates PayResultRegion to
 * PayResultView. When a secondary screen is enabled, it also sends a non-primary copy through
 * ViceScreenMessageEvent. On failure only the secondary screen is told, with a failed PayResult
 * message and no payload.
 */
using Cashier.Common.Event;
using Cashier.Common.Model;
using Cashier.Core.Event;
using Cashier.Interfaces;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels;
using Cashier.Main.Views.Pay.PayResult;
using Cashier.Model.Pay;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;

namespace Cashier.Main.Business.PayResult
{
    public class PayResultManager : IPayResult
    {
        /// <summary>
        ///  主屏区域管理
        /// </summary>
        private readonly NavManager _navManager;
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;

        public PayResultManager(IRegionManager regionManager, NavManager navManager,IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _navManager = navManager;
            _eventAggregator = eventAggregator;
        }

        public void SetPayResult(PayResultObject @object)
        {
            var param = new NavigationParameters();
            param.Add("PayResultObj", @object);
            if (@object.Result)
            {
                HandleSuccess(@object, param);
            }
            else
            {
                HandleFail(@object, param);
            }
        }

        private void HandleSuccess(PayResultObject @object, NavigationParameters param)
        {
            // 设置主屏幕标记
            @object.IsPrimary = true;

            // 主屏幕导航
            _navManager.RequestNavigate<PayResultView>("PayResultRegion", param,true);

            // 处理副屏幕
            if (SecondaryScreenManager.Instance.IsEnableViceScreen)
            {
                NavigateToSecondaryScreen(@object, param);
            }

        }
        private void HandleFail(PayResultObject @object, NavigationParameters param)
        {
            // 处理副屏幕
            if (SecondaryScreenManager.Instance.IsEnableViceScreen)
            {
                // The main screen is not navigated on failure; only this message is sent, and only
                // when a secondary screen is enabled.
                _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(Common.Enums.MessageOpType.PayResult, false));
            }
        }
        private void NavigateToSecondaryScreen(PayResultObject @object, NavigationParameters primaryParam)
        {
            // A copy is used so that setting IsPrimary to false does not change the object already
            // in the main-screen parameters.
            var payResultObject = @object.AdaptClone<PayResultObject>();
            payResultObject.IsPrimary = false;

            _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(Common.Enums.MessageOpType.PayResult, true, payResultObject));

        }

    }
}
