/*
 * Implements a WPF calendar control for choosing one date or a date range, with a month picker as
 * a second view. The constructor fills the month and weekday labels, builds the visual tree,
 * creates the Dates collection and calls Init, which sets Day mode, moves CurrentPageDate to the
 * first of a month and rebuilds the 42-cell day grid. Day clicks update StartDate and EndDate and
 * then rebuild the grid. The arrow buttons and the month picker move CurrentPageDate. Confirm and
 * clear hand the outcome to bound commands. GenerateDates, the title refresh and the button text
 * all read the same shared state: CurrentPageDate, StartDate, EndDate and SelectedMode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.UIPro.UserContorls
{
    /// <summary>
    /// CyDateTime.xaml 的交互逻辑
    /// </summary>
    public partial class CyDateTime : UserControl
    {
        /// <summary>
        /// Limits OnChanged to one Init per load: the first EndDate change sets it, and the Loaded
        /// handler clears it again.
        /// </summary>
        private bool _isOnChangedCalled;
        /// <summary>
        /// Age limit in days for selectable cells, checked in SelectDay; the default 0 turns the
        /// limit off.
        /// </summary>
        public int MaxDay
        {
            get { return (int)GetValue(MaxDayProperty); }
            set { SetValue(MaxDayProperty, value); }
        }

        // 使用 DependencyProperty 作为 MaxDay 的后备存储。这启用
        public static readonly DependencyProperty MaxDayProperty =
            DependencyProperty.Register("MaxDay", typeof(int), typeof(CyDateTime), new PropertyMetadata(0));


        /// <summary>
        /// Run by SelectDay with -1 when a future day is clicked, or with MaxDay when the day is
        /// too old.
        /// </summary>
        public ICommand ShowToastCommand
        {
            get { return (ICommand)GetValue(ShowToastCommandProperty); }
            set { SetValue(ShowToastCommandProperty, value); }
        }

        // 使用 DependencyProperty 作为 ShowToastCommand 的后备存储。这
        public static readonly DependencyProperty ShowToastCommandProperty =
            DependencyProperty.Register("ShowToastCommand", typeof(ICommand), typeof(CyDateTime));



        /// <summary>
        /// Run with a null parameter by the clear button; the control does not reset its own
        /// StartDate or EndDate when this happens.
        /// </summary>
        public ICommand ClearCommand
        {
            get { return (ICommand)GetValue(ClearCommandProperty); }
            set { SetValue(ClearCommandProperty, value); }
        }

        // 使用 DependencyProperty 作为 Clear 的后备存储。这
        public static readonly DependencyProperty ClearCommandProperty =
            DependencyProperty.Register("ClearCommand", typeof(ICommand), typeof(CyDateTime));


        /// <summary>
        /// Run by Confire with a (min, max) DateTime tuple, earliest date first.
        /// </summary>
        public ICommand ConfireCommand
        {
            get { return (ICommand)GetValue(ConfireCommandProperty); }
            set { SetValue(ConfireCommandProperty, value); }
        }

        // 使用 DependencyProperty 作为 Confire 的后备存储。这
        public static readonly DependencyProperty ConfireCommandProperty =
            DependencyProperty.Register("ConfireCommand", typeof(ICommand), typeof(CyDateTime));



        /// <summary>
        /// Always holds 42 cells after GenerateDates; the grid refills this same instance rather
        /// than replacing it.
        /// </summary>
        public ObservableCollection<DateCell> Dates
        {
            get { return (ObservableCollection<DateCell>)GetValue(DatesProperty); }
            set { SetValue(DatesProperty, value); }
        }
        public static readonly DependencyProperty DatesProperty =
            DependencyProperty.Register("Dates", typeof(ObservableCollection<DateCell>), typeof(CyDateTime));




        public List<MonthCell> MonthCells
        {
            get { return (List<MonthCell>)GetValue(MonthCellsProperty); }
            set { SetValue(MonthCellsProperty, value); }
        }
        public static readonly DependencyProperty MonthCellsProperty =
            DependencyProperty.Register("MonthCells", typeof(List<MonthCell>), typeof(CyDateTime));



        /// <summary>
        /// Seven abbreviated day names starting with Monday, matching the Monday-first grid built
        /// by GenerateDates.
        /// </summary>
        public List<string> WeekName
        {
            get { return (List<string>)GetValue(WeekNameProperty); }
            set { SetValue(WeekNameProperty, value); }
        }
        public static readonly DependencyProperty WeekNameProperty =
            DependencyProperty.Register("WeekName", typeof(List<string>), typeof(CyDateTime));



        /// <summary>
        /// Registered without a default value; Init sets it to Day before any handler reads it.
        /// </summary>
        public DateSelectionMode SelectedMode
        {
            get { return (DateSelectionMode)GetValue(SelectedModeProperty); }
            set { SetValue(SelectedModeProperty, value); }
        }
        public static readonly DependencyProperty SelectedModeProperty =
            DependencyProperty.Register("SelectedMode", typeof(DateSelectionMode), typeof(CyDateTime));



        /// <summary>
        /// Plain CLR property with no change notification; after Init it is always the first day of
        /// the shown month, and AddMonths/AddYears keep it on day 1.
        /// </summary>
        public DateTime CurrentPageDate { get; set; } = DateTime.Now;
        /// <summary>
        /// Has no change callback, so setting it from outside does not redraw the grid; only
        /// EndDate changes reach OnChanged.
        /// </summary>
        public DateTime? StartDate
        {
            get { return (DateTime?)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }
        public static readonly DependencyProperty StartDateProperty =
            DependencyProperty.Register("StartDate", typeof(DateTime?), typeof(CyDateTime));

        /// <summary>
        /// Re-runs Init on an EndDate change only while _isOnChangedCalled is false, so later
        /// changes in the same load leave the page where it is.
        /// </summary>
        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CyDateTime cyDateTime = d as CyDateTime;
            if (!cyDateTime._isOnChangedCalled)
            {
                cyDateTime.Init();
                cyDateTime._isOnChangedCalled = true;
            }
        }

        public DateTime? EndDate
        {
            get { return (DateTime?)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }
        /// <summary>
        /// The OnChanged callback makes a bound EndDate value move the page to StartDate's month
        /// the first time it changes.
        /// </summary>
        public static readonly DependencyProperty EndDateProperty =
            DependencyProperty.Register("EndDate", typeof(DateTime?), typeof(CyDateTime), new PropertyMetadata(new PropertyChangedCallback(OnChanged)));



        /// <summary>
        /// Captured once at construction and used for month names, day names and the header text.
        /// </summary>
        private System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;

        /// <summary>
        /// Grey brush for the inactive title in ChangedSelectedTitle; Color157CF6 is the highlight
        /// for the active one.
        /// </summary>
        SolidColorBrush Color666666 = new SolidColorBrush(Color.FromArgb(255, 102, 102, 102));
        SolidColorBrush Color157CF6 = new SolidColorBrush(Color.FromArgb(255, 21, 124, 246));
        /// <summary>
        /// InitMonthCell only sets dependency properties, so it can run before InitializeComponent.
        /// Init writes to named elements (CyButtonText, StartTitle, EndTitle) and calls
        /// Dates.Clear, so it must run after InitializeComponent and after Dates is created.
        /// </summary>
        public CyDateTime()
        {
            InitMonthCell();
            InitializeComponent();
            Dates = new ObservableCollection<DateCell>();
            Init();
            this.Loaded += CyDateTme_Loaded;
        }

        private void CyDateTme_Loaded(object sender, RoutedEventArgs e)
        {
            // Re-arms OnChanged so the first EndDate change after each load runs Init again.
            _isOnChangedCalled = false;
        }

        private void Init()
        {
            // Any previous Month view is dropped, and the page always reopens on the day grid.
            SelectedMode = DateSelectionMode.Day;
            // 生成日历格子，包含月前和月后的日期
            if (StartDate != null)
            {
                // Opens on the month of the chosen start date, so an existing selection is visible
                // on the page.
                CurrentPageDate = new DateTime(StartDate.Value.Date.Year, StartDate.Value.Date.Month, 1);
            }
            else
            {
                CurrentPageDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            }
            GenerateDates();
            ChangedCyButtonText();
        }

        /// <summary>
        /// 生成天列表，固定显示 6 周
        /// </summary>
        private void GenerateDates()
        {
            // Clearing and refilling the existing collection lets bound views update through
            // ObservableCollection notifications.
            Dates.Clear();

            // 从当月1号开始计算，确定本周第一天的偏移量
            var firstDayOfMonth = CurrentPageDate.DayOfWeek; // 注意：DayOfWeek: Sunday=0, Monday=1, ..., Saturday=6
            // Makes the grid start on a Monday. If the 1st is a Wednesday (3), the offset is
            // -(3-1) = -2, so two days of the previous month appear first. A Sunday 1st gives -6,
            // and a Monday 1st gives 0.
            int offset = (firstDayOfMonth == DayOfWeek.Sunday) ? -6 : -(((int)firstDayOfMonth) - 1);
            DateTime startDate = CurrentPageDate.AddDays(offset); // calendarStart 表示第一行中第一天

            // 生成 42 个 DateCell，对应固定 6 周的显示
            for (int i = 0; i < 42; i++)
            {
                // Six weeks always fit: at most 6 leading days plus 31 month days is 37 cells,
                // which is less than 42.
                DateTime cellDate = startDate.AddDays(i);
                // IsCurrentMonth comes out true for the leading and trailing cells outside the
                // page's month and false for the month's own days. Because the grid spans at most
                // three consecutive months, comparing the month number alone is enough.
                var cell = new DateCell
                {
                    Date = cellDate,
                    Day = cellDate.Day,
                    IsCurrentMonth = cellDate.Month != CurrentPageDate.Month,
                    IsStartOrEnd = false
                };

                if (StartDate != null)
                {
                    if (this.EndDate != null)
                    {
                        // Orders the range whatever order the two clicks came in.
                        DateTime minDate = StartDate.Value > this.EndDate.Value ? this.EndDate.Value : this.StartDate.Value;
                        DateTime maxDate = StartDate.Value < this.EndDate.Value ? this.EndDate.Value : this.StartDate.Value;

                        // For a range from the 10th to the 12th: the 10th gets IsStartOrEnd and
                        // Right, the 11th gets Left and Right, and the 12th gets IsStartOrEnd and
                        // Left. When start and end fall on the same day, that cell gets
                        // IsStartOrEnd with no side flags.
                        if (cell.Date.Date == minDate.Date)
                        {
                            cell.IsStartOrEnd = true;
                            if (minDate.Date != maxDate.Date)
                            {
                                cell.Right = true;
                            }
                        }
                        else if (cell.Date.Date == maxDate.Date)
                        {
                            cell.IsStartOrEnd = true;
                            cell.Left = true;
                        }
                        else if (cell.Date.Date > minDate.Date && cell.Date.Date < maxDate.Date)
                        {
                            cell.Left = true;
                            cell.Right = true;
                        }

                        Dates.Add(cell);
                        // Skips the single-date marking below, which only applies when one of the
                        // two dates is missing.
                        continue;
                    }
                }

                // Only one of the dates is set here, and its cell is marked as an end without any
                // band sides.
                if (StartDate != null)
                {
                    if (cell.Date.Date == this.StartDate.Value.Date)
                    {
                        cell.IsStartOrEnd = true;
                    }
                }
                if (EndDate != null)
                {
                    if (cell.Date.Date == this.EndDate.Value.Date)
                    {
                        cell.IsStartOrEnd = true;
                    }
                }

                Dates.Add(cell);
            }

            // The titles are refreshed on every grid rebuild, so they always match the current
            // selection.
            ChangedSelectedTitle();
        }

        private void InitMonthCell()
        {
            // Twelve MonthCells numbered 1 to 12, using the culture's abbreviated month names.
            var monthCells = new List<MonthCell>();
            // 初始化 月 单元格（1, 2, ..., 12）
            for (int i = 1; i < 13; i++)
            {
                monthCells.Add(new MonthCell
                {
                    Month = i,
                    MonthName = culture.DateTimeFormat.GetAbbreviatedMonthName(i),
                });
            }
            MonthCells = monthCells;

            var weekNames = new List<string>();
            // 初始化 周 单元格（DayCells）
            weekNames.Add(culture.DateTimeFormat.GetAbbreviatedDayName(DayOfWeek.Monday));
            weekNames.Add(culture.DateTimeFormat.GetAbbreviatedDayName(DayOfWeek.Tuesday));
            weekNames.Add(culture.DateTimeFormat.GetAbbreviatedDayName(DayOfWeek.Wednesday));
            weekNames.Add(culture.DateTimeFormat.GetAbbreviatedDayName(DayOfWeek.Thursday));
            weekNames.Add(culture.DateTimeFormat.GetAbbreviatedDayName(DayOfWeek.Friday));
            weekNames.Add(culture.DateTimeFormat.GetAbbreviatedDayName(DayOfWeek.Saturday));
            weekNames.Add(culture.DateTimeFormat.GetAbbreviatedDayName(DayOfWeek.Sunday));
            WeekName = weekNames;
        }

        //修改CyButtonText的显示
        private void ChangedCyButtonText()
        {
            //判断模式添加对应标题
            switch (SelectedMode)
            {
                // The month picker header shows only the year, because the arrows then step by
                // whole years.
                case DateSelectionMode.Month:
                    CyButtonText.Content = CurrentPageDate.ToString("yyyy", culture);
                    break;
                case DateSelectionMode.Day:
                    CyButtonText.Content = CurrentPageDate.ToString("MMMM yyyy", culture);
                    break;
                // Year mode leaves the button content as it was.
                case DateSelectionMode.Year:
                    break;
                default:
                    CyButtonText.Content = CurrentPageDate.ToString("MMMM yyyy", culture);
                    break;
            }
        }
        /// <summary>
        /// 点击Bt按钮
        /// </summary>
        private void SelectDateYearMonth(object sender, RoutedEventArgs e)
        {
            //判断模式 选择月 或 年
            if (this.SelectedMode == DateSelectionMode.Day)
            {
                // Switches between Day and Month views; from any other mode it returns to Day. The
                // grid is not rebuilt here.
                this.SelectedMode = DateSelectionMode.Month;
            }
            else
            {
                this.SelectedMode = DateSelectionMode.Day;
            }
            ChangedCyButtonText();

        }

        /// <summary>
        /// 点击向前按钮
        /// </summary>
        private void PreviousOne(object sender, RoutedEventArgs e)
        {
            //判断模式后退一个月 或 一年
            if (this.SelectedMode == DateSelectionMode.Day)
            {
                // In Month view the arrows step by a year. The day grid is still rebuilt, so it is
                // current when the view switches back.
                this.CurrentPageDate = this.CurrentPageDate.AddMonths(-1);
            }
            else
            {
                this.CurrentPageDate = this.CurrentPageDate.AddYears(-1);
            }
            ChangedCyButtonText();
            this.GenerateDates();
        }

        /// <summary>
        /// 点击向后按钮
        /// </summary>
        private void NextOne(object sender, RoutedEventArgs e)
        {
            //判断模式前进一个月 或 一年
            if (this.SelectedMode == DateSelectionMode.Day)
            {
                this.CurrentPageDate = this.CurrentPageDate.AddMonths(1);
            }
            else
            {
                this.CurrentPageDate = this.CurrentPageDate.AddYears(1);
            }

            ChangedCyButtonText();

            this.GenerateDates();
        }

        /// <summary>
        /// 选中了日期
        /// </summary>
        private void SelectDay(object sender, MouseButtonEventArgs e)
        {
            var bd = sender as Border;
            if (bd != null)
            {
                var day = bd.DataContext as DateCell;
                if (day != null)
                {
                    // With MaxDay at 0, any day can be picked, including future ones.
                    if (MaxDay != 0)
                    {
                        // The check uses the current time. With MaxDay 30 at 15:00, a day 30 days
                        // back gives 30.625 and is refused, while one 29 days back gives 29.625
                        // and passes. Today's cell is at midnight, so it is never later than Now.
                        if (day.Date > DateTime.Now || (DateTime.Now - day.Date).TotalDays > MaxDay)
                        {
                            if (day.Date > DateTime.Now)
                            {
                                this.ShowToastCommand?.Execute(-1);
                                return;
                            }
                            else
                            {
                                this.ShowToastCommand?.Execute(MaxDay);
                                return;
                            }
                        }
                    }

                    // Selection cycle: after a full range, a click starts a new range at that day.
                    // Otherwise the first click sets StartDate and the second sets EndDate.
                    if (this.EndDate != null)
                    {
                        this.StartDate = day.Date;
                        // Setting EndDate fires OnChanged, which may run Init and move the page to
                        // the new start day's month.
                        this.EndDate = null;
                    }
                    else
                    {
                        if (this.StartDate != null)
                        {
                            //判断是不是当天
                            if (day.Date.Date == this.StartDate.Value.Date)
                            {
                                // Clicking the start day again is ignored, and the grid is not
                                // rebuilt.
                                return;
                            }
                        }
                        if (this.StartDate == null)
                        {
                            this.StartDate = day.Date.Date;
                        }
                        else
                        {
                            // The end may come before the start; GenerateDates,
                            // ChangedSelectedTitle and Confire all reorder the pair.
                            this.EndDate = day.Date.Date;
                        }
                    }
                }
            }
            // Reached on every path except the early returns, so the cells show the new selection.
            this.GenerateDates();
        }

        /// <summary>
        /// 选中了月份/年份
        /// </summary>
        private void SelectMonth(object sender, MouseButtonEventArgs e)
        {
            var bd = sender as Border;
            if (bd != null)
            {
                var month = bd.DataContext as MonthCell;
                if (month != null)
                {
                    //根据点击月份 计算和当前月份的相差个数
                    int differenceMonth = month.Month - CurrentPageDate.Month;

                    // Keeps the year and jumps within it: a March page with November clicked gives
                    // AddMonths(11 - 3 = 8). Day 1 stays day 1.
                    CurrentPageDate = CurrentPageDate.AddMonths(differenceMonth);
                }
            }
            // Picking a month always returns to the day grid for that month.
            SelectedMode = DateSelectionMode.Day;
            GenerateDates();
            ChangedCyButtonText();
        }

        private void ChangedSelectedTitle()
        {
            // For a full range, StartTitle shows the earlier date in grey and EndTitle the later
            // one highlighted, whatever order they were clicked in.
            if (this.StartDate != null)
            {
                if (this.EndDate != null)
                {
                    DateTime maxDate = StartDate.Value > this.EndDate.Value ? StartDate.Value : this.EndDate.Value;
                    DateTime minDate = StartDate.Value < this.EndDate.Value ? StartDate.Value : this.EndDate.Value;

                    this.StartTitle.Text = minDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.CurrentCulture);
                    this.EndTitle.Text = maxDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.CurrentCulture);
                    this.EndTitle.Foreground = Color157CF6;
                    this.StartTitle.Foreground = Color666666;
                    return;
                }

            }
            // With only a start date, both titles show it and StartTitle is highlighted, since the
            // next click will set the end.
            if (this.StartDate != null)
            {
                this.StartTitle.Text = this.StartDate.Value.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.CurrentCulture);
                this.EndTitle.Text = this.StartDate.Value.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.CurrentCulture);
                this.EndTitle.Foreground = Color666666;
                this.StartTitle.Foreground = Color157CF6;

                return;
            }
            // With no selection, both titles show the first day of the shown month.
            this.StartTitle.Text = this.CurrentPageDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.CurrentCulture);
            this.EndTitle.Text = this.CurrentPageDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.CurrentCulture);

            this.EndTitle.Foreground = Color666666;
            this.StartTitle.Foreground = Color157CF6;
        }

        //点击清除按钮
        private void Close(object sender, RoutedEventArgs e)
        {
            // Only raises the command; clearing the selection is left to whoever handles
            // ClearCommand.
            this.ClearCommand?.Execute(null);
        }
        //点击确认按钮
        private void Confire(object sender, RoutedEventArgs e)
        {
            // Confirming with nothing selected does nothing, and no command runs.
            if (this.StartDate == null)
            {
                return;
            }
            DateTime maxDate;
            DateTime minDate;

            if (this.EndDate == null)
            {
                maxDate = this.StartDate.Value;
                minDate = this.StartDate.Value;
            }
            else
            {
                maxDate = StartDate.Value > this.EndDate.Value ? StartDate.Value : this.EndDate.Value;
                minDate = StartDate.Value < this.EndDate.Value ? StartDate.Value : this.EndDate.Value;
            }

            // A single chosen day is sent as the same date twice, so the handler always receives a
            // closed range.
            this.ConfireCommand?.Execute((minDate, maxDate));
        }
    }

    // 表示日历中每一天的数据模型
    public class DateCell : INotifyPropertyChanged
    {
        private DateTime _date;
        /// <summary>
        /// Each setter raises PropertyChanged even when the value is unchanged, so cell bindings
        /// refresh on every assignment.
        /// </summary>
        public DateTime Date
        {
            get => _date;
            set { _date = value; OnPropertyChanged(nameof(Date)); }
        }

        private int _day;
        public int Day
        {
            get => _day;
            set { _day = value; OnPropertyChanged(nameof(Day)); }
        }

        private bool _isCurrentMonth;
        public bool IsCurrentMonth
        {
            get => _isCurrentMonth;
            set { _isCurrentMonth = value; OnPropertyChanged(nameof(IsCurrentMonth)); }
        }

        private bool _isStartOrEnd;
        public bool IsStartOrEnd
        {
            get => _isStartOrEnd;
            set { _isStartOrEnd = value; OnPropertyChanged(nameof(IsStartOrEnd)); }
        }

        /// <summary>
        /// Right and Left mark which sides of the cell the range band extends to, as set by
        /// GenerateDates.
        /// </summary>
        private bool _right;
        public bool Right
        {
            get => _right;
            set { _right = value; OnPropertyChanged(nameof(Right)); }
        }
        private bool _left;
        public bool Left
        {
            get => _left;
            set { _left = value; OnPropertyChanged(nameof(Left)); }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The setters pass their names explicitly, so CallerMemberName only applies to calls made
        /// without an argument.
        /// </summary>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

    }

    // 表示月视图中每个月份的数据模型
    public class MonthCell
    {
        // 月份数字，如 1 表示一月
        public int Month { get; set; }
        // 月份的名称，可使用简写
        public string MonthName { get; set; }
    }


}
