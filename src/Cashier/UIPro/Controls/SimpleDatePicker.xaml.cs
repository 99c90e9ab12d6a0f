/*
 * Code-behind for a date picker that keeps one DateTime, SelectDate, in sync with separate Year,
 * Month and Day properties and with three picker parts declared in the XAML. Setting SelectDate
 * splits it into the three numbers and passes each to YearPriker, MonthPriker and DayPriker
 * through Update. Changing any of the numbers rebuilds SelectDate when the day fits the month.
 * Confirming through InternalConfirmCommand first stores the date as a yyyy-MM-dd string in Time
 * and then runs ConfirmCommand.
 */
using HandyControl.Data;
using Prism.Commands;
using Shared.Language.Helper;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.UIPro.Controls
{
    /// <summary>
    /// SimpleDatePicker.xaml 的交互逻辑
    /// </summary>
    public partial class SimpleDatePicker : UserControl
    {
        #region 依赖属性

        /// <summary>
        /// 时间控件标题依赖属性
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(SimpleDatePicker),
                new PropertyMetadata(LocalizationHelper.GetString("SelectDate")));

        /// <summary>
        /// 取消命令属性   
        /// </summary>
        public static readonly DependencyProperty CancelCommandProperty =
            DependencyProperty.Register(nameof(CancelCommand), typeof(ICommand), typeof(SimpleDatePicker),
                new PropertyMetadata(null));

        /// <summary>
        /// 确认命令属性
        /// </summary>
        public static readonly DependencyProperty ConfirmCommandProperty =
            DependencyProperty.Register(nameof(ConfirmCommand), typeof(ICommand), typeof(SimpleDatePicker),
                new PropertyMetadata(null));


        /// <summary>
        /// 选择日期依赖属性
        /// </summary>            
        public static readonly DependencyProperty StartDateProperty =
            DependencyProperty.Register(nameof(SelectDate), typeof(DateTime), typeof(SimpleDatePicker),
                new PropertyMetadata(DateTime.Now, OnSetDateTime));

        /// <summary>
        /// 年
        /// </summary>
        public static readonly DependencyProperty YearProperty =
           DependencyProperty.Register(nameof(Year), typeof(int), typeof(SimpleDatePicker), new PropertyMetadata(DateTime.Now.Year, OnDateChanged));

        /// <summary>
        /// 月
        /// </summary>
        public static readonly DependencyProperty MonthProperty =
            DependencyProperty.Register(nameof(Month), typeof(int), typeof(SimpleDatePicker), new PropertyMetadata(DateTime.Now.Month, OnDateChanged));

        /// <summary>
        /// 日
        /// </summary>
        public static readonly DependencyProperty DayProperty =
            DependencyProperty.Register(nameof(Day), typeof(int), typeof(SimpleDatePicker), new PropertyMetadata(DateTime.Now.Day, OnDateChanged));
        #endregion

        /// <summary>
        /// Null until the first confirm; ValidateAndProcessSelection then fills it with the
        /// selected date as a four-digit year, two-digit month and two-digit day joined by hyphens.
        /// </summary>
        public Tuple<String> Time;
        private ICommand _internalConfirmCommand;


        /// <summary>
        /// The defaults of SelectDate, Year, Month and Day come from DateTime.Now read once, when
        /// the type is initialized, not when each picker is created.
        /// </summary>
        public SimpleDatePicker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 时间控件标题属性
        /// </summary>
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>
        /// 取消命令属性
        /// </summary>
        public ICommand CancelCommand
        {
            get => (ICommand)GetValue(CancelCommandProperty);
            set => SetValue(CancelCommandProperty, value);
        }

        /// <summary>
        /// 确认命令属性
        /// </summary>
        public ICommand ConfirmCommand
        {
            get => (ICommand)GetValue(ConfirmCommandProperty);
            set => SetValue(ConfirmCommandProperty, value);
        }

        /// <summary>
        /// 内部使用的确认命令，用于处理独立调用时的时间格式化
        /// </summary>
        public ICommand InternalConfirmCommand => _internalConfirmCommand ??= new DelegateCommand(ExecuteInternalConfirmCommand);

        /// <summary>
        /// 执行内部确认命令
        /// </summary>
        private void ExecuteInternalConfirmCommand()
        {
            // Fills Time before ConfirmCommand runs, so its handler can read the formatted date.
            // ConfirmCommand is called with a null parameter, and only when it is set and
            // CanExecute(null) returns true.
            if (ValidateAndProcessSelection() && ConfirmCommand?.CanExecute(null) == true)
            {
                ConfirmCommand.Execute(null);
            }
        }

        /// <summary>
        /// 选择日期
        /// </summary>
        public DateTime SelectDate
        {
            get => (DateTime)GetValue(StartDateProperty);
            set => SetValue(StartDateProperty, value);
        }

        /// <summary>
        /// 年
        /// </summary>
        public int Year
        {
            get => (int)GetValue(YearProperty);
            set => this.SetValue(YearProperty, value);
        }

        /// <summary>
        /// Reuses the mouse-up handler with null arguments to split the new SelectDate into Year,
        /// Month and Day. Setting those can run DateChanged and assign SelectDate again,
        /// re-entering this callback with a date whose time part is midnight.
        /// </summary>
        private static void OnSetDateTime(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = d as SimpleDatePicker;
            picker.TextBlock_MouseLeftButtonUp(null, null);
        }

        /// <summary>
        /// Shared by Year, Month and Day, and raised only when the new value differs from the old
        /// one.
        /// </summary>
        private static void OnDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as SimpleDatePicker).DateChanged();
        }

        /// <summary>
        /// 月
        /// </summary>
        public int Month
        {
            get => (int)GetValue(MonthProperty);
            set => SetValue(MonthProperty, value);
        }

        /// <summary>
        /// 日
        /// </summary>
        public int Day
        {
            get => (int)GetValue(DayProperty);
            set => SetValue(DayProperty, value);
        }

        private void TextBlock_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The time of day is dropped; only the date parts are passed on.
            var date = SelectDate;
            var year = date.Year;
            var month = date.Month;
            var day = date.Day;
            this.SetDateTime(year, month, day);
        }

        /// <summary>
        /// 日期改变
        /// </summary>
        public void DateChanged()
        {
            // A zero month or day means nothing has been picked yet, so SelectDate is left as it
            // is.
            if (Month == 0 || Day == 0) return;
            // An impossible day is ignored rather than clamped. For month 2 with day 30 in a
            // non-leap year, DaysInMonth gives 28, so SelectDate keeps its previous value.
            if (DateTime.DaysInMonth(Year, Month) >= Day)
                SelectDate = new DateTime(Year, Month, Day);
        }

        /// <summary>
        /// 设置时间
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        public void SetDateTime(int year, int month, int day)
        {
            // Each assignment below fires DateChanged while the other two still hold their old
            // values, so intermediate SelectDate values may be written before all three are set.
            this.Year = year;
            this.Month = month;
            this.Day = day;
            // The picker parts are updated after the properties, with the same three numbers.
            this.YearPriker.Update(year);
            this.MonthPriker.Update(month);
            this.DayPriker.Update(day);
        }

        /// <summary>
        /// 验证并处理选择的时间
        /// </summary>
        /// <returns>验证是否成功</returns>
        public bool ValidateAndProcessSelection()
        {
            // Always succeeds; the returned flag lets ExecuteInternalConfirmCommand go on to
            // ConfirmCommand.
            Time = Tuple.Create(SelectDate.ToString("yyyy-MM-dd"));

            return true;
        }
    }
}
