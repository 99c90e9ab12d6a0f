/*
 * Defines a list-row model whose properties are plain field wrappers, plus the OrderItem entries
 * it owns through OrderItems. Setters store values with no change notification or validation. A
 * WPF binding therefore reads each value when it binds and is not told of later assignments. Money
 * and counts are kept as preformatted strings, and two WPF Visibility values let a view show or
 * hide the total and member parts of a row.
 */
using System.Collections.Generic;
using System.Windows;
using Cashier.Common.Model;

    namespace Cashier.Model.Order
    {
        /// <summary>
        /// SymeDorTrade类型修改
        /// </summary>
        public class ShowPosOrderItem
        {
            /// <summary>
            /// 绑定序号
            /// </summary>
            public int Index { get; set; }

            /// <summary>
            /// 绑定日期
            /// </summary>
            private string _date;
            /// <summary>
            /// Kept as text exactly as assigned; no date parsing or format is applied here.
            /// </summary>
            public string Date
            {
                get { return _date; }
                set
                {
                    _date = value;
                }
            }

            /// <summary>
            /// 绑定挂单人，交易员(防止挂单人和交易员不是同一人，使该条数据更加准确)
            /// </summary>
            private string _person;
            /// <summary>
            /// Assigned directly; changing it after the row is bound does not refresh a view
            /// showing it.
            /// </summary>
            public string Person
            {
                get { return _person; }
                set
                {
                    _person = value;
                }
            }

            /// <summary>
            /// 绑定小票(挂单)单号
            /// </summary>
            private long _hangorderid;
            /// <summary>
            /// A long, so ids beyond the int range fit; it reads 0 until assigned.
            /// </summary>
            public long HangOrderID
            {
                get { return _hangorderid; }
                set
                {
                    _hangorderid = value;
                }
            }

            /// <summary>
            /// 绑定合计金额
            /// </summary>
            private string _totalmoney;
            /// <summary>
            /// A string, so any currency formatting happens before assignment and no arithmetic is
            /// done here.
            /// </summary>
            public string TotalMoney
            {
                get { return _totalmoney; }
                set
                {
                    _totalmoney = value;
                }
            }

            /// <summary>
            /// 绑定字体大小
            /// </summary>
            private int _fontsize;
            /// <summary>
            /// Reads 0 when never assigned; nothing here checks that the size is positive.
            /// </summary>
            public int FontSize
            {
                get { return _fontsize; }
                set
                {
                    _fontsize = value;
                }
            }

            /// <summary>
            /// 绑定数量合计
            /// </summary>
            private string _totalnum;
            /// <summary>
            /// Like TotalMoney, a preformatted string rather than a number.
            /// </summary>
            public string TotalNum
            {
                get { return _totalnum; }
                set
                {
                    _totalnum = value;
                }
            }

            /// <summary>
            /// 绑定数量合计显示
            /// </summary>
            private Visibility _totalvisibility;
            /// <summary>
            /// Defaults to Visibility.Visible, the enum's zero value, so the total shows unless a
            /// caller assigns Collapsed or Hidden.
            /// </summary>
            public Visibility TotalVisibility
            {
                get { return _totalvisibility; }
                set { _totalvisibility = value; }
            }

            /// <summary>
            /// 绑定会员手机号
            /// </summary>
            private string _phone;
            /// <summary>
            /// Stored as given; no masking or formatting is applied here.
            /// </summary>
            public string Phone
            {
                get { return _phone; }
                set
                {
                    _phone = value;
                }
            }

            /// <summary>
            /// 绑定会员手机号显示
            /// </summary>
            private Visibility _memberVisibility;
            /// <summary>
            /// Also defaults to Visible when unset, whether or not Phone is empty.
            /// </summary>
            public Visibility MemberVisibility
            {
                get { return _memberVisibility; }
                set { _memberVisibility = value; }
            }

            /// <summary>
            /// 绑定商品详情
            /// </summary>
            public List<OrderItem> OrderItems { get; set; } = new List<OrderItem>();
        }

        /// <summary>
        /// ShowPosOrderItem的成员
        /// </summary>
        public class OrderItem
        {
            /// <summary>
            /// 商品名称
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// 商品数量
            /// </summary>
            public string Unit { get; set; }

            /// <summary>
            /// 商品名称省略显示
            /// </summary>
            public Visibility EllipsisVisibility { get; set; }
        }
    }
