/*
 * Bindable state of the order being rung up: member, cart items, amounts, remark and operator.
 * Each setter returns early when the value is unchanged; otherwise it stores the value and raises
 * PropertyChanged with the property's name. Three setters cascade. CurMemberInfo sets
 * IsLoginInMember from whether it is null, CurOrderFinalAmount recomputes IsShowOriAmount against
 * CurOrderOriAmount, and CurOrderStillNeedAmt recomputes IsShowStillNeedAmt against
 * CurOrderFinalAmount. The derived flags refresh only when their triggering property changes, so
 * set the comparison amount first.
 */
using System;
using System.Collections.Generic;
using Member.Share.Models;
using System.Collections.ObjectModel;
using Cashier.Model.Pay;
using System.ComponentModel;

namespace Cashier.Model.ViewBindable
{
    public class ShoppingCartOrder : INotifyPropertyChanged
    {
        private bool _isLoginInMember;
        private MemberDetail _curMemberInfo;
        private ObservableCollection<ShoppingCartItem> _shoppingCartItems;
        private string _remark;
        private int _curOrderQuatity;
        private decimal _curOrderReceivableamount;
        private decimal _curOrderFinalAmount;
        private decimal _curOrderStillNeedAmt;
        private decimal _disAmt;
        private decimal _curOrderOriAmount;
        private bool _isShowStillNeedAmt;
        private bool _isShowOriAmount;
        private string _oprName;

        /// <summary>
        /// Raised by OnPropertyChanged once per actual change; cascading setters raise a second
        /// event for the derived flag after their own.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        ///<summary>
        /// 是否已登录会员
        ///</summary>
        public bool IsLoginInMember
        {
            get => _isLoginInMember;
            set
            {
                if (_isLoginInMember == value)
                {
                    return;
                }
                _isLoginInMember = value;
                OnPropertyChanged(nameof(IsLoginInMember));
            }
        }

        /// <summary>
        ///     当前会员信息
        /// </summary>
        public MemberDetail CurMemberInfo
        {
            get => _curMemberInfo;
            set
            {
                // Static object.Equals treats two nulls as equal and otherwise defers to
                // MemberDetail's Equals.
                if (Equals(_curMemberInfo, value))
                {
                    return;
                }
                _curMemberInfo = value;
                OnPropertyChanged(nameof(CurMemberInfo));
                // Login state follows the member: assigning null logs out, and any member logs in.
                // Setting IsLoginInMember directly does not touch CurMemberInfo, so the two can
                // disagree.
                IsLoginInMember = value != null;
            }
        }

        /// <summary>
        ///     当前购物车集合
        /// </summary>
        public ObservableCollection<ShoppingCartItem> ShoppingCartItems
        {
            get => _shoppingCartItems;
            set
            {
                // Only replacing the whole collection raises ShoppingCartItems here; adding or
                // removing items is reported through the collection's CollectionChanged event.
                if (Equals(_shoppingCartItems, value))
                {
                    return;
                }
                _shoppingCartItems = value;
                OnPropertyChanged(nameof(ShoppingCartItems));
            }
        }

        /// <summary>
        ///     支付备注
        /// </summary>
        public string Remark
        {
            get => _remark;
            set
            {
                // Ordinal comparison: "a" and "A" count as different and raise a change, while two
                // nulls count as equal.
                if (string.Equals(_remark, value, StringComparison.Ordinal))
                {
                    return;
                }
                _remark = value;
                OnPropertyChanged(nameof(Remark));
            }
        }


        /// <summary>
        ///     当前订单商品数量
        /// </summary>
        public int CurOrderQuatity
        {
            get => _curOrderQuatity;
            set
            {
                if (_curOrderQuatity == value)
                {
                    return;
                }
                _curOrderQuatity = value;
                OnPropertyChanged(nameof(CurOrderQuatity));
            }
        }

