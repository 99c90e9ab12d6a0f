/*
 * View model for a single-date picker shown in a Prism region. OnNavigatedTo sets the date, the
 * callback and the title from navigation parameters. Confirm then hands the chosen date to the
 * callback as a yyyy-MM-dd string and runs Cancel, which passes PayResultRegion to CloseRegion.
 * The callback is kept in a static field, so all instances share it.
 */
using Member.Main.Extensions;
using Member.Main.Views;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using Shared.Language.Helper;

namespace Member.Main.ViewModels
{
    public class MemberSelectDateTimeViewModel : MemberBaseViewModel, INavigationAware
    {
        private readonly IRegionManager _regionManager;

        /// <summary>
        /// Static, so a callback passed by one navigation stays in place for later openings that do
        /// not pass the comfirmAction key.
        /// </summary>
        public static Action<string> ComfirmAction;

        // 传入的窗体
        private MemberSelectDateTimeView _currentView;

        //选择的日期
        private DateTime _SelectDate;
        public DateTime SelectDate
        {
            get { return _SelectDate; }
            set { SetProperty(ref _SelectDate, value); }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public DelegateCommand<MemberSelectDateTimeView> LoadedCommand { get; set; }

        public DelegateCommand CancelCommand { get; set; }

        public DelegateCommand ConfirmCommand { get; set; }

        public MemberSelectDateTimeViewModel(IRegionManager regionManager)
        {
            this._regionManager = regionManager;

            // 绑定命令
            LoadedCommand = new DelegateCommand<MemberSelectDateTimeView>(LoadMethod);
            CancelCommand = new DelegateCommand(Cancel);
            ConfirmCommand = new DelegateCommand(Confirm);
        }


        /// <summary>
        /// 导入界面的方法
        /// </summary>
        /// <param name="currentView"></param>
        private void LoadMethod(MemberSelectDateTimeView currentView)
        {
            _currentView = currentView;
        }

        /// <summary>
        /// 取消方法
        /// </summary>
        public void Cancel()
        {
            _regionManager.CloseRegion("PayResultRegion");
        }

        /// <summary>
        /// 确认方法
        /// </summary>
        public void Confirm()
        {
            // Only the date part is sent: the format drops any time of day in SelectDate,
            // including the time that DateTime.Now supplies on the fallback path.
            ComfirmAction(SelectDate.ToString("yyyy-MM-dd"));
            Cancel();
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse an existing instance for every navigation to this
            // view, so values from the previous opening remain until OnNavigatedTo overwrites
            // them.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // With no context or no parameters, nothing is reset, and the previous date, callback
            // and title stay as they were.
            if (navigationContext != null && navigationContext.Parameters != null)
            {
                string queryDate = navigationContext.Parameters.GetValue<string>("selectdatatime");
                if (!string.IsNullOrEmpty(queryDate))
                {
                    // Convert.ToDateTime parses with the current culture and throws
                    // FormatException for text it cannot read.
                    SelectDate = Convert.ToDateTime(queryDate);
                }
                else
                {
                    SelectDate = DateTime.Now;
                }

                if (navigationContext.Parameters.ContainsKey("comfirmAction"))
                {
                    ComfirmAction = navigationContext.Parameters.GetValue<Action<string>>("comfirmAction");
                }

                if (navigationContext.Parameters.ContainsKey("title"))
                {
                    Title = navigationContext.Parameters.GetValue<string>("title");
                }
                else
                {
                    Title = LocalizationHelper.GetString("SelectDate");
                }
            }
        }
    }
}
