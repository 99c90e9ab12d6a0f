/*
 * Holds one merchant account as a bindable object: id, merchant number, registrant name, phone,
 * bank name, card number, merchant name, salesman name and a checked flag. Each setter compares
 * the new value with the stored one and returns early when they are equal. Otherwise it stores the
 * value and raises PropertyChanged through OnPropertyChanged, using the property's own name. A
 * data-bound listener therefore gets one notification per real change and none when the same value
 * is assigned again.
 */
using System;
using System.ComponentModel;

namespace Cashier.Model.Activation
{
    public class AccountInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields; the string ones start as null, so every string property reads null until
        /// it is first assigned.
        /// </summary>
        private long _id;
        private string _merchantno;
        private string _legalname;
        private string _accountphone;
        private string _cardbank;
        private string _cardnum;
        private string _merchantname;
        private string _salesmanName;
        private bool _isChecked;

        /// <summary>
        /// 属性变更通知
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public long Id
        {
            get => _id;
            set
            {
                // The early return suppresses PropertyChanged for an unchanged value, so bound
                // views do not refresh for repeated assignments.
                if (_id == value)
                {
                    return;
                }

                _id = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Id)));
            }
        }
        /// <summary>
        /// 商户号
        /// </summary>
        public string Merchantno
        {
            get => _merchantno;
            set
            {
                // Ordinal comparison makes case significant: "m01" to "M01" counts as a change and
                // notifies. Two nulls compare equal, but null and "" differ, so assigning "" to a
                // fresh instance does raise the event.
                if (string.Equals(_merchantno, value, StringComparison.Ordinal))
                {
                    return;
                }

                _merchantno = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Merchantno)));
            }
        }
        /// <summary>
        /// 注册人姓名
        /// </summary>
        public string Legalname
        {
            get => _legalname;
            set
            {
                if (string.Equals(_legalname, value, StringComparison.Ordinal))
                {
                    return;
                }

                _legalname = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Legalname)));
            }
        }
        /// <summary>
        /// 电话
        /// </summary>
        public string Accountphone
        {
            get => _accountphone;
            set
            {
                if (string.Equals(_accountphone, value, StringComparison.Ordinal))
                {
                    return;
                }

                _accountphone = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Accountphone)));
            }
        }
        /// <summary>
        /// 银行名称
        /// </summary>
        public string Cardbank
        {
            get => _cardbank;
            set
            {
                if (string.Equals(_cardbank, value, StringComparison.Ordinal))
                {
                    return;
                }

                _cardbank = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Cardbank)));
            }
        }
        /// <summary>
        /// 银行卡号
        /// </summary>
        public string Cardnum
        {
            get => _cardnum;
            set
            {
                if (string.Equals(_cardnum, value, StringComparison.Ordinal))
                {
                    return;
                }

                _cardnum = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Cardnum)));
            }
        }
        /// <summary>
        /// 商户名称
        /// </summary>
        public string Merchantname
        {
            get => _merchantname;
            set
            {
                if (string.Equals(_merchantname, value, StringComparison.Ordinal))
                {
                    return;
                }

                _merchantname = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Merchantname)));
            }
        }
        /// <summary>
        /// 收款账户
        /// </summary>
        public string SalesmanName
        {
            get => _salesmanName;
            set
            {
                if (string.Equals(_salesmanName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _salesmanName = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SalesmanName)));
            }
        }
        /// <summary>
        /// 账户是否已被选中, true为选中且用字典记录
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // Only a real toggle notifies, so setting true on an already checked account
                // leaves listeners untouched.
                if (_isChecked == value)
                {
                    return;
                }

                _isChecked = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsChecked)));
            }
        }

        /// <summary>
        /// 触发属性变更
        /// </summary>
        /// <param name="eventArgs"></param>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // With no subscribers the null-conditional call does nothing; otherwise handlers run
            // synchronously on the thread that called the setter, before the setter returns.
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
