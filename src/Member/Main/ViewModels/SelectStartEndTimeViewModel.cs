/*
 * View model for a picker that chooses a start and an end date-time in a Prism region.
 * OnNavigatedTo fills both times and the IsFristTextBlock flag from navigation parameters.
 * LoadMethod copies that flag onto the view's dsPicker. Confirm sends both times as yyyy-MM-dd
 * HH:mm:ss strings to a static callback.
 */
using Member.Main.Views;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;

namespace Member.Main.ViewModels
{
    public class SelectStartEndTimeViewModel : MemberBaseViewModel, INavigationAware
    {
        private readonly IRegionManager _regionManager;

        /// <summary>
        /// Public and static, so all instances share it, and this class never assigns it; while it
        /// is null, Confirm does nothing.
        /// </summary>
        public static Action<string, string> ComfirmAction;

        // 传入的窗体
        private SelectStartEndTimeView _currentView;

        //开始日期
        private DateTime _startDateTime;
        public DateTime StartDateTime
        {
            get { return _startDateTime; }
            set { SetProperty(ref _startDateTime, value); }
        }

        //结束日期
        private DateTime _endDateTime;
        public DateTime EndDateTime
        {
            get { return _endDateTime; }
            set { SetProperty(ref _endDateTime, value); }
        }


        public DelegateCommand<SelectStartEndTimeView> LoadedCommand { get; set; }

        public DelegateCommand CancelCommand { get; set; }

        public DelegateCommand ConfirmCommand { get; set; }

        public SelectStartEndTimeViewModel(IRegionManager regionManager)
        {
            this._regionManager = regionManager;

            // 绑定命令
            LoadedCommand = new DelegateCommand<SelectStartEndTimeView>(LoadMethod);
            CancelCommand = new DelegateCommand(Cancel);
            ConfirmCommand = new DelegateCommand(Confirm);
        }


        /// <summary>
        /// 导入界面的方法
        /// </summary>
        /// <param name="currentView"></param>
        private void LoadMethod(SelectStartEndTimeView currentView)
        {
            // The flag is copied once, with whatever value OnNavigatedTo left in it; this method
            // does not push later changes of IsFristTextBlock to the picker.
            _currentView = currentView;
            // The picker starts on the field the navigation parameter asked for.
            currentView.dsPicker.IsFristTextBlock = IsFristTextBlock;
        }

        /// <summary>
        /// 取消方法
        /// </summary>
        public void Cancel()
        {
        }

        /// <summary>
        /// 确认方法
        /// </summary>
        public void Confirm()
        {
            if (ComfirmAction != null)
            {
                // Unlike the single-date picker, both values keep their time of day down to the
                // second.
                ComfirmAction(StartDateTime.ToString("yyyy-MM-dd HH:mm:ss"), EndDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                Cancel();
            }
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
            if (navigationContext != null && navigationContext.Parameters != null)
            {
                string startdate = navigationContext.Parameters.GetValue<string>("startdatatime");
                // Each bound is replaced only when its parameter is non-empty; otherwise the
                // earlier value stays, or DateTime's default on first use. Convert.ToDateTime
                // throws FormatException for unreadable text.
                if (!string.IsNullOrEmpty(startdate))
                {
                    StartDateTime = Convert.ToDateTime(startdate);
                }

                string enddate = navigationContext.Parameters.GetValue<string>("enddatatime");
                if (!string.IsNullOrEmpty(enddate))
                {
                    EndDateTime = Convert.ToDateTime(enddate);
                }

                // Read on every navigation, so each opening sets the flag afresh instead of
                // keeping the one from before.
                IsFristTextBlock = navigationContext.Parameters.GetValue<bool>("IsFristTextBlock");
            }
        }

        //是否选择开始时间
        private bool _isFristTextBlock;
        public bool IsFristTextBlock
        {
            get { return _isFristTextBlock; }
            set { SetProperty(ref _isFristTextBlock, value); }
        }
    }
}
