/*
 * Runs the fresh-weight combined payment panel, where the cashier splits one pending order amount
 * across several payment rows and then settles the order. Create and delete events from the
 * payment-options screen come in through the event aggregator and add or remove MergePayModel
 * rows, with at most one group-buy row holding the order's vouchers. Each row is wired to
 * OnWriteAllowFunc, OnAmountChanged and OnLostFocusChanged, which check typed amounts against
 * IAmountCalculator's pending amount, fill in a remaining empty row and keep the shown difference
 * current. The start command checks that the rows add up exactly, then either books the rows
 * through the offline path or builds a MergePayContext and hands it to a scan, wap or pending view
 * or to IExecuteMergePay.
 */
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Core.Event;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces;
using Cashier.Interfaces.Pay;
using Cashier.Main.Business;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Member;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.FreshWeight;
using Cashier.Main.Views.Pay;
using Cashier.Main.Views.Pay.Scan;
using Cashier.Main.Views.Pay.Wap;
using Cashier.Model.Enums;
using Cashier.Model.Pay;
using Cashier.Model.Pay.Item;
using Cashier.Model.Pay.New;
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using ImTools;
using Infrastructure.Enums;
using Member.Share.Models;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Printer.Core.Interface;
using Shared.Util;
using Shared.Util.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Cashier.UI;
using Cashier.Infrastructure.Enums;
using Cashier.Main.ViewModels.Pay;
using Shared.Language;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Cashier.Infrastructure.Global;
using static Cashier.Infrastructure.Model.SaleConfig;
using Cashier.Main.ViewModels.FreshWeight;
using System.Collections.ObjectModel;
using LiveCharts.Defaults;
using IconTypeEnum = Cashier.UIPro.Prompt.IconTypeEnum;
using ValidatorHelper = Cashier.UIPro.Controls.ValidatorHelper;

namespace Cashier.Main.ViewModels.FreshWeight
{
    /// <summary>
    /// 组合支付
    /// </summary>
    public class FW_MergePayViewModel : MiveDorViewModelBase, INavigationAware
    {
        #region 变量

        /// <summary>
        /// 该扩展需求已取消
        /// </summary>
        public enum PaymentCount
        {
            /// <summary>
            /// 无支付方式
            /// </summary>
            None,

            /// <summary>
            /// 一种支付方式
            /// </summary>
            One,

            /// <summary>
            /// 两种支付方式
            /// </summary>
            Two,

            /// <summary>
            /// 三种支付方式
            /// </summary>
            Three,

            /// <summary>
            /// 其他 - 多种支付方式
            /// </summary>
            Other,
        }


        /// <summary>
        /// Context built for the most recent online combined payment; PerformStartMergePayCmd
        /// replaces it each time it reaches the online path.
        /// </summary>
        private MergePayContext _mergePayContext;


        /// <summary>
        /// Order's original price from IAmountCalculator.GetOriginPrice, refreshed on every
        /// operation event and on each navigation to this view.
        /// </summary>
        public decimal CurOrderAmount
        {
            get => _CurOrderAmount;
            set
            {
                if (Equals(_CurOrderAmount, value))
                {
                    return;
                }

                _CurOrderAmount = value;
                OnPropertyChanged(nameof(CurOrderAmount));
            }
        }


        /// <summary>
        /// 已添加的支付集合
        /// </summary>
        public ObservableCollection<MergePayModel> MergePayList
        {
            // Backed by a field that starts as an empty collection, so the handlers can query and
            // add rows before anything assigns this property.
            get => _mergePayList;
            set
            {
                if (Equals(_mergePayList, value))
                {
                    return;
                }

                _mergePayList = value;
                OnPropertyChanged(nameof(MergePayList));
            }
        }

        /// <summary>
        /// Created once in the constructor and also copied onto every new row, so each row's delete
        /// button runs DeleteItem with that row.
        /// </summary>
        private DelegateCommand<object> _DeleteItemCmd;

        /// <summary>
        /// 删除项命令
        /// </summary>
        public DelegateCommand<object> DeleteItemCmd
        {
            get => _DeleteItemCmd;
            set
            {
                if (Equals(_DeleteItemCmd, value))
                {
                    return;
                }

                _DeleteItemCmd = value;
                OnPropertyChanged(nameof(DeleteItemCmd));
            }
        }
        /// <summary>
        /// 收款差额
        /// </summary>
        public decimal RemainingAmount
        {
            // Pending amount minus received amount, written by OnAmountChanged only while that
            // difference is positive; when the difference drops to zero or below, only
            // IsShowDifference changes and this keeps its last value.
            get => _remainingAmount;
            set
            {
                if (Equals(_remainingAmount, value))
                {
                    return;
                }

                _remainingAmount = value;
                OnPropertyChanged(nameof(RemainingAmount));
            }
        }

        /// <summary>
        /// 是否显示收款差额
        /// </summary>
        public bool IsShowDifference
        {
            get => _IsShowDifference;
            set
            {
                if (_IsShowDifference == value)
                {
                    return;
                }

                _IsShowDifference = value;
                OnPropertyChanged(nameof(IsShowDifference));
            }
        }

        /// <summary>
        /// Marks the mouse event as handled so the routed event goes no further up the element
        /// tree.
        /// </summary>
        public ICommand RightMouseLeftButtonDownCmd => _rightMouseLeftButtonDownCmd ??=
            new DelegateCommand<object>(PerformRightMouseLeftButtonDownCmd);

