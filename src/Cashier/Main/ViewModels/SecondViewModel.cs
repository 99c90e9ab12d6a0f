/*
 * View model for a temporary secondary page shown in MainSecondRegion. Navigation supplies an
 * optional Title and an action callback. Return closes that region, runs the callback and, for one
 * specific title, publishes GoodGetFocusEvent.
 */
using Cashier.Main.Mask;
using Prism.Commands;
using Prism.Regions;
using System;
using Prism.Events;
using Cashier.Common.Event;

namespace Cashier.Main.ViewModels
{
    /// <summary>
    /// 临时陈列
    /// </summary>
    public class SecondViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly NavManager _navManager;
        private readonly IEventAggregator _eventAggregator;

        private string _title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }
                _title = value;
                // ReturnCommand builds a new DelegateCommand on every read, so this notification
                // makes bound controls fetch a fresh command.
                RaisePropertyChanged(nameof(ReturnCommand));
                RaisePropertyChanged(nameof(Title));
            }
        }

        private Action _action;

        /// <summary>
        /// Action
        /// </summary>
        public Action Action
        {
            get => _action;
            set
            {
                // Delegate equality compares target and method, so assigning an equivalent
                // callback raises no notification.
                if (Equals(_action, value))
                {
                    return;
                }
                _action = value;
                RaisePropertyChanged(nameof(ReturnCommand));
                RaisePropertyChanged(nameof(Action));
            }
        }


        /// <summary>
        /// 返回按钮
        /// </summary>
        public DelegateCommand ReturnCommand => new(Return);

        public SecondViewModel(NavManager navManager, IEventAggregator eventAggregator, IRegionManager regionManager) : base(regionManager)
        {
            _navManager = navManager;
            _eventAggregator = eventAggregator;
        }

        public void Return()
        {
            // The region close is requested before the callback runs and before the focus event is
            // published.
            _navManager.CloseSubNavigate("MainSecondRegion");
            Action?.Invoke();
            // Exact string match on the title; any other title skips the focus event.
            if (Title == "新增商品")
            {
                _eventAggregator.GetEvent<GoodGetFocusEvent>().Publish();
            }
        }


        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// 从当前View销毁时
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// 当前View显示时
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string overstep = navigationContext.Parameters.GetValue<string>("Title");
            Action action = navigationContext.Parameters.GetValue<Action>("action");
            // A missing Title parameter leaves the previous title in place. Action is always
            // overwritten, so a navigation without an action clears any earlier callback.
            if (overstep != null)
            {
                Title = overstep;
            }
            Action = action;
        }


    }
}
