/*
 * Holds the state of a date picker: a start and end date, separate year, month, day, hour and
 * minute parts, a flag for which text block shows, and confirm and cancel commands. Every member
 * is a bindable property that raises change notifications. The class has no logic of its own, so
 * whoever creates it must assign the commands and interpret the values.
 */
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Model;
using Cashier.Infrastructure.Global;
using Cashier.Main.Mask;
using Cashier.Model;
using Cashier.Model.Order;
using Cashier.Service;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Timers;
using System.Windows.Input;

namespace Cashier.Main.ViewModels.Pay.PayVerify
{
    /// <summary>
    /// 已收/礼品卡账单查询-选择日期
    /// </summary>
    public class DateTimePickerViewModel : BindableBase
    {
        #region 字段
        /// <summary>
        /// Both dates start at the moment the view model is built. They come from two separate
        /// DateTime.Now reads, so they can differ by a few ticks.
        /// </summary>
        private DateTime startDate = DateTime.Now;
        private DateTime endDate = DateTime.Now;
        /// <summary>
        /// The commands start as null, so the view has nothing to execute until an owner sets them
        /// through the setters below.
        /// </summary>
        private ICommand _ConfirmCommand;
        private ICommand _CancelCommand;
        /// <summary>
        /// Starts as true, so the first text block shows until something clears the flag.
        /// </summary>
        private bool isFristTextBlock=true;
        /// <summary>
        /// The five parts start at 0, and nothing in this class derives them from StartDate or
        /// EndDate.
        /// </summary>
        private int year;
        private int month;
        private int day;
        private int hour;
        private int minute;
        #endregion
        #region 属性
        public DateTime StartDate
        {
            get { return startDate; }
            set
            {
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind counts as equal and raises no notification.
                if (startDate == value)
                {
                    // Early out: nothing to change.
                    return;
                }

                this.SetProperty(ref startDate, value);
            }
        }

        public DateTime EndDate
        {
            get { return endDate; }
            set
            {
                if (endDate == value)
                {
                    // Early out: nothing to change.
                    return;
                }

                this.SetProperty(ref endDate, value);
            }
        }

        public ICommand ConfirmCommand
        {
            get { return _ConfirmCommand; }
            set
            {
                if (Equals(_ConfirmCommand, value))
                {
                    // Early out: nothing to change.
                    return;
                }

                // These setters store the field and raise the notification themselves instead of
                // calling SetProperty. The guard above already keeps equal values from notifying.
                _ConfirmCommand = value;

                OnPropertyChanged(nameof(ConfirmCommand));
            }
        }

        public ICommand CancelCommand
        {
            get { return _CancelCommand; }
            set
            {
                if (Equals(_CancelCommand, value))
                {
                    // Early out: nothing to change.
                    return;
                }

                _CancelCommand = value;

                OnPropertyChanged(nameof(CancelCommand));
            }
        }
        //标识当前是否需要展示第一个TextBlock
        public bool IsFristTextBlock
        {
            get { return isFristTextBlock; }
            set
            {
                if (isFristTextBlock == value)
                {
                    // Early out: nothing to change.
                    return;
                }

                isFristTextBlock = value;
                OnPropertyChanged(nameof(IsFristTextBlock));
            }
        }
        public int Year
        {
            get { return year; }
            set
            {
                // Any int is accepted, so a Month of 13 or a negative Day would be stored and
                // announced like any other value.
                if (year == value)
                {
                    // Early out: nothing to change.
                    return;
                }

                year = value;
                OnPropertyChanged(nameof(Year));
            }
        }

        public int Month
        {
            get { return month; }
            set
            {
                if (month == value)
                {
                    // Early out: nothing to change.
                    return;
                }

                month = value;
                OnPropertyChanged(nameof(Month));
            }
        }

        public int Day
        {
            get { return day; }
            set
            {
                if (day == value)
                {
                    // Early out: nothing to change.
                    return;
                }

                day = value;
                OnPropertyChanged(nameof(Day));
            }
        }

        public int Hour
        {
            get { return hour; }
            set
            {
                if (hour == value)
                {
                    // Early out: nothing to change.
                    return;
                }

                hour = value;
                OnPropertyChanged(nameof(Hour));
            }
        }

        public int Minute
        {
            get { return minute; }
            set
            {
                if (minute == value)
                {
                    // Early out: nothing to change.
                    return;
                }

                minute = value;
                OnPropertyChanged(nameof(Minute));
            }
        }
        #endregion
        /// <summary>
        /// Parameterless: nothing is injected, and every field keeps its initializer or default
        /// until a binding or caller sets it.
        /// </summary>
        public DateTimePickerViewModel() { }
    }
}