        /// <summary>
        ///     当前订单应收金额
        /// </summary>
        public decimal CurOrderReceivableamount
        {
            get => _curOrderReceivableamount;
            set
            {
                // Both decimals are boxed and compared by value, so 10.0 and 10.00 count as equal
                // and raise nothing.
                if (Equals(_curOrderReceivableamount, value))
                {
                    return;
                }
                _curOrderReceivableamount = value;
                OnPropertyChanged(nameof(CurOrderReceivableamount));
            }
        }

        /// <summary>
        ///     当前订单实付金额（最终的金额
        /// </summary>
        public decimal CurOrderFinalAmount
        {
            get => _curOrderFinalAmount;
            set
            {
                if (Equals(_curOrderFinalAmount, value))
                {
                    return;
                }
                _curOrderFinalAmount = value;
                OnPropertyChanged(nameof(CurOrderFinalAmount));
                // Shows the original amount only when the final amount differs from it. Example:
                // with CurOrderOriAmount 100, setting the final amount to 90 gives true. If
                // CurOrderOriAmount is later set to 90, the flag stays true until the final amount
                // changes again.
                IsShowOriAmount = value != CurOrderOriAmount;
            }
        }

        /// <summary>
        ///     当前订单还需金额
        /// </summary>
        public decimal CurOrderStillNeedAmt
        {
            get => _curOrderStillNeedAmt;
            set
            {
                if (Equals(_curOrderStillNeedAmt, value))
                {
                    return;
                }
                _curOrderStillNeedAmt = value;
                OnPropertyChanged(nameof(CurOrderStillNeedAmt));
                // Shows the remaining amount only when it differs from the final amount. Example:
                // with a final amount of 90, a remaining amount of 30 gives true, and then setting
                // the remaining amount to 90 gives false. Changing the final amount alone leaves
                // this flag as it was.
                IsShowStillNeedAmt = value != CurOrderFinalAmount;
            }
        }

        /// <summary>
        ///     优惠金额
        /// </summary>
        public decimal DisAmt
        {
            get => _disAmt;
            set
            {
                if (Equals(_disAmt, value))
                {
                    return;
                }
                _disAmt = value;
                OnPropertyChanged(nameof(DisAmt));
            }
        }

        /// <summary>
        ///     当前订单原始金额  现转应收
        /// </summary>
        public decimal CurOrderOriAmount
        {
            get => _curOrderOriAmount;
            set
            {
                if (Equals(_curOrderOriAmount, value))
                {
                    return;
                }
                // Changing this does not recompute IsShowOriAmount; only the CurOrderFinalAmount
                // setter does.
                _curOrderOriAmount = value;
                OnPropertyChanged(nameof(CurOrderOriAmount));
            }
        }

        /// <summary>
        ///     是否显示 还需金额  默认隐藏 如果出现影响UI
        /// </summary>
        public bool IsShowStillNeedAmt
        {
            get => _isShowStillNeedAmt;
            set
            {
                if (_isShowStillNeedAmt == value)
                {
                    return;
                }
                _isShowStillNeedAmt = value;
                OnPropertyChanged(nameof(IsShowStillNeedAmt));
            }
        }

        /// <summary>
        ///     是否显示 原价应收  默认隐藏 如果出现影响UI
        /// </summary>
        public bool IsShowOriAmount
        {
            get => _isShowOriAmount;
            set
            {
                if (_isShowOriAmount == value)
                {
                    return;
                }
                _isShowOriAmount = value;
                OnPropertyChanged(nameof(IsShowOriAmount));
            }
        }

        /// <summary>
        ///     操作人名称
        /// </summary>
        public string OprName
        {
            get => _oprName;
            set
            {
                if (string.Equals(_oprName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _oprName = value;
                OnPropertyChanged(nameof(OprName));
            }
        }

        /// <summary>
        ///     会员券 主要是记录第一次组建订单获取会员券数量 全局记录
        /// </summary>
        public Dictionary<string, GroupBuyObject> Coupons { get; set; }

        /// <summary>
        /// The null-conditional invoke skips raising when nothing is subscribed; the method is
        /// protected so derived types can raise for their own properties.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
