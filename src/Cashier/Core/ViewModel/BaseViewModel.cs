/*
 * A view model base that listens on SendMessageEvent and copies the Message of ModelData sent from
 * other modules into its own lazily created ModelData. Data.Value.ModuleName is this instance's
 * module key and stays null until a subclass sets it.
 */
using Cashier.Core.Event;
using Cashier.Core.Interface;
using Cashier.Core.Model;
using Prism.Events;
using Prism.Services.Dialogs;
using Prism.Regions;
using System;
using ThreadOption = Prism.Events.ThreadOption;

namespace Cashier.Core.ViewModel
{
    public class BaseViewModel : BaseNotify
    {
        private Lazy<ModelData> _data = new Lazy<ModelData>();
        public Lazy<ModelData> Data { get { return _data; } set { _data = value; } }
        public BaseViewModel(IRegionManager regionManager, IEventAggregator eventAggregator) : base(regionManager, eventAggregator)
        {
            eventAggregator.GetEvent<SendMessageEvent>().Unsubscribe(OnSendMessage);
            // The filter runs before OnSendMessage on the publisher's thread. Passing false for
            // keepSubscriberReferenceAlive makes the aggregator hold only a weak reference, so the
            // view model can still be collected.
            SubscriptionTokens.Add(eventAggregator.GetEvent<SendMessageEvent>().Subscribe(OnSendMessage, ThreadOption.PublisherThread, false, (d) =>
              {
                  // This drops a message whose ModuleName equals this instance's, so "Cash"
                  // against "Cash" is filtered out. Two null names also match, and any payload
                  // that is not ModelData passes.
                  if (d is ModelData && (d as ModelData).ModuleName == Data.Value.ModuleName)
                  {
                      return false;
                  }
                  return true;
              }));
        }

        public virtual void OnSendMessage(IBaseModel model)
        {
            // A non-ModelData model can pass the filter, but it is ignored here.
            if (!(model is ModelData))
            {
                return;
            }
            ModelData models = model as ModelData;
            Data.Value.Message = "";
            Data.Value.Message = models.Message;
        }
    }
}
