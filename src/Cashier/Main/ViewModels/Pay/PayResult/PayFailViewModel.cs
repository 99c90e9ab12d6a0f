/*
 * Shows why a payment failed. When navigation reaches this view, it copies the message from the
 * PayResultObj parameter into FailMessage for binding. Because IsNavigationTarget returns true,
 * Prism reuses one instance, and each visit replaces the message.
 */
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Model;
using Cashier.Core.Event;
using Cashier.Infrastructure.Global;
using Cashier.Main.Mask;
using Cashier.Model.Pay;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Windows;

namespace Cashier.Main.ViewModels.Pay.PayResult
{
    public class PayFailViewModel:MiveDorViewModelBase,INavigationAware
    {
        #region FailMessage

        private string failMessage;

        public string FailMessage
        {
            get { return failMessage; }
            set
            {
                if (string.Equals(failMessage, value, StringComparison.Ordinal))
                {
                    // Early out: nothing to change.
                    return;
                }

                this.SetProperty(ref failMessage, value);
            }
        }

        #endregion
        public PayFailViewModel(IRegionManager regionManager):base(regionManager)
        {
            
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // A missing parameter, or one of another type, becomes null here through the as cast.
            var param = navigationContext.Parameters["PayResultObj"] as PayResultObject;
            if (param == null)
            {
                // With no result object, the message from the previous visit stays on screen.
                return;
            }

            FailMessage = param.ResultMessage; 
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
      
    }
}