        /// <summary>
        /// 撤销团购券
        /// </summary>
        private DelegateCommandAsync<GroupVoucherInfo> _UndoCommandAsync;

        /// <summary>
        /// 撤销团购券
        /// </summary>
        public DelegateCommandAsync<GroupVoucherInfo> UndoCommandAsync
        {
            // Built in the constructor around UndoGroupVoucherAsync, so undoing a voucher from the
            // view and from DeleteItem follow the same confirm-and-cancel steps.
            get => _UndoCommandAsync;
            set
            {
                if (Equals(_UndoCommandAsync, value))
                {
                    return;
                }

                _UndoCommandAsync = value;
                OnPropertyChanged(nameof(UndoCommandAsync));
            }
        }

        private void PerformRightMouseLeftButtonDownCmd(object obj)
        {
            if (obj is MouseButtonEventArgs e)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Exposes the injected member view model so the view can bind to the current member.
        /// </summary>
        public MemberViewModel MemberContext => _memberViewModel;

        /// <summary>
        /// Created lazily on first read and then reused.
        /// </summary>
        public ICommand StartMergePayCmd => startMergePayCmd ??=
             new DelegateCommand(PerformStartMergePayCmd);

        #endregion 变量

        #region 构造方法

        /// <summary>
        /// Every dependency is injected; the event subscriptions made here are how rows get added,
        /// removed and cleared.
        /// </summary>
        public FW_MergePayViewModel(IRegionManager regionManager, IEventAggregator eventAggregator,
            IExecuteMergePay executeMergePay,
            IContainerProvider containerProvider,
           IAmountCalculator amountCalculator, PayCommandManager payCommandManager,
           NavManager navManager,IPrinterModulsService printerModulsService, MemberViewModel memberViewModel)
            : base(regionManager)
        {
            _printerModulsService = printerModulsService;
            _containerProvider = containerProvider;
            _eventAggregator = eventAggregator;
            _navManager = navManager;
            _payCommandManager = payCommandManager;
            _executeMergePay = executeMergePay;
            _amountCalculator = amountCalculator;
            _memberViewModel = memberViewModel;
            DeleteItemCmd = new DelegateCommand<object>(DeleteItem);

            // Wraps the awaited undo so the command gets an async delegate.
            UndoCommandAsync = new DelegateCommandAsync<GroupVoucherInfo>(async p =>
            {
                await UndoGroupVoucherAsync(p);
            });

            // Operation events carry a create or delete action, the payment type and, for
            // group-buy deletes, a verify number; the clear event empties the rows; the
            // cancel-coupon event reports a voucher that was cancelled elsewhere.
            this._eventAggregator.GetEvent<FWMergePayOperationEvent>().Subscribe(OnFWMergePayOperation);
            this._eventAggregator.GetEvent<FWMergePayClearEvent>().Subscribe(OnMergePayClear);
            _eventAggregator.GetEvent<CancelGroupCouponEvent>().Subscribe(OnCancelGroupCoupon);
        }
        #endregion 构造方法

        #region 方法

        /// <summary>
        /// Drops every row without unhooking their handlers.
        /// </summary>
        private void OnMergePayClear()
        {
            MergePayList?.Clear();
        }

        /// <summary>
        /// Runs from a row's delete button and branches on what the row holds: a group-buy row
        /// cancels its vouchers, a row whose payment type is still checked is only unchecked, and
        /// any other row is removed from the list; any exception is logged instead of thrown, since
        /// this is an async void handler.
        /// </summary>
        private async void DeleteItem(object obj)
        {
            try
            {
                if (obj is MergePayModel model)
                {
                    if (StringExtensions.IsGroupBuy(model.Pmsign))
                    {
                        //判断成员非null且非空
                        if (model?.GroupVoucherList?.Any() == false)
                        {
                            // Reached only when the voucher list exists but is empty; the row is
                            // left in place.
                            _logger.Info("团购组合移除数据异常，model={0}", model);
                        }
                        //团购
                        else if (model.GroupVoucherList.Count == 1)
                        {
                            // A single voucher goes through the same confirm dialog and cancel
                            // call as the undo command.
                            GroupVoucherInfo Vouchers = model?.GroupVoucherList[0];
                            await UndoGroupVoucherAsync(Vouchers);
                        }
                        else
                        {
                            // For several vouchers one dialog covers all of them; Cancel leaves
                            // the row untouched.
                            if (!ShowMultiDialog(model.GroupVoucherList.ToList<GroupVoucherInfo>()))
                            {
                                return;
                            }
                            //移除掉界面上的
                            var result = await _containerProvider.Resolve<ShoppingCartService>()
                            .CancelGroupCoupon(
                                model.GroupVoucherList.Select(o => o.VerifyNo).ToList(),
                                GroupBuyCouponType.GroupBuy);
                            // The batch counts as failed only when every returned pair is false;
                            // if at least one voucher was cancelled the loop below processes the
                            // successes, e.g. with results (A, true) and (B, false) only A is
                            // passed on.
                            if (result != null && result.Any())
                            {
                                //原子性判断，只要有一张核销成功则都认为核销成功，批量核销失败，
                                if (result.All(x => !x.Item2))
                                {
                                    Cashier.Common.Toast.Toast.Show("全部撤销失败", MessageBoxImage.None);
                                    return;
                                }
                            }

                            foreach (var verifyNo in result)
                            {
                                if (verifyNo.Item2)
                                {
                                    // Each successfully cancelled verify number is handled the
                                    // same way as a cancel message received through the event
                                    // aggregator.
                                    OnCancelGroupCoupon(verifyNo.Item1);
                                }
                            }
                        }
                    }
                    // pos端点击首页面支付按钮
                    else if (model.PayTypeModel.IsChecked)
                    {
                        // 点击出来的ui和binding会解除绑定，需要手动设置绑定isChecked属性
                        model.PayTypeModel.IsChecked = false;
                    }
                    else
                    {
                        // Matches on PmSignType, so the first row of the same type is removed,
                        // which is not necessarily the object that was clicked.
                        var oldModel =
                            MergePayList.FirstOrDefault(x => x.PmSignType == model.PmSignType);
                        MergePayList.Remove(oldModel);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "组合支付删除项异常");
            }
        }

        #region 操作
        /// <summary>
        /// Create actions add a row, with a group-buy type that has vouchers going to the single
        /// group-buy row; delete actions with a verify number take one voucher off that row, and
        /// delete actions without one remove the row for that pay mode.
        /// </summary>
        private void OnFWMergePayOperation((OperationType action, PayTypeModel payTypeModel, string verifyNo) tuple)
        {
            // Refreshes the original price before any row changes so CurOrderAmount matches the
            // order the event refers to.
            CurOrderAmount = _amountCalculator.GetOriginPrice();
            var posPayMode = tuple.payTypeModel.PosPayMode;
            if (tuple.action == OperationType.Create)
            {
                // A group-buy create with no vouchers falls through to AddMergePay and becomes an
                // ordinary row.
                if (posPayMode.PmSign.IsGroupBuy())
                {
                    if (tuple.payTypeModel.GroupVoucherList?.Any() == true)
                    {
                        AddGroupMergePay(tuple.action, tuple.payTypeModel);
                        return;
                    }
                }

                AddMergePay(tuple.action, tuple.payTypeModel);
            }
            else
            {
                // A non-blank verify number means a single voucher is being removed rather than
                // the whole row.
                var verifyNo = tuple.verifyNo;
                if (!string.IsNullOrWhiteSpace(verifyNo))
                {
                    //删除某个团购券
                    var groupBuyModel = MergePayList.FirstOrDefault(x => x.Pmsign == posPayMode.PmSign);
                    // With no group-buy row or no voucher list there is nothing to update, and the
                    // method returns before OnAmountChanged.
                    if (groupBuyModel == null)
                    {
                        return;
                    }

                    if (groupBuyModel.GroupVoucherList == null)
                    {
                        return;
                    }

                    // The last voucher takes the whole row with it instead of leaving a row with
                    // an empty list.
                    if (groupBuyModel?.GroupVoucherList?.Count == 1)
                    {
                        RemoveItem(posPayMode);
                    }
                    else
                    {
                        // Only the voucher's VoucherOrigPrce is subtracted, and a verify number
                        // not found in the list subtracts zero.
                        var removeItem = groupBuyModel.GroupVoucherList.FirstOrDefault(o => o.VerifyNo == verifyNo);
                        var voucherOrigPrce = decimal.Zero;
                        voucherOrigPrce = removeItem?.VoucherOrigPrce ?? decimal.Zero;
                        if (removeItem != null)
                        {
                            groupBuyModel.GroupVoucherList.Remove(removeItem);
                        }

                        var groupVoucherList = groupBuyModel.GroupVoucherList;
                        // OnWriteAllowFunc is detached while the code writes Amount itself and
                        // attached again right after.
                        groupBuyModel.IsWriteAllowFunc -= OnWriteAllowFunc;
                        // Parses the row amount as currency, subtracts the voucher price and
                        // stores the result as text, e.g. "80" minus 30 gives "50"; unparsable
                        // text counts as zero.
                        groupBuyModel.Amount = (groupBuyModel.Amount.ToDecimal(decimal.Zero, NumberStyles.Currency) - voucherOrigPrce.ToDecimal(decimal.Zero, NumberStyles.Currency)).ToString();
                        groupBuyModel.IsWriteAllowFunc += OnWriteAllowFunc;
                    }

                    // Also drops the voucher from the group-buy option on the payment-options
                    // screen, so that screen and this panel agree on which vouchers remain.
                    var payTypeModel = ResolveCurrentMorePayVM().PaymentOptions.FirstOrDefault(o => o.PmSign.IsGroupBuy());
                    if (payTypeModel != null)
                    {
                        if (payTypeModel.GroupVoucherList?.Any() == true)
                        {
                            payTypeModel.GroupVoucherList.RemoveAll(o => o.VerifyNo == verifyNo);
                        }
                    }
                }
                else
                {
                    // Removes the row for this pay mode and detaches the handlers it was given.
                    RemoveItem(posPayMode);
                }
            }

            // Recomputes the shown difference after the change.
            OnAmountChanged();
        }

        /// <summary>
        /// Matches on Pmsign and removes only the first matching row; detaching the three handlers
        /// keeps a removed row from calling back into this view model.
        /// </summary>
        private void RemoveItem(SymeDorPayMode posPayMode)
        {
            var mergePayModel = MergePayList.FirstOrDefault(x => x.Pmsign == posPayMode.PmSign);
            if (mergePayModel != null)
            {
                mergePayModel.IsWriteAllowFunc -= OnWriteAllowFunc;
                mergePayModel.AmountChanged -= OnAmountChanged;
                mergePayModel.LostFocusChanged -= OnLostFocusChanged;
                MergePayList.Remove(mergePayModel);
            }
        }

        /// <summary>
        /// Keeps at most one group-buy row: an existing row gets the new voucher list and total,
        /// otherwise a new unselected row is created and hooked up like the other rows.
        /// </summary>
        private void AddGroupMergePay(OperationType operationType, PayTypeModel payTypeModel)
        {
            var modelGroup = MergePayList.FirstOrDefault(o => o.Pmsign.IsGroupBuy());
            if (modelGroup != null)
            {
                var posgroupBuyMode = payTypeModel.PosPayMode;
                // The existing row gets a cloned copy of the incoming vouchers, while a new row
                // below wraps the incoming list.
                var groupvouchers = payTypeModel.GroupVoucherList.AdaptClone();
                modelGroup.GroupVoucherList = new ObservableCollection<GroupVoucherInfo>(groupvouchers);
                // The row amount is recalculated from the whole voucher list, not added to the old
                // amount.
                var TotalOriginalPrice = GetGroupByAmount(payTypeModel);
                modelGroup.IsWriteAllowFunc -= OnWriteAllowFunc;
                modelGroup.Amount = TotalOriginalPrice.ToString();
                modelGroup.IsWriteAllowFunc += OnWriteAllowFunc;
            }
            else
            {
                var posGroupBuyMode = payTypeModel.PosPayMode;
                // Title is the fixed text "团购核销" and IsSelect is false, unlike rows made by
                // AddMergePay.
                modelGroup = new MergePayModel
                {
                    IsShowGrouVoucherInfo = true,
                    Title = "团购核销",
                    Pmsign = posGroupBuyMode.PmSign,
                    PmSignType = payTypeModel.PmSignType,
                    PosPayMode = posGroupBuyMode,
                    DeleteItemCmd = DeleteItemCmd,
                    GroupVoucherList = new ObservableCollection<GroupVoucherInfo>(payTypeModel.GroupVoucherList),
                    IsSelect = false,
                    IsMember = false,
                    PayTypeModel = payTypeModel,
                    Amount = GetGroupByAmount(payTypeModel).ToString(),
                };
                // Wired to the same three handlers as ordinary rows so typed amounts are checked
                // and the difference is kept current.
                modelGroup.IsWriteAllowFunc += OnWriteAllowFunc;
                modelGroup.AmountChanged += OnAmountChanged;
                modelGroup.LostFocusChanged += OnLostFocusChanged;
                MergePayList.Add(modelGroup);
            }

        }

        /// <summary>
        /// 获取团购券的金额，由于存在反结账行为导致的错误计算团购金额问题，增加兼容逻辑处理
        /// </summary>
        /// <returns></returns>
        private decimal GetGroupByAmount(PayTypeModel payTypeModel)
        {
            // Sums each voucher's value by type: product vouchers use TotalOriginalPrice, while
            // weight vouchers and every other type use VoucherOrigPrce, e.g. a product voucher at
            // 50 plus a weight voucher at 20 gives 70; an empty list gives 0.
            decimal TotalOriginalPrice = new decimal();
            foreach (var item in payTypeModel.GroupVoucherList)
            {
                if (item.VoucherType == (int)GroupBuyCouponType.GroupBuy)
                {
                    //商品卷
                    TotalOriginalPrice += item.TotalOriginalPrice;
                }
                else if (item.VoucherType == (int)GroupBuyCouponType.GroupByWeight)
                {
                    //重量卷
                    TotalOriginalPrice += item.VoucherOrigPrce;
                }
                else
                {
                    //代金券
                    TotalOriginalPrice += item.VoucherOrigPrce;
                }
            }
            return TotalOriginalPrice;
        }

        /// <summary>
        /// Builds an ordinary payment row, marks it as a member row when a member is loaded and the
        /// pay sign is "03", and picks a starting amount from the rows already present.
        /// </summary>
        private void AddMergePay(OperationType operation, PayTypeModel payTypeModel)
        {
            var posPayMode = payTypeModel.PosPayMode;
            var mergePayModel = new MergePayModel
            {
                IsShowGrouVoucherInfo = false,
                Title = posPayMode.PmSign.PmsignToPaymentType().GetDescription(),
                Pmsign = posPayMode.PmSign,
                PmSignType = payTypeModel.PmSignType,
                PosPayMode = posPayMode,
                DeleteItemCmd = DeleteItemCmd,
                IsSelect = true
            };
            // A member row keeps the member's balance, which PayCheck later compares with the
            // amount entered on this row.
            if (_memberViewModel.CurrentMember != null && posPayMode.PmSign == "03")
            {
                mergePayModel.IsMember = true;
                mergePayModel.MemberBalance = _memberViewModel.CurrentMember.balance;

                mergePayModel.MemberDetailCmd = _memberViewModel.ShowMemberBasicInfoCmd;
                mergePayModel.MemberInfo = _memberViewModel.CurrentMember;
            }
            else
            {
                mergePayModel.IsMember = false;
            }

            mergePayModel.PayTypeModel = payTypeModel;
            //如果未添加过金额，默认用该类型自动判断的金额
            if (!MergePayList.Any())
            {
                // For the first row, a positive PayAmt from the payment type is used; zero or less
                // leaves the box empty.
                if (payTypeModel.PayAmt > 0)
                {
                    mergePayModel.Amount = payTypeModel.PayAmt.ToString();
                }
                else
                {
                    mergePayModel.Amount = null;
                }

            }
            else
            {
                // Later rows default to what is still unallocated, e.g. pending 100 and existing
                // rows totalling 70 give "30".
                var allAmount = MergePayList.GetAllAmount();
                var remailderAmount = _amountCalculator.GetPendingAmount() - allAmount;
                //如果已添加过金额，如果已添加金额满足每一个为空置为null，如果= 0则默认为null
                if (MergePayList.Any(t => string.IsNullOrEmpty(t.Amount)) || remailderAmount == 0)
                {
                    // If any row is still empty, or nothing is left to allocate, the new row
                    // starts empty so the cashier or the auto-fill in OnWriteAllowFunc can set it.
                    mergePayModel.Amount = null;
                }
                else
                {
                    mergePayModel.Amount = remailderAmount.ToDecimalWithoutTrailingZero();
                }
            }

            // Handlers are attached before the row joins the list; RemoveItem detaches the same
            // three.
            mergePayModel.IsWriteAllowFunc += OnWriteAllowFunc;
            mergePayModel.AmountChanged += OnAmountChanged;
            mergePayModel.LostFocusChanged += OnLostFocusChanged;
            MergePayList.Add(mergePayModel);
        }

        #endregion 操作

        /// <summary>
        /// Shows the difference only while something is still owed, e.g. pending 100 and received
        /// 60 show 40; when received reaches or passes pending the difference is hidden.
        /// </summary>
        private void OnAmountChanged()
        {
            var pendingAmount = _amountCalculator.GetPendingAmount();
            var receivedAmount = MergePayList.GetReceivedAmount();

            var diff = pendingAmount - receivedAmount;
            if (diff > 0)
            {
                IsShowDifference = true;
                RemainingAmount = diff;
            }
            else
            {
                IsShowDifference = false;
            }
        }

        /// <summary>
        /// Losing focus on any row forgets the row filled automatically, so later edits no longer
        /// rewrite it.
        /// </summary>
        private void OnLostFocusChanged()
        {
            LastMergePayModel = null;
        }

        /// <summary>
        /// The row that OnWriteAllowFunc last filled automatically; while set, every accepted edit
        /// on another row recalculates it.
        /// </summary>
        private MergePayModel? LastMergePayModel;

        /// <summary>
        /// Set while OnWriteAllowFunc is running so any call that arrives during that time is
        /// accepted without checks.
        /// </summary>
        private bool isHandling = false;

        /// <summary>
        /// Decides whether a row may take the typed text arg; false rejects the input with a toast,
        /// and an accepted value may also rewrite the auto-filled row.
        /// </summary>
        private bool OnWriteAllowFunc(string arg, MergePayModel mergePayModel)
        {
            try
            {
                // A call arriving while a check is in progress is accepted at once.
                if (isHandling)
                {
                    return true;
                }

                // Set before the checks, and the finally block clears it on every return path,
                // including the early return for empty text.
                isHandling = true;

                // Clearing a box is always allowed.
                if (string.IsNullOrEmpty(arg))
                {
                    return true;
                }
                var pendingAmount = _amountCalculator.GetPendingAmount().ToDecimal(0.0M, NumberStyles.Currency);
                // The auto-fill logic runs only for a valid, non-negative amount.
                if (ValidatorHelper.IsValidAmount(arg) && arg.ToDecimal(0.0M, NumberStyles.Currency) >= 0.0M)
                {
                    // Every other row is compared against, so the row being edited is not counted
                    // twice.
                    IEnumerable<MergePayModel> mergePayModelsExceptCurrent =
                        MergePayList.Where(s => s != mergePayModel);
                    
                    var allAmount = mergePayModelsExceptCurrent.GetAllAmount();
                    var receivedAmount = mergePayModelsExceptCurrent.GetReceivedAmount();

                    // Rejects a value that would push the rows over the pending amount, e.g.
                    // pending 100 with other rows at 80 rejects anything above 20.
                    if (arg.ToDecimal(0.0M, NumberStyles.Currency) + allAmount > pendingAmount)
                    {
                        Toast.Show("总金额不可超过应收金额", IconTypeEnum.Error);
                        return false;
                    }
                    #region 只有一条数据是为空的，需要自动计算另外一个数据的数值
                    // Runs when exactly one other row is empty and the edited row is still empty,
                    // e.g. pending 100, one other row at 30 and one empty: typing 50 fills the
                    // empty row with 100 - 30 - 50 = 20.
                    if(mergePayModelsExceptCurrent != null
                        && mergePayModelsExceptCurrent.Where(t =>string.IsNullOrEmpty(t.Amount)).Count() == 1 && string.IsNullOrEmpty(mergePayModel.Amount))
                    {
                        // The filled row is remembered so later edits keep it as the balancing row
                        // until a row loses focus.
                        LastMergePayModel = mergePayModelsExceptCurrent.FirstOrDefault(x => string.IsNullOrEmpty(x.Amount));
                        LastMergePayModel.Amount = (pendingAmount - allAmount - arg.ToDecimal(0.0M, NumberStyles.Currency)).ToDecimalWithoutTrailingZero();
                    }
                    //当没有值为空的时候，就修改其中一个的值为空的值
                    else if (LastMergePayModel != null)
                    {
                        // No empty row is left, so the remembered row absorbs the change and stays
                        // balanced against the pending amount.
                        LastMergePayModel.Amount = (pendingAmount - allAmount - arg.ToDecimal(0.0M, NumberStyles.Currency)).ToDecimalWithoutTrailingZero();
                    }
                    #endregion
                }
                //输入框数据校验
                if (ValidatorHelper.IsValidAmount(arg))
                {
                    // Recomputed after any auto-fill above, so an auto-filled row counts; this
                    // check also applies to valid amounts the first block skipped.
                    var allAmount = MergePayList.Where(x => x != mergePayModel).GetAllAmount();
                    var remainder = pendingAmount - allAmount;
                    if (arg.ToDecimal(0.0M, NumberStyles.Currency) > remainder)
                    {
                        Toast.Show("总金额不可超过应收金额", IconTypeEnum.Error);
                        return false;
                    }
                }
                // Text that is not a valid amount still reaches this point and is allowed;
                // PayCheck rejects it before payment.
                return true;
            }
            finally
            {
                // Always cleared so a rejected or failing check does not block later calls.
                isHandling = false;
            }
        }

        /// <summary>
        /// 执行组合支付
        /// </summary>
        private async void PerformStartMergePayCmd()
        {
            // Stops before any order change when the rows do not add up exactly or a member's
            // balance is short.
            if (!PayCheck())
            {
                return;
            }

            // A false result from the voucher check ends the payment here.
            var usedVoucher = _payCommandManager.VoucherIsUse(null);
            if (await usedVoucher == false)
            {
                return;
            }
            // Writes the cart into the order before any payment is started.
            _payCommandManager.AddOrUpdateProductToOrder();

            // Only rows with a non-zero amount take part; the query is deferred, so each use below
            // evaluates the rows again.
            var orderCash = MergePayList
                    .Where(o =>
                        !string.IsNullOrWhiteSpace(o.Amount)
                        && o.Amount.ToDecimal(0.0M, NumberStyles.Currency) != 0.0M);

            //赋值收款金额
            foreach (var item in orderCash)
            {
                if (!string.IsNullOrWhiteSpace(item.Amount))
                {
                    // Copies each row's text amount into its pay mode, which both the offline and
                    // online paths read.
                    item.PosPayMode.ReceivableMoney = item.Amount.ToDecimal(0M, NumberStyles.Currency);
                }
            }

            //需要开钱箱
            bool isOpenCash = false;
            // The cash box is opened when any paying row's sign matches a pay master entry that
            // has OpenCashBox set.
            foreach (var item in GlobalData.Instance.AllPayMasterList)
            {
                if (orderCash.Any(t => t.Pmsign == item.PmSign && item.OpenCashBox))
                {
                    isOpenCash = true;
                    break;
                }
            }
            // True when any paying row is a member row, a WeChat row with a positive amount, an
            // Alipay row or a stored-value-card row; those need the online path, and all other
            // combinations are booked offline.
            bool isOffliner = orderCash.Any(
                p => p.IsMember
                     || (p.PmSignType == PmSignType.Wechat
                         && p.Amount.ToDecimal(0.0M, NumberStyles.Currency) > 0.0M)
                     || p.PmSignType == PmSignType.AliPay
                     || p.PmSignType == PmSignType.StoredValueCardPaymentW);

            #region 离线支付
            if (isOffliner == false)
            {
                // Offline payment books the pay modes directly and the method returns before any
                // context or navigation is built.
                OfflinePayment(orderCash.Select(p => p.PosPayMode).ToList());
                if (isOpenCash)
                {
                    _printerModulsService.OpenCash();
                }
                return;
            }

            #endregion 离线支付

            #region 在线支付

            // Parameters for whichever payment view is opened below.
            NavigationParameters navigationParameters = new NavigationParameters();

            //找到会员属性的mergemodel，并取出会员信息
            MemberDetail memberInfo = orderCash.FirstOrDefault(p => p.IsMember)?.MemberInfo;

            // The total is the whole pending amount, and the member details come from the first
            // member row, if any.
            _mergePayContext = new MergePayContext
            {
                TotalReceivableMoney = _amountCalculator.GetPendingAmount(),
                MemberInfo = memberInfo,
                PosPayModes = orderCash.Select(p => p.PosPayMode).ToList(),
                PayItems = new ObservableCollection<PayResultItem>(),
            };
            // Result lines for the payment screen, one per paying row with the amount set above.
            _mergePayContext.PayItems.AddRange(orderCash.Select(item =>
            {
                // Drops a trailing "支付" from the title, e.g. "微信支付" becomes "微信", then looks up
                // the localized text for that Chinese value and adds a colon.
                string convertTitle = item.Title.EndsWith("支付") ? item.Title.Substring(0, item.Title.Length - 2) : item.Title;
                convertTitle = LocalizationHelper.GetStringByValue(convertTitle, "zh-CN") + ":";
                return new PayResultItem()
                {
                    Title = LocalizationHelper.GetString(convertTitle),
                    Amount = item.PosPayMode.ReceivableMoney
                };
            }));
            // The context is passed by object, so whichever view or service handles it works on
            // this same instance.
            navigationParameters.Add(nameof(MergePayContext), _mergePayContext);

            // Scan context for the online views, preset with the whole pending amount.
            var scanPayContext = new PaysContext();
            scanPayContext.PayParamter = new PayParamter();
            scanPayContext.PayParamter.Amount = _amountCalculator.GetPendingAmount();
            scanPayContext.ScanPaySource = PaySource.封存记账;

            #region 原有支付宝/微信/储值卡面对面支付类型

            // Only one face-to-face flow is opened, in this order: WeChat first, then Alipay, then
            // stored-value card, even if the rows include more than one of them.
            if (orderCash.Any(p => p.PmSignType == PmSignType.Wechat))
            {
                scanPayContext.PayParamter.PayTypeEnum = PayTypeEnumsDto.Wechat; //微信

                navigationParameters.Add("ScanPayContext", scanPayContext);
                _navManager.RequestNavigate<ScanMainView>("MaskHost", navigationParameters);
            }
            else if (orderCash.Any(p => p.PmSignType == PmSignType.AliPay))
            {
                scanPayContext.PayParamter.PayTypeEnum = PayTypeEnumsDto.Alipay; //支付宝

                // Alipay rows go to the wap payment view in the same mask host as the scan view.
                navigationParameters.Add("ScanPayContext", scanPayContext);
                _navManager.RequestNavigate<WapPayMainView>("MaskHost", navigationParameters);
            }
            else if (orderCash.Any(p => p.PmSignType == PmSignType.StoredValueCardPaymentW))
            {
                scanPayContext.PayParamter.PayTypeEnum = PayTypeEnumsDto.StoredValueCardPayment; //储值卡
                // For the stored-value card, the scan context carries only that row's amount
                // instead of the pending total.
                scanPayContext.PayParamter.Amount =
                    orderCash.FirstOrDefault(f => f.PmSignType == PmSignType.StoredValueCardPaymentW)
                        .Amount.ToDecimal(0.0M, NumberStyles.Currency);
                scanPayContext.PayType = PayTypeEnumsDto.StoredValueCardPayment;
                scanPayContext.IsPay = true;
                scanPayContext.IsCombinedPayment = true;
                navigationParameters.Add("ScanPayContext", scanPayContext);
                navigationParameters.Add(nameof(scanPayContext.IsPay), true);
                _navManager.RequestNavigate<PayPendingView>("MaskHost", navigationParameters);
            }
            #endregion
            else
            {
                // With no face-to-face method, e.g. only a member row, the combined payment runs
                // directly; its task is not awaited, so the cash box may open while it is still
                // running.
                _executeMergePay.ExecuteMergePayAsync(_mergePayContext, PmSignType.None, true);
            }
            // The cash box opens after navigation is requested, not after the payment completes.
            if(isOpenCash)
            {
                _printerModulsService.OpenCash();
            }
            #endregion 在线支付
        }

        /// <summary>
        /// Logs and hands the pay modes to the command manager with the same pay source used for
        /// online payments here.
        /// </summary>
        private void OfflinePayment(IList<SymeDorPayMode> miveDorPosPayMode)
        {
            _logger.Info("生鲜记账类组合支付");
            _payCommandManager.OfflinePayment(miveDorPosPayMode, PaySource.封存记账);
        }

        /// <summary>
        /// Checks run in this order: at least one row, every non-empty amount valid, received
        /// exactly equal to pending, then the member balance; the first failure shows its message
        /// and returns false.
        /// </summary>
        private bool PayCheck()
        {
            #region 作废的时候删除改段

            // Logged only, with no toast for the cashier.
            if (!MergePayList.Any())
            {
                _logger.Info("生鲜组合支付拦截，没有组合支付项");
                return false;
            }

            #endregion 作废的时候删除改段

            // Empty rows are allowed here and only malformed text is rejected.
            foreach (var mergePayModel in MergePayList)
            {
                if (!string.IsNullOrWhiteSpace(mergePayModel.Amount)
                    && !ValidatorHelper.IsValidAmount(mergePayModel.Amount)
                    )
                {
                    Toast.Show("请输入正确的金额", IconTypeEnum.Error);
                    return false;
                }
            }

            var pendingAmount = _amountCalculator.GetPendingAmount();
            var receivedAmount = MergePayList.GetReceivedAmount();
            // Received must match pending exactly, e.g. pending 100 with rows at 60 and 50 fails
            // here, and 60 and 30 fails the next check.
            if (receivedAmount > pendingAmount)
            {
                _logger.Info("支付金额超过应收金额，获取代收金额为{0}", receivedAmount);
                Toast.Show("支付金额超过应收金额", IconTypeEnum.Error);
                return false;
            }

            if (receivedAmount < pendingAmount)
            {
                _logger.Info("支付金额小于应收金额，获取代收金额为{0}", receivedAmount);
                Toast.Show("支付金额小于应收金额", IconTypeEnum.Error);
                return false;
            }

            //会员余额判断
            var memberModel = MergePayList.FirstOrDefault(p => p.IsMember);

            // Uses the first member row, e.g. balance 50 against an amount of 80 shows the
            // balance-short toast with 50.
            if (memberModel != null && memberModel.MemberBalance <
                memberModel.Amount.ToDecimal(0.0M, NumberStyles.Currency))
            {
                Toast.Show(string.Format(Strings.MemberPayToast4, memberModel.MemberBalance), IconTypeEnum.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 撤销团购券
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task UndoGroupVoucherAsync(GroupVoucherInfo obj)
        {
            // Nothing is done for a null voucher.
            if(obj == null)
            {
               return;
            }
            // The cashier must confirm before anything is cancelled.
            if (!ShowSingleDialog(obj.VoucherName))
            {
                return;
            }
            _logger.Info("撤销单张团购券：{0}", obj.VerifyNo);
            // The service is resolved from the container on each call.
            var scs = _containerProvider.Resolve<ShoppingCartService>();
            //已退款标记为false
            var result = await scs.CancelGroupCoupon(obj.VerifyNo, (GroupBuyCouponType)obj.VoucherType);
            if(!result)
            {
                return;
            }
            // The cache is updated only after a successful cancel; on failure the method returns
            // without changes.
            scs.AddOrRemoveVoucherInfo2Cache(obj.VerifyNo, null, false);
        }

        /// <summary>
        /// Groups the vouchers by name so a single name is shown with its count and mixed names get
        /// one general question, e.g. three vouchers named A show "确认撤销【A】X 3张？".
        /// </summary>
        private bool ShowMultiDialog(List<GroupVoucherInfo> Vouchers)
        {
            var result = Vouchers
                .GroupBy(v => v.VoucherName)
                 .Select(g => new { Name = g.Key, Count = g.Count() })
                 .ToList();

            string message = string.Empty;
            if (result.Count == 1)
            {
                message = $"确认撤销【{result[0].Name}】X {Vouchers.Count}张？";
            }
            else
            {
                message = $"确认撤销当前所有券？";
            }
            // The confirm button text and the second message part both use the total voucher
            // count, not the number of names.
            return CyMessageBox.Show(message,
                    CyMessageBoxButton.OkCancel,
                    $"确认撤销{Vouchers.Count}张",
                    "取消", new CyMessagePart[]
                    {
                        new CyMessagePart{ Text = "撤销后，", Color = CustomBrushes.Color666},
                        new CyMessagePart{ Text = $"顾客将收到{Vouchers.Count}张新的券码，", Color = CustomBrushes.Color157CF6},
                        new CyMessagePart{ Text = "购物车内对应团购套餐一并删除", Color = CustomBrushes.Color666}
                    });
        }

        /// <summary>
        /// Same dialog layout as the multi-voucher version, with the count fixed at one.
        /// </summary>
        private bool ShowSingleDialog(string VoucherName)
        {
            string message = $"确认撤销【{VoucherName}】？";
            
            return CyMessageBox.Show(message,
                    CyMessageBoxButton.OkCancel,
                    "确认撤销1张",
                    "取消", new CyMessagePart[]
                    {
                        new CyMessagePart{ Text = "撤销后，", Color = CustomBrushes.Color666},
                        new CyMessagePart{ Text = $"顾客将收到1张新的券码，", Color = CustomBrushes.Color157CF6},
                        new CyMessagePart{ Text = "购物车内对应团购套餐一并删除", Color = CustomBrushes.Color666}
                    });
        }

        /// <summary>
        /// Picks the payment-options view model that matches the business version: any version
        /// other than Standard gets the fresh-weight one.
        /// </summary>
        private FW_MorePayViewModel ResolveCurrentMorePayVM()
        {
            if (GlobalObject.SaleConfig.BusinessVersion != BusinessVersion.Standard)
            {
                return _containerProvider.Resolve<FW_MorePayViewModel>();
            }
            else
            {
                return _containerProvider.Resolve<MorePayViewModel>();
            }
        }
        /// <summary>
        /// Handles a voucher cancelled elsewhere by passing its verify number to the
        /// payment-options view model's UpdateMergePayList for the group-buy option, then
        /// refreshing the cart.
        /// </summary>
        private void OnCancelGroupCoupon(string verifyNo)
        {
            _logger.Info("组合支付收到券撤销成功消息{0}", verifyNo);
            var vm = ResolveCurrentMorePayVM();
            // Returns quietly when the options are not loaded or there is no group-buy option.
            if (vm.PaymentOptions == null)
                return;
            var modelPayType = vm.PaymentOptions.FindFirst(a => a.PmSign.IsGroupBuy());
            if (modelPayType == null)
                return;
            _logger.Info("移除组合支付项");
            vm.UpdateMergePayList(modelPayType, true, verifyNo);
            // Refreshes the order data after the payment-options view model has been updated.
            _containerProvider.Resolve<ShoppingCartService>().RefreshOrderDataAndNotify();
        }

#endregion 方法

#region 接口实现

        /// <summary>
        /// Returning true makes navigation reuse this instance, so its rows stay in place between
        /// visits.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Reloads the original price and the difference, since the order may have changed while
        /// the view was away.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            CurOrderAmount = _amountCalculator.GetOriginPrice();
            OnAmountChanged();
        }
#endregion 接口实现

#region 变量

        private decimal _CurOrderAmount;
        /// <summary>
        /// Starts empty and non-null, so list queries in the handlers never meet null before a
        /// setter runs.
        /// </summary>
        private ObservableCollection<MergePayModel> _mergePayList = new ObservableCollection<MergePayModel>();

        private decimal _remainingAmount;

        private bool _IsShowDifference;

        /// <summary>
        /// Filled on first read of RightMouseLeftButtonDownCmd.
        /// </summary>
        private DelegateCommand<object> _rightMouseLeftButtonDownCmd;

        private readonly PayCommandManager _payCommandManager;

        private readonly NavManager _navManager;

        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Filled on first read of StartMergePayCmd.
        /// </summary>
        private DelegateCommand? startMergePayCmd;

        private readonly IExecuteMergePay _executeMergePay;

        private readonly IContainerProvider _containerProvider;

        /// <summary>
        /// Source of the pending amount that every check and default amount here is measured
        /// against.
        /// </summary>
        private readonly IAmountCalculator _amountCalculator;
        private readonly IPrinterModulsService _printerModulsService;

        private readonly MemberViewModel _memberViewModel;

        private DelegateCommand groupBuyCmd;
#endregion 变量
    }
}
