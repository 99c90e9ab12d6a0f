/*
 * Drives a date range picker that opens in the "Keyboard" mask host region and hands its outcome
 * back to the caller through a callback. OnNavigatedTo reads a CyDateTimeModel and the callback
 * from the navigation parameters, closes the view at once if no model came, and otherwise parses
 * the model's string dates into StartDate and EndDate for binding. CloceCommand closes the region
 * and reports a cancel carrying only OriginDateType. ConfireCommand reports a chosen range
 * formatted with the model's DateTimeFormat, and ShowToastCommand shows limit messages.
 */
using Cashier.Common;
using Cashier.Main.Mask;
using Cashier.UIPro.Prompt;
using Prism.Commands;
using Prism.Common;
using Prism.Regions;
using System;
using System.Windows.Input;
using Cashier.Common.Model;

namespace Cashier.Main.ViewModels
{
    /// <summary>
    /// 日期范围选择视图模型
    /// </summary>
    public class DateTimeViewModel : CyBaseViewModel, INavigationAware
    {
        /// <summary>
        /// Used to close the "DateTimeView" entry of the "Keyboard" mask host region, from
        /// OnNavigatedTo and from Cloce.
        /// </summary>
        private NavManager _navManager;
        #region 属性

        /// <summary>
        /// Reply target given by the caller under the "CallBack" key; both commands invoke it
        /// through ?. so a missing callback is skipped without error.
        /// </summary>
        private Action<CyDateTimeModel> _callBack
        {
            get => callBackAction;
            set
            {
                if (Equals(callBackAction, value))
                {
                    return;
                }

                callBackAction = value;

                OnPropertyChanged(nameof(CloceCommand));
                OnPropertyChanged(nameof(ConfireCommand));
                OnPropertyChanged(nameof(_callBack));
            }
        }
        /// <summary>
        /// Request model passed under the key "result", since nameof(result) yields that literal
        /// text; its DateTimeFormat and OriginDateType shape both replies.
        /// </summary>
        private CyDateTimeModel result
        {
            get => resultModel;
            set
            {
                if (Equals(resultModel, value))
                {
                    return;
                }

                resultModel = value;

                OnPropertyChanged(nameof(CloceCommand));
                OnPropertyChanged(nameof(ConfireCommand));
                OnPropertyChanged(nameof(result));
            }
        }
        private string DateTimeFormat = "yyyy-MM-dd";
        #endregion

        public DateTimeViewModel(NavManager regionManager) : base()
        {
            _navManager = regionManager;
        }
        #region 实现
        DateTime? startDate;
        /// <summary>
        /// 查询的开始日期
        /// </summary>
        public DateTime? StartDate
        {
            get { return startDate; }
            set
            {
                if (startDate == value)
                {
                    return;
                }

                SetProperty(ref startDate, value);
            }
        }
        
        /// <summary>
        /// 查询的结束日期
        /// </summary>
        
        DateTime? endDate;
        public DateTime? EndDate
        {
            get { return endDate; }
           
            set
            {
                if (endDate == value)
                {
                    return;
                }

                SetProperty(ref endDate, value);
            }
        }
        /// <summary>
        /// 是否重用当前视图实例作为导航目标
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism build a new instance for every navigation, so dates
            // picked earlier never carry over.
            return false;
        }

        /// <summary>
        /// 视图离开（隐藏）后调用
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            
        }

        /// <summary>
        /// 视图显示后调用
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            result = navigationContext.Parameters.GetValue<CyDateTimeModel>(nameof(result));
            _callBack = navigationContext.Parameters.GetValue<Action<CyDateTimeModel>>("CallBack");
            // Without a model there is nothing to edit, so the view closes itself and the callback
            // is not called.
            if (result == null)
            {
                _navManager.CloseNavMaskHostRegion("Keyboard", "DateTimeView");
                return;
            }
            // An empty, null or unparseable StartDate falls back to DateTime.Now, which keeps the
            // current time of day rather than midnight.
            if (DateTime.TryParse(result.StartDate, out var sDate))
            {
                StartDate = sDate;
            }
            else
            {
                StartDate = DateTime.Now;
            }

            if (DateTime.TryParse(result.EndDate, out var eDate))
            {
                EndDate = eDate;
            }
            else
            {
                EndDate = DateTime.Now;
            }
        }
        #region CloceCommand

        DelegateCommand cloceCommand;
        Action<CyDateTimeModel> callBackAction;
        CyDateTimeModel resultModel;

        public ICommand CloceCommand => cloceCommand ?? (cloceCommand = new DelegateCommand(Cloce));

        void Cloce()
        {
            // The region is closed before the callback runs, so the caller sees the picker already
            // gone.
            _navManager.CloseNavMaskHostRegion("Keyboard", "DateTimeView");
            // The cancel reply leaves StartDate and EndDate at their defaults and copies only
            // OriginDateType from the request.
            _callBack?.Invoke(new CyDateTimeModel()
            {
                OriginDateType = result.OriginDateType,
            });
        }

        #endregion

        #region ConfireCommand

        DelegateCommand<object> confireCommand;

        public ICommand ConfireCommand => confireCommand ?? (confireCommand = new DelegateCommand<object>(Confire));
        
        void Confire(object dates)
        {
            // Only a Tuple<DateTime, DateTime> command parameter produces a reply; any other value
            // is ignored, and this path neither closes the region nor copies OriginDateType.
            if (dates is Tuple<DateTime, DateTime> tuple)
            {
                var sDateTime = tuple.Item1;
                var eDateTime = tuple.Item2;

                _callBack?.Invoke(new CyDateTimeModel()
                {
                    StartDate = sDateTime.ToString(result.DateTimeFormat),
                    EndDate = eDateTime.ToString(result.DateTimeFormat),
                });
            }
        }

        #endregion
        #region ShowToast
        DelegateCommand<object> showToastCommand;

        public ICommand ShowToastCommand => showToastCommand ?? (showToastCommand = new DelegateCommand<object>(ShowToast));

        void ShowToast(object days)
        {
            
            // The parameter "-1" selects the today-or-earlier message; any other value is put into
            // the maximum-days message, so 31 yields a 31-day limit.
            if (days.ToString() == "-1")
            {
                Toast.Show("请选择今日及之前时间");
            }
            else
            {
                Toast.Show("最多查询" + days .ToString()+ "天内的数据");
            }
        }
        #endregion
        #endregion
    }
}
