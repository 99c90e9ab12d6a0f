/*
 * Runs a refund screen for one sales order. GetRefundOrderInfo loads the order's refundable
 * products and payment flows into _refundInfoResp. From that it builds the product rows
 * (DetailModels), the ordinary payments (MoneyDrags) and the group-buy voucher payments
 * (TgMoneyDrags). Every change to selection, quantity or payment order goes through
 * ValueChangedMethod, which recomputes totals and spreads the refund amount over the payments.
 * ConfirmMethod validates, builds a RefundRequest from that same state and posts it directly or
 * through a verification dialog. FinalOperationNew then saves the returned refund order locally,
 * prints and closes the view.
 */
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Windows;
using Infrastructure;
using Infrastructure.DTO.Promotion;
using Infrastructure.Enums;
using Infrastructure.Interfaces;
using Mapster;
using Member.Share.Event;
using Newtonsoft.Json;
using Order.Core.Models.OrderEntitys;
using Order.Core.Models.Response;
using Order.Main.Events;
using Order.Main.Models.Entities;
using Order.Main.Models.Http.Request;
using Order.Main.Models.Http.Response;
using Order.Main.RegionManager;
using Order.Main.Service;
using Order.Service;
using Printer.Core.Interface;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Windows.Input;
using MessageBox = HandyControl.Controls.MessageBox;

namespace Order.Main.ViewModels
{
    public class OrderRefundViewModel : OrderViewModelBase, INavigationAware, IDisposable
    {
        /// <summary>
        /// 代金券活动类型
        /// </summary>
        private const string CashVoucherActivityType = "13";

        private readonly OrderDetailsService _orderDetailsService;
        private readonly OrderService _orderService;
        private readonly IContainerProvider _containerProvider;
        private readonly IRegionManager _regionManager;
        private readonly IDialogService _dialogService;
        private readonly IPrinterModulsService _printerModulsService;
        /// <summary>
        /// Order number being refunded, taken from the navigation parameter or the search box.
        /// BuildRequeset sends the response's own OrderNo instead when that is present and differs
        /// from this value.
        /// </summary>
        private string _orderNo;
        public IRegionManager TRegionManager => _regionManager;
        private readonly ILsLogger _logger;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Loaded refund info for the current order. ValueChangedMethod, BuildRequeset and the
        /// discount lookups all read it, and Dispose sets it to null, so none of them should run
        /// after the view is disposed.
        /// </summary>
        private RefundInfoResp _refundInfoResp;
        private readonly OrderPrintService _orderPrintService;
        private readonly AppOrderService _appOrderService;

        /// <summary>
        /// Guard for ConfirmMethod. It is set before validation and cleared in that method's
        /// finally block, so a second confirm press while a refund or the verification dialog is
        /// still pending returns at once.
        /// </summary>
        public bool _isRefunding;
        private List<RefundProductDetailModel> _detailModels;
        private decimal _totoalAmount;
        private decimal _tgTotoalAmount;
        private decimal _notTgTotolAmount;
        private bool _isAllChecked;
        private List<MoneyDragModel> _moneyDrags;
        private List<MoneyDragModel> _tgMoneyDrags;
        private bool _isPrintRefund;
        private string _reason;
        private bool _isOtherReason;
        private string _otherReason;
        private bool _isReturn;
        private string _seachText;
        private bool _isSearchText;
        private bool _isLocalOrder;
        private decimal _totalCount;
        private decimal _notTgTotalCount;
        private bool _isShowTgTip;
        private int _returnTgNum;
        private bool _isCashVoucherOrder;
        /// <summary>
        /// Backing field of IsNotInit. ResetRefundState sets it to false and the finally block of
        /// GetRefundOrderInfo sets it to true.
        /// </summary>
        private bool _isNotInit;


        public OrderRefundViewModel(IRegionManager regionManager, IContainerProvider containerProvider, IDialogService dialogService, OrderDetailsService orderDetailsService, ILsLogger logger, OrderService orderService, IPrinterModulsService printerModulsService, IEventAggregator eventAggregator, OrderPrintService orderPrintService, AppOrderService appOrderService)
        {
            _printerModulsService = printerModulsService;
            _regionManager = regionManager;
            _containerProvider = containerProvider;
            _dialogService = dialogService;
            _orderDetailsService = orderDetailsService;
            _orderService = orderService;
            _logger = logger;
            _eventAggregator = eventAggregator;
            _orderPrintService = orderPrintService;
            _appOrderService = appOrderService;

            // Commands are created once here. Assigning them through the SetProperty-based
            // properties raises change notifications, so bindings pick up the instances.
            InitCommand();
        }


        #region 属性绑定

        #region 取消
        private DelegateCommand _cancelCommand;

        public DelegateCommand CancelCommand
        {
            get => _cancelCommand;
            set => SetProperty(ref _cancelCommand, value);
        }
        /// <summary>
        /// A new DelegateCommand is built on every read of this getter. It shows a one-button
        /// message box with the localized refund information title and rule text.
        /// </summary>
        public ICommand ShowTipCommand => new DelegateCommand(() =>
        {
            CyMessageBox.Show(Shared.Language.Strings.Strings.退款信息, CyMessageBoxButton.Button1, Shared.Language.Strings.Strings.Confirm, new CyMessagePart { Text = Shared.Language.Strings.Strings.退款规则说明, Color = CustomBrushes.Color333 });
        });
        #endregion

        /// <summary>
        /// Closes the view in the MainSecondRegion region, then disposes this view model, which
        /// clears its lists. Both the cancel button and a successful local save in
        /// FinalOperationNew call it.
        /// </summary>
        private void CancelMethod()
        {
            _regionManager.CloseRegion("MainSecondRegion", "OrderRefundView");
            Dispose();
        }

        #region 选中/取消选中商品
        private DelegateCommand<RefundProductDetailModel> _checkedCommand;

        public DelegateCommand<RefundProductDetailModel> CheckedCommand
        {
            get => _checkedCommand;
            set => SetProperty(ref _checkedCommand, value);
        }

        #endregion

        /// <summary>
        /// Toggles one product row and sets IsAllChecked to whether every row is now checked.
        /// Totals are then recomputed. For a cash voucher order the toggle is refused with a toast,
        /// so every row stays selected.
        /// </summary>
        private void CheckedMethod(RefundProductDetailModel model)
        {
            if (IsCashVoucherOrder)
            {
                Toast.ShowTwo("代金券的订单只支持整单退货,不支持修改");
                return;
            }

            model.IsChecked = !model.IsChecked;
            // Example: with three rows where two are checked, checking the third makes All true
            // and turns IsAllChecked on. Unchecking any row turns it off again.
            if (DetailModels.All(t => t.IsChecked))
                IsAllChecked = true;
            else
                IsAllChecked = false;

            ValueChangedMethod();

        }

        #region 选中/取消选择商品

        private DelegateCommand _allCheckedCommand;

        public DelegateCommand AllCheckedCommand
        {
            get => _allCheckedCommand;
            set => SetProperty(ref _allCheckedCommand, value);
        }

        #endregion
        /// <summary>
        /// Copies the current IsAllChecked value onto every row and recomputes totals. For a cash
        /// voucher order IsAllChecked is inverted back instead and the rows are left as they are.
        /// This undoes a change made to it before the command ran.
        /// </summary>
        private void AllCheckedMethod()
        {
            if (IsCashVoucherOrder)
            {
                IsAllChecked = !IsAllChecked;
                Toast.ShowTwo("代金券的订单只支持整单退货,不支持修改");
                return;
            }

            foreach (var item in DetailModels)
            {
                item.IsChecked = IsAllChecked;
            }


            ValueChangedMethod();

        }

        #region 修改金额顺序

        /// <summary>
        /// 下移
        /// </summary>
        private DelegateCommand<MoneyDragModel> _moveDown;

        public DelegateCommand<MoneyDragModel> MoveDown
        {
            get => _moveDown;
            set => SetProperty(ref _moveDown, value);
        }


        #endregion

        /// <summary>
        /// Moves a payment one place down by swapping it with the payment numbered just after it.
        /// No is the 1-based position the view binds to, so the numbers must change as well as the
        /// list order. Example: A(No 1), B(No 2). Moving A down sets B.No to 1, removes A, sets
        /// A.No to 2 and inserts it at index 1, which gives B, A.
        /// </summary>
        private void MoveDownMethod(MoneyDragModel model)
        {
            if (model.IsEnableDown == false)
                return;

            var toModel = MoneyDrags.FirstOrDefault(t => t.No == model.No + 1);
            if (toModel == null)
                return;

            // The neighbour moves up, so it can move down again, and the moved item can now move
            // up. ChangedMoneyMove then turns off Up on the new first entry and Down on the new
            // last one.
            toModel.IsEnableDown = true;
            model.IsEnableUp = true;
            toModel.No--;
            //万恶之源  数据绑定是num字段  而不是Item
            MoneyDrags.Remove(model);
            model.No++;
            MoneyDrags.Insert(model.No - 1, model);
            ChangedMoneyMove();
            // The items were changed in place, so a new list instance is assigned. The setter then
            // raises MoneyDrags and every dependent Show flag. Totals are redistributed
            // afterwards, because the greedy split depends on list order.
            MoneyDrags = new List<MoneyDragModel>(MoneyDrags);
            ValueChangedMethod();
        }


        #region 修改金额顺序

        /// <summary>
        /// 上移
        /// </summary>
        private DelegateCommand<MoneyDragModel> _moveUp;

        public DelegateCommand<MoneyDragModel> MoveUp
        {
            get => _moveUp;
            set => SetProperty(ref _moveUp, value);
        }

        #endregion

        /// <summary>
        /// Mirror of MoveDownMethod. With A(No 1), B(No 2), moving B up sets A.No to 2, removes B,
        /// sets B.No to 1 and inserts it at index 0. The greedy split in ValueChangedMethod fills
        /// payments in list order, so moving a payment up makes it receive refund money first.
        /// </summary>
        private void MoveUpMethod(MoneyDragModel model)
        {
            if (model.IsEnableUp == false)
                return;

            var toModel = MoneyDrags.FirstOrDefault(t => t.No == model.No - 1);
            if (toModel == null)
                return;
            toModel.IsEnableUp = true;
            model.IsEnableDown = true;
            toModel.No++;
            //万恶之源  数据绑定是num字段  而不是Item
            MoneyDrags.Remove(model);
            model.No--;
            MoneyDrags.Insert(model.No - 1, model);
            ChangedMoneyMove();
            MoneyDrags = new List<MoneyDragModel>(MoneyDrags);
            ValueChangedMethod();
        }

        #region 值发生改变


        private DelegateCommand _valueChangedCommand;

        public DelegateCommand ValueChangedCommand
        {
            get => _valueChangedCommand;
            set => SetProperty(ref _valueChangedCommand, value);
        }

        #endregion
        /// <summary>
        /// Recomputes the refund totals from the checked rows. Checked group-buy rows
        /// (IsShowGroupVoucherImg) go into per-code totals and the group-buy sums. Other checked
        /// rows add to the ordinary price and count. TotolAmount and TotalCount cover both kinds,
        /// and NotTgTotalCount covers ordinary rows only.
        /// </summary>
        private void ValueChangedMethod()
        {
            // IsNotInit is false only while an order is loading, so totals are computed once per load. After
            // that, any edit on a cash voucher order puts every quantity back to its refundable
            // quantity and stops.
            if (IsCashVoucherOrder && IsNotInit)
            {
                DetailModels.ForEach(t =>
                {
                    // ReturnNum was first set from CbRefundQuantity when the rows were built, so
                    // this puts back the loaded quantities after any edit.
                    t.ReturnNum = t.CbRefundQuantity;
                });
                Toast.ShowTwo("代金券的订单只支持整单退货,不支持修改");
                return;
            }

            decimal totalPrice = 0m;   // 非团购商品总金额
            decimal totalNum = 0m;     // 非团购商品总数量

            decimal tuanGouTotalPrice = 0m;  // 团购商品总金额
            decimal tuanGouTotalNum = 0m;    // 团购商品总数量

            // Keyed by channel and voucher code so that each group-buy payment can later look up
            // the money and count refunded for its own codes. Rows with the same key are added
            // together. For example, two rows of code A returning 10 and 5 with quantity 1 each
            // give (15, 2).
            Dictionary<(GroupBuyChannelType channel, string verifyNo), (decimal money, int num)> groupChannelInfo
                = new Dictionary<(GroupBuyChannelType channel, string verifyNo), (decimal money, int num)>();

            foreach (var productDetailModel in DetailModels)
            {
                if (productDetailModel.IsChecked)
                {
                    if (productDetailModel.IsShowGroupVoucherImg)
                    {
                        // ProductTag is turned into the channel enum so the key matches the one
                        // PmSignToChannelType gives for the payment's PmSign.
                        var groupChannel = (GroupBuyChannelType)Enum.ToObject(typeof(GroupBuyChannelType), productDetailModel.ProductTag);
                        string verifyNo = productDetailModel.VerifyNo;
                        // ReturnNum is decimal. The per-code count takes it through ToInt, while
                        // tuanGouTotalNum below keeps the decimal value.
                        int tuangouReturnNum = productDetailModel.ReturnNum.ToInt();
                        decimal tuangouMoney = productDetailModel.ReturnAmount;

                        if (groupChannelInfo.ContainsKey((groupChannel, verifyNo)))
                        {
                            var tuple = groupChannelInfo[(groupChannel, verifyNo)];
                            groupChannelInfo[(groupChannel, verifyNo)] = (tuple.money + tuangouMoney, tuple.num + tuangouReturnNum);
                        }
                        else
                        {
                            groupChannelInfo.Add((groupChannel, verifyNo), (tuangouMoney, tuangouReturnNum));
                        }

                        tuanGouTotalPrice += productDetailModel.ReturnAmount;
                        tuanGouTotalNum += productDetailModel.ReturnNum;
                    }
                    else
                    {
                        // A row with WeightWay 1 counts as one item whatever its ReturnNum is.
                        // BuildRequeset likewise sends a quantity of "1" for such rows.
                        if (productDetailModel.WeightWay == 1)
                            totalNum += 1;
                        else
                            totalNum += productDetailModel.ReturnNum;
                        totalPrice += productDetailModel.ReturnAmount;
                    }
                }
            }

            var totalOrderPrice = totalPrice + tuanGouTotalPrice;
            var totalOrderCount = totalNum + tuanGouTotalNum;

            TotolAmount = totalOrderPrice;
            TotalCount = totalOrderCount;
            NotTgTotalCount = totalNum;
            // Ordinary payments share totalPrice greedily in list order, each up to its MaxAmount.
            // Example: 100 to refund over payments capped at 60 and 80 gives 60, then 40, and any
            // later payment 0. Group-buy payments instead take the money and count of their own
            // selected codes.
            if (SumMoneyDrags != null && SumMoneyDrags.Count > 0)
            {
                decimal calPrice = totalPrice;
                foreach (var item in SumMoneyDrags)
                {
                    if (item.PmSign.IsGroupBuy())
                    {
                        if (_refundInfoResp.DiscDetailList != null)
                        {
                            var discInfo = _refundInfoResp.DiscDetailList.FirstOrDefault(a => !string.IsNullOrEmpty(a.ActivityNumber) && item.outTraceNo?.Contains(a.ActivityNumber) == true);
                            // A payment whose code belongs to a cash voucher discount keeps the
                            // Num and Amount it was loaded with. It is not recomputed from the
                            // selected rows.
                            if (discInfo != null && discInfo.ActivityType == CashVoucherActivityType)
                            {
                                item.Num = item.Num;
                                item.Amount = item.Amount;
                                continue;
                            }
                        }
                        // outTraceNo holds the comma-joined codes merged in ProcessPaymentFlows.
                        // Each code is looked up under this payment's channel and the hits are
                        // summed. Example: codes "A,B" where only A's row is checked, returning 20
                        // with quantity 1, give Amount 20 and Num 1. Codes with no checked row add
                        // (0, 0).
                        var (money, num) = (item.outTraceNo ?? string.Empty).Split(',')
                            .Select(code => groupChannelInfo.TryGetValue((item.PmSign.PmSignToChannelType(), code), out var info) ? info : (0m, 0))
                            .Aggregate((money: 0m, num: 0), (acc, x) => (acc.money + x.Item1, acc.num + x.Item2));
                        item.Num = num;
                        item.Amount = money;
                    }
                    else
                    {
                        if (calPrice > item.MaxAmount)
                        {
                            item.Amount = item.MaxAmount;
                            calPrice = calPrice - item.MaxAmount;
                        }
                        else
                        {
                            item.Amount = calPrice;
                            calPrice = 0;
                        }
                    }
                }

                // Only ordinary payments are summed here. When totalPrice exceeds the sum of their
                // MaxAmount values, the rest is not assigned, so this total is the smaller of the
                // two.
                NotTgTotolAmount = MoneyDrags.Sum(x => x.Amount);

                if (IsCashVoucherOrder)
                {
                    // 代金券核销数量显示非团购数量
                    NotTgTotalCount = TotalCount;
                }

                // 计算退款团购券总数
                ReturnTgNum = SumMoneyDrags.Where(a => a.PmSign.IsGroupBuy()).Sum(a => a.Num);
            }

        }


        #region 

        /// <summary>
        /// 选中退货原因
        /// </summary>
        private DelegateCommand<string> _reasonCommand;

        public DelegateCommand<string> ReasonCommand
        {
            get => _reasonCommand;
            set => SetProperty(ref _reasonCommand, value);
        }

        #endregion

        /// <summary>
        /// Picking a preset reason clears the free-text reason and its flag, so BuildRequeset sends
        /// this value.
        /// </summary>
        private void ReasonMethod(string reason)
        {
            IsOtherReason = false;
            OtherReason = "";
            Reason = reason;
        }



        #region 

        /// <summary>
        /// 选中其他退货原因
        /// </summary>
        private DelegateCommand<string> _otherReasonCommand;

        public DelegateCommand<string> OtherReasonCommand
        {
            get => _otherReasonCommand;
            set => SetProperty(ref _otherReasonCommand, value);
        }

        #endregion
        /// <summary>
        /// Marks the free-text reason as chosen and stores the parameter in Reason. BuildRequeset
        /// sends OtherReason only while IsOtherReason is true and OtherReason is not empty, and
        /// falls back to Reason otherwise.
        /// </summary>
        private void OtherReasonMethod(string otherReason)
        {
            IsOtherReason = true;

            Reason = otherReason;


        }

        #region 确认退货


        private DelegateCommandAsync _confirmCommand;

        public DelegateCommandAsync ConfirmCommand
        {
            get => _confirmCommand;
            set => SetProperty(ref _confirmCommand, value);
        }

        #endregion

        /// <summary>
        /// Validates the selection and asks for confirmation when vouchers are being refunded. It
        /// then builds the request and either runs the verification dialog or posts the request
        /// through Refund. Each validation failure or cancel returns from inside the try, so the
        /// finally block clears _isRefunding and the member refresh events at the end are skipped.
        /// </summary>
        private async Task ConfirmMethod()
        {
            if (_isRefunding) return;
            _isRefunding = true;
            try
            {


                if (DetailModels == null || !DetailModels.Any())
                {
                    Toast.ShowTwo("至少选择一个商品");
                    return;
                }

                // Rows can be checked with a quantity of zero, so the checked quantities are
                // summed. All rows unchecked, or every checked row at zero, both fail here.
                if (DetailModels.Where(t => t.IsChecked).Sum(t => t.ReturnNum) == 0)
                {
                    Toast.ShowTwo("至少选择一个商品");
                    return;
                }

                // A cash voucher order must be refunded whole. Every row must be checked, and the
                // checked rows' ReturnAmount must match TotolAmount as last computed by
                // ValueChangedMethod.
                if (IsCashVoucherOrder == true)
                {
                    if (DetailModels.Exists(t => t.IsChecked == false))
                    {
                        Toast.ShowTwo("代金券的订单只支持整单退货");
                        return;
                    }

                    if (DetailModels.Where(t => t.IsChecked).Sum(t => t.ReturnAmount) != TotolAmount)
                    {
                        Toast.ShowTwo("代金券的订单只支持整单退货");
                        return;
                    }
                }

                if (IsShowTgTip)
                {
                    // Num on each group-buy payment comes from the last distribution, so this is
                    // the number of selected voucher codes. The prompt lists the voucher names and
                    // tells the cashier how many new codes the customer will receive.
                    var returnTgNum = TgMoneyDrags.Sum(a => a.Num);
                    // 如果退款了团购券
                    if (returnTgNum > 0)
                    {
                        var itemNameStr = string.Join("", TgMoneyDrags?.Select(item => $"【{item.Name}】") ?? Enumerable.Empty<string>());
                        // A false result from the message box returns before any request is built,
                        // leaving nothing sent.
                        if (!CyMessageBox.Show("确认退货？", CyMessageBoxButton.Button1, "确认退货", new CyMessagePart { Text = $"退货后，{itemNameStr}原路退回，", Color = CustomBrushes.Color666 },
                            new CyMessagePart { Text = $"顾客将收到{returnTgNum}张新的券码", Color = CustomBrushes.Color157CF6 }))
                        {
                            return;
                        }
                    }
                }


                // The request is built once, before the verification choice, so the dialog path
                // and the direct path send the same data.
                var request = BuildRequeset();
                bool isExitNetWorkPay = false;
                if (MoneyDrags != null)
                {
                    // Only the ordinary payments in MoneyDrags are checked for a network payment
                    // type. Group-buy payments in TgMoneyDrags do not count toward asking for
                    // verification.
                    if (MoneyDrags.Any(pay => global::System.StringExtensions.IsNetWorkPay(pay.PmSign.PmsignToPaymentType())))
                    {
                        isExitNetWorkPay = true;
                    }
                }
                // Verification is asked for only when a setting turns it on and at least one
                // payment is a network payment. In that case the dialog carries out the refund and
                // hands back the result under the "result" key. Otherwise the request is posted
                // directly.
                if ((Global.CurBusinessPermission.RefundVerification == "1" || GlobalData.Instance.serverSetting?.refundVerifyStatus == 1) && isExitNetWorkPay)
                {
                    ButtonResult drResult = ButtonResult.None;
                    var jsonData = JsonConvert.SerializeObject(request);
                    var @params = new DialogParameters { { "jsondata", jsonData } };
                    RefundRespData refundResp = null;
                    // Prism's ShowDialog is modal, so by the time the next line runs the callback
                    // has already set drResult and, on OK, refundResp.
                    _dialogService.ShowDialog("OrderRefundPwdCheckView", @params, dr =>
                    {
                        drResult = dr.Result;
                        if (dr.Result == ButtonResult.OK)
                        {
                            refundResp = dr.Parameters.GetValue<RefundRespData>("result");
                        }

                    });
                    if (drResult != ButtonResult.OK)
                    {
                        return;
                    }

                    // The dialog's refund result goes through the same local save as a direct
                    // refund. FinalOperationNew does nothing when that result is null.
                    FinalOperationNew(refundResp);


                }
                else
                {
                    await Refund(request);
                }
            }
            finally
            {
                _isRefunding = false;
            }

            // Reached only after the dialog path or Refund has finished. It asks the member views
            // to refresh in case the refund changed member data.
            _eventAggregator.GetEvent<OnRefresMemberEvent>().Publish();
            _eventAggregator.GetEvent<OnRefreshMemberInfoEvent>().Publish();
        }
        /// <summary>
        /// Turns the current selection and payment distribution into a RefundRequest. It needs
        /// _refundInfoResp to be loaded and DetailModels, MoneyDrags and TgMoneyDrags to match it,
        /// and it should follow a ValueChangedMethod run so the amounts are current.
        /// </summary>
        private RefundRequest BuildRequeset()
        {
            // A new refund order number is made on every build. Refund later uses it to look the
            // refund up on the server when the reply is unclear.
            string refundNo = OrderNoHelper.BuildOrderNo(MiveDorSaleOrderType.Return);
            // RefundPaidAmt is TotolAmount, so group-buy money is included. RefundType is "0" when
            // IsReturn is set and "1" otherwise.
            var refundRequest = new RefundRequest
            {
                OrderNo = (!string.IsNullOrEmpty(_refundInfoResp.OrderNo) && _refundInfoResp.OrderNo != _orderNo) ? _refundInfoResp.OrderNo : _orderNo,
                ReturnOrderData = 1,
                UserId = Global.UserInfo.userId,
                RefundOrderNo = refundNo,
                RefundPaidAmt = TotolAmount.ToString(),
                RefundReason = (IsOtherReason && !string.IsNullOrEmpty(OtherReason)) ? OtherReason : Reason,
                RefundType = IsReturn ? "0" : "1",
                PhoneId = ""
            };

            refundRequest.AuthCode = "";
            refundRequest.RefundPayDetail = new List<RefundPayDetail>();  // 付款明细
            refundRequest.RefundProdList = new List<RefundProduct>();     // 退货商品明细
            foreach (RefundProductDetailModel item in DetailModels)
            {
                // Unchecked rows and rows with a ReturnNum of zero or less are left out of the
                // product list.
                if (item.IsChecked && !(item.ReturnNum <= 0))
                {
                    // A voucher row is sent as its child product rows, each with its own paid
                    // amount, quantity and code, rather than as the voucher row itself. A voucher
                    // row without children adds no product entry.
                    if (!string.IsNullOrEmpty(item.VerifyNo) && item.IsShowGroupVoucherImg)
                    {
                        if (item.ComboChildProduct != null)
                        {
                            foreach (RefundProductDetailModel childDetail in item.ComboChildProduct)
                            {
                                refundRequest.RefundProdList.Add(new RefundProduct { RefundPaidAmount = childDetail.ReturnPaidAmount.ToString(), RefundQuantity = childDetail.WeightWay == 1 ? "1" : childDetail.ReturnNum.ToString(), ProductId = childDetail.ProductId, ProductSaleNo = childDetail.ProductSaleNo, WeightWay = childDetail.WeightWay, VerifyNo = childDetail.VerifyNo, ProductTag = childDetail.ProductTag });
                            }
                        }
                    }
                    else
                    {
                        refundRequest.RefundProdList.Add(new RefundProduct { RefundPaidAmount = item.ReturnPaidAmount.ToString(), RefundQuantity = item.WeightWay == 1 ? "1" : item.ReturnNum.ToString(), ProductId = item.ProductId, ProductSaleNo = item.ProductSaleNo, WeightWay = item.WeightWay, VerifyNo = item.VerifyNo, ProductTag = item.ProductTag });
                    }
                }
            }

            var isExitSchoolPay = false;
            decimal schoolPayAmount = 0;
            if (MoneyDrags != null)
            {
                // Skips null entries. It also skips payments the distribution left at zero, unless
                // the whole refund total is zero, in which case each payment is sent with 0. Each
                // detail gets a new terminal trace as PayFlowNo and refunds against the original
                // flow number.
                foreach (var item in MoneyDrags)
                {
                    if (item == null)
                        continue;

                    // 非团购金额
                    if (item.Amount == 0 && TotolAmount != 0)
                        continue;

                    // 非团购券
                    if (item.PmSign.IsSchoolPayPmsign())
                    {
                        // When more than one payment is a school payment, the later one's amount
                        // overwrites the earlier one. Only this amount becomes refundFee below.
                        isExitSchoolPay = true;
                        schoolPayAmount = item.Amount;
                    }

                    refundRequest.RefundPayDetail.Add(new RefundPayDetail
                    {
                        PayType = item.PayType,
                        RefundAmt = item.Amount.ToString(),
                        PmSign = item.PmSign,
                        PayFlowNo = OrderNoHelper.BuildTerminalTrace(MiveDorSaleOrderType.Return),
                        RefundFlowNo = item.PayFlowNo
                    });
                }
            }

            // 团购券
            if (TgMoneyDrags != null && TgMoneyDrags.Any())
            {
                // Each merged group-buy payment is split back into its codes. The refund per code
                // is the distributed amount divided by the selected count, so 30 over 3 codes
                // gives 10 each. A code is sent only if it is a cash voucher discount or matches
                // the VerifyNo of a checked row with a positive quantity.
                foreach (var group in TgMoneyDrags)
                {
                    if (group == null || group.Num <= 0)
                        continue;

                    decimal unitAmount = group.Num > 0 ? group.Amount / group.Num : 0;
                    var payFlowNos = group.PayFlowNo?.Split(',') ?? Array.Empty<string>();
                    var outTraceNos = group.outTraceNo?.Split(',') ?? Array.Empty<string>();

                    // PayFlowNo and outTraceNo were extended together in ProcessPaymentFlows, so
                    // index i pairs a flow number with its code. Math.Min keeps the loop inside
                    // the shorter list.
                    var count = Math.Min(payFlowNos.Length, outTraceNos.Length);

                    for (int i = 0; i < count; i++)
                    {
                        string activityFlowNo = string.Empty;

                        if (i >= payFlowNos.Length || i >= outTraceNos.Length)
                            break;

                        // 代金券，单独判断
                        if (_refundInfoResp.DiscDetailList != null)
                        {
                            var activityType = _refundInfoResp.DiscDetailList.FirstOrDefault(a => a.ActivityNumber == outTraceNos[i])?.ActivityType;
                            if (activityType == CashVoucherActivityType)
                            {
                                activityFlowNo = payFlowNos[i];
                            }
                        }

                        // 套餐，单独判断
                        if (DetailModels.Exists(a => a.IsChecked & a.ReturnNum > 0 && outTraceNos[i] == a.VerifyNo))
                        {
                            activityFlowNo = payFlowNos[i];
                        }

                        if (!string.IsNullOrEmpty(activityFlowNo))
                        {
                            refundRequest.RefundPayDetail.Add(new RefundPayDetail
                            {
                                PayType = group.PayType,
                                RefundAmt = unitAmount.ToString(),
                                PmSign = group.PmSign,
                                PayFlowNo = OrderNoHelper.BuildTerminalTrace(MiveDorSaleOrderType.Return),
                                RefundFlowNo = activityFlowNo
                            });
                        }
                    }
                }
            }

            // The first school payment in the original flows supplies the original trace number
            // and pay time. The school-pay fields are filled only when a school payment is
            // actually being refunded.
            var payFlow = _refundInfoResp.PayFlowList.Where(x => x.PmSign.IsSchoolPayPmsign()).FirstOrDefault();
            if (isExitSchoolPay && payFlow is not null)
            {
                string tradeNo = OrderNoHelper.BuildTerminalTrace(MiveDorSaleOrderType.Return);
                string termTime = DateTimeExtensions.FormatyyyyMMddHHmmss(DateTime.Now);

                refundRequest.payVer = "300";
                refundRequest.payType = "000";
                // The school-pay refund amount is converted with YuanToFen before it is sent as
                // text. The school, merchant and terminal numbers come from the loaded refund
                // info.
                refundRequest.refundFee = schoolPayAmount.YuanToFen().ToString();
                refundRequest.groupId = _refundInfoResp.EduSchoolNo;
                refundRequest.merchantNo = _refundInfoResp.EduMerchantNo;
                refundRequest.terminalNo = _refundInfoResp.EduTerminalNo;
                if (!string.IsNullOrEmpty(payFlow.TraceTime))
                {
                    // Dashes, colons and spaces are removed, so a value shaped like yyyy-MM-dd
                    // HH:mm:ss becomes yyyyMMddHHmmss, the same shape as terminalTime.
                    refundRequest.payTime = payFlow.TraceTime.Replace("-", "").Replace(":", "").Replace(" ", "");
                }
                refundRequest.payTrace = payFlow.PayFlowNo;
                refundRequest.terminalTrace = tradeNo;
                refundRequest.terminalTime = termTime;
                refundRequest.operatorId = Global.UserInfo.userId.ToString();
            }
            return refundRequest;
        }


        private List<ChildProductInfo> SetChildProductList(RefundProductDetailModel item)
        {
            List<ChildProductInfo> childProductList = new();
            if (item.ComboChildProduct != null)
            {
                if (item.ComboChildProduct.Any())
                {
                    foreach (var childProdDetail in item.ComboChildProduct)
                    {
                        ChildProductInfo childProduct = new ChildProductInfo();
                        childProduct.productId = childProdDetail.ProductId.ToLong();
                        childProduct.productName = childProdDetail.ProductName;
                        childProduct.productSaleNo = childProdDetail.ProductSaleNo;
                        childProduct.quantity = childProdDetail.Quantity / item.ReturnNum;
                    }
                }
            }
            return childProductList;

        }

        /// <summary>
        /// 退货请求
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private async Task Refund(RefundRequest request)
        {
            // Posts the request while the loading window is shown. On success the result goes
            // straight to FinalOperationNew. A failure carrying a specific message shows that
            // message and stops, with nothing saved.
            try
            {
                LoadingWindowHelper.ShowLoading();
                var result = await _orderDetailsService.OrderRefund(request);
                LoadingWindowHelper.CloseLoading();

                if (result != null && result.Success)
                {
                    FinalOperationNew(result.ActualData);
                    return;
                }
                // With no reply, no message, or only the generic system-error text, the refund
                // may still have gone through on the server. The server is therefore queried by
                // refund order number before a result is reported.
                if (result == null || string.IsNullOrEmpty(result.Message) || result.Message == "系统异常")
                {
                    LoadingWindowHelper.ShowLoading();
                    // RetryQueryOrderAsync already polls several times. Its result is used only if
                    // it succeeded and has at least one detail line.
                    var queryResult =  await RetryQueryOrderAsync(request);
                    LoadingWindowHelper.CloseLoading();

                    if (queryResult != null && queryResult.Success && queryResult.ActualData?.orderDetailNewList?.Any() == true)
                    {
                        // The same refund order number is queried once more. The retry result
                        // fills the refund-order fields and this reply fills the update fields, so
                        // both halves come from the server's record of this refund. If this second
                        // query fails, nothing is saved or shown.
                        var queryOrderResp = await _appOrderService.GetServiceOrder(request.RefundOrderNo);
                        if (queryOrderResp != null &&  queryOrderResp.Success)
                        {
                            var data = new RefundRespData
                            {
                                order = queryResult.ActualData.order,
                                orderDetailNewList = queryResult.ActualData.orderDetailNewList,
                                orderFlowNewList = queryResult.ActualData.orderFlowNewList,
                                discountList = queryResult.ActualData.orderDiscountNewList,

                                updateOrder = queryOrderResp.ActualData.order,
                                updateOrderDetailNewList = queryOrderResp.ActualData.orderDetailNewList,
                                updateOrderFlowNewList = queryOrderResp.ActualData.orderFlowNewList,
                                updateDiscountList = queryOrderResp.ActualData.orderDiscountNewList
                            };
                            FinalOperationNew(data);
                        }
                    }
                    else
                    {
                        // 查询失败
                        Toast.Show(!string.IsNullOrEmpty(result?.Message) ? result.Message : "退款失败");
                    }

                } 
                else
                {
                    Toast.Show(!string.IsNullOrEmpty(result.Message) ? result.Message : "退款失败");
                }


            }
            catch (Exception e)
            {
                // Errors are logged and shown. The loading window is closed so it does not stay on
                // screen.
                _logger.Error($"退款失败，失败原因：{e.Message}");
                LoadingWindowHelper.CloseLoading();
                Toast.Show("退款请求异常，请核实退款状态");
            }
        }

        /// <summary>
        /// 退货最终操作，1贯码，入库，打印，提示，关闭退货页面
        /// </summary>
        private void FinalOperationNew(RefundRespData request)
        {

            // Maps the server's refund order and updated original order into local entities and
            // saves both in one call. After a successful save it refreshes the order list, prints
            // if chosen, closes the view and shows success. The cash drawer check runs whether or
            // not the save succeeded. A null response does nothing.
            if(request != null)
            {
                // A config is built on each call so that case-insensitive name matching applies to
                // these four mappings only.
                TypeAdapterConfig config = new TypeAdapterConfig();
                config.ForType<Core.Models.Response.Order, SymeDorOrder>().NameMatchingStrategy(Mapster.NameMatchingStrategy.IgnoreCase);
                config.ForType<OrderFlowNewListItem, SymeDorOrderFlow>().NameMatchingStrategy(Mapster.NameMatchingStrategy.IgnoreCase);
                config.ForType<OrderDetailNewListItem, SymeDorOrderDetail>().NameMatchingStrategy(Mapster.NameMatchingStrategy.IgnoreCase);
                config.ForType<OrderDiscountNewListItem, SymeDorOrderDiscount>().NameMatchingStrategy(Mapster.NameMatchingStrategy.IgnoreCase);

                OrderEntity orderResData = new OrderEntity
                {
                    OrderInfo = request.order?.Adapt<SymeDorOrder>(config),
                };
                // The refund order and each of its flows, details and discounts get a fresh
                // IdWorker id, replacing whatever Id the mapping produced.
                orderResData.OrderInfo.LocalStatus = 3;
                orderResData.OrderInfo.Id = IdWorker.Instance.nextId();
                orderResData.OrderFlows = request.orderFlowNewList?.Adapt<List<SymeDorOrderFlow>>(config);

                foreach (var item in orderResData.OrderFlows)
                {
                    item.Id = IdWorker.Instance.nextId();
                    // Pay types from the server are converted to local codes, and every flow is
                    // stored with PayStatusCode 1.
                    item.PayType = System.StringExtensions.ServicePayTypeToLocal(item.PayType);
                    item.PayStatusCode = 1;
                }

                // The refund is stamped with the current Global.ShiftNo.
                orderResData.OrderInfo.ShiftNo = Global.ShiftNo;

                // PosNo from the mapped refund order is copied onto the server detail and discount
                // items before they are mapped, so the local rows carry it.
                request.orderDetailNewList?.ForEach(x => x.posNo = orderResData.OrderInfo?.PosNo);
                orderResData.OrderProducts = request.orderDetailNewList?.Adapt<List<SymeDorOrderDetail>>(config);
                foreach (var item in orderResData.OrderProducts)
                {
                    item.Id = IdWorker.Instance.nextId();
                }
                request.discountList?.ForEach(x => x.posNo = orderResData.OrderInfo?.PosNo);
                // Discounts fall back to an empty list when the server sends none, so the id loop
                // below always has a list.
                orderResData.OrderDiscounts = request.discountList?.Adapt<List<SymeDorOrderDiscount>>(config) ?? new List<SymeDorOrderDiscount>();
                foreach (var item in orderResData.OrderDiscounts)
                {
                    item.Id = IdWorker.Instance.nextId();
                }
                orderResData.OrderExtInfo = new SymeDorOrderExt()
                {
                    Id = IdWorker.Instance.nextId(),
                    OrderNo = request.order.orderNo,
                    IsQuickPay = 0,
                    IsN7 = 0
                };

                // The updated original order is mapped as it is, with no new ids or status, and
                // passed to SaveReturnOrderIntoDb next to the refund.
                OrderEntity updateResData = new OrderEntity
                {
                    OrderInfo = request.updateOrder?.Adapt<SymeDorOrder>(config),
                    OrderFlows = request.updateOrderFlowNewList?.Adapt<List<SymeDorOrderFlow>>(config),
                    OrderProducts = request.updateOrderDetailNewList?.Adapt<List<SymeDorOrderDetail>>(config),
                    OrderDiscounts = request.updateDiscountList?.Adapt<List<SymeDorOrderDiscount>>(config),

                };

                if (!_orderService.SaveReturnOrderIntoDb(orderResData, updateResData))
                {
                    Toast.ShowTwo("退款单本地入库失败");
                }
                else
                {
                    _eventAggregator.GetEvent<OrderListRefresh>().Publish();
                    // Printing uses the refund order number from the server response. CancelMethod
                    // then disposes this view model before the success toast appears.
                    if (IsPrintRefund)
                    {
                        _orderPrintService.PrinteOrderByOrderNo(request.order.orderNo);
                    }

                    CancelMethod();
                    Toast.ShowTwo("退款成功");
                }

                // The drawer opens if any refund flow's pmSign matches a payment method with
                // OpenCashBox set. The loop stops at the first match.
                bool isON = false;
                foreach (var item in request.orderFlowNewList)
                {
                    isON = GlobalData.Instance.AllPayMasterList.Any(t => t.PmSign == item.pmSign && t.OpenCashBox);
                    if (isON) break;
                }
                if (isON)
                {
                    _printerModulsService.OpenCash();
                }
            }

        }







        private void FinalOperation(RefundRequest request)
        {
            if (request.RefundPayDetail.Any(o => o.PmSign.PmsignToPaymentType() == PmSignType.Cash))
            {
                _eventAggregator.GetEvent<OpenCashBoxEvent>().Publish();
            }
            if (IsLocalOrder)
            {
                if (!_orderService.WareHousing(_refundInfoResp, request))
                {
                    Toast.ShowTwo("退款单本地入库失败");
                    return;
                }
                _eventAggregator.GetEvent<OrderListRefresh>().Publish();

                if (IsPrintRefund)
                {
                    _orderPrintService.PrinteOrderByOrderNo(request.RefundOrderNo);
                }

                CancelMethod();

                Toast.ShowTwo("退款成功");
                return;
            }
            else
            {
                if (!_orderService.OtherTerminalWareHousing(_refundInfoResp, request))
                {
                    Toast.ShowTwo("退款单本地入库失败");
                }
                else
                {
                    _eventAggregator.GetEvent<OrderListRefresh>().Publish();
                    if (IsPrintRefund)
                    {
                        _orderPrintService.PrinteOrderByOrderNo(request.RefundOrderNo);
                    }

                    CancelMethod();
                    Toast.ShowTwo("退款成功");
                }

            }


            bool isON = false;
            foreach (var item in request.RefundPayDetail)
            {
                isON = GlobalData.Instance.AllPayMasterList.Any(t => t.PmSign == item.PmSign && t.OpenCashBox);
                if (isON) break;
            }
            if (isON)
            {
                _printerModulsService.OpenCash();
            }



        }
        /// <summary>
        /// 重试查询订单
        /// </summary>
        /// <param name="request"></param>
        /// <param name="maxRetries"></param>
        /// <param name="initialDelayMs"></param>
        public async Task<QueryOrderResp> RetryQueryOrderAsync(RefundRequest request, int maxRetries = 3, int initialDelayMs = 200)
        {
            // Polls the server for the refund order up to maxRetries times, waiting the same
            // initialDelayMs between attempts. A successful reply returns at once; with no detail
            // lines it also logs and shows a failure toast. Failed or throwing attempts are
            // retried. With the defaults there are 3 attempts with 200 ms waits after the first
            // two.
            int retryCount = 0;                     // 重试次数
            int delayMs = initialDelayMs;           // 延迟时间为200ms
            QueryOrderResp res = new QueryOrderResp();
            while (retryCount < maxRetries)
            {
                try
                {
                    // 调用重试方法
                    res = await _appOrderService.GetServiceOrder(request.RefundOrderNo);
                    if (res is not null && res.Success)
                    {
                        if(res.ActualData is not null && res.ActualData.orderDetailNewList.Any())
                        {
                            return res;
                        }
                        else
                        {
                            _logger?.Info($"未查询订单[{request.RefundOrderNo}]的数据，当前订单退货/退款失败");
                            Toast.Show("退款失败");
                            return res;
                        }
                    }
                    else
                    {
                        var logMessage = $"查询订单[{request.RefundOrderNo}]失败，错误信息: {res.Message}";
                        _logger?.Info(logMessage);
                        if(retryCount == maxRetries - 1)
                        {
                            // Only the last failed attempt raises the warning notice, so
                            // intermediate failures are only logged.
                            await _containerProvider.Resolve<IWaringNotice>().NoticeMSgAsync(logMessage, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger?.Error(ex, $"第{retryCount + 1}次查询订单[{request.RefundOrderNo}]时发生异常");
                }

                if (retryCount < maxRetries - 1)
                {
                    await Task.Delay(delayMs);
                }
                retryCount++;
            }


            _logger?.Info($"经过{maxRetries}次重试，仍未查询到订单[{request.RefundOrderNo}]的数据");
            // If every attempt threw, this is still the empty QueryOrderResp created before the
            // loop.
            return res;
        }

        #region 清除输入的订单号


        private DelegateCommand _clearTextCommand;

        public ICommand ClearTextCommand
        {
            get
            {
                if (_clearTextCommand == null)
                {
                    // Created on first read and reused afterwards.
                    _clearTextCommand = new DelegateCommand(ClearText);
                }
                return _clearTextCommand;
            }
        }

        private void ClearText()
        {
            SeachText = null;
        }
        #endregion

        #region 查询

        private DelegateCommand _searchCommand;

        public ICommand SearchCommand
        {
            get
            {
                if (_searchCommand == null)
                {
                    _searchCommand = new DelegateCommand(Search);
                }
                return _searchCommand;
            }
        }

        /// <summary>
        /// Reloads the screen for the typed number. Select-all is reset, whether the order is local
        /// is worked out again, and the load starts. Loading continues after this method returns
        /// because GetRefundOrderInfo is not awaited.
        /// </summary>
        private void Search()
        {
            _orderNo = SeachText;

            IsAllChecked = true;

            IsLocalOrder = _orderDetailsService.IsLocalOrder(_orderNo);

            GetRefundOrderInfo(_orderNo);

        }
        #endregion


        #region 退货处理属性

        /// <summary>
        /// 退货明细
        /// </summary>
        public List<RefundProductDetailModel> DetailModels
        {
            get { return _detailModels; }
            // ShowNoResult depends on this list, so its change is raised whenever the list is
            // replaced.
            set
            {
                SetProperty(ref _detailModels, value);
                RaisePropertyChanged(nameof(ShowNoResult));
                RaisePropertyChanged(nameof(DetailModels));
            }
        }
        /// <summary>
        /// True for a null or empty list, such as after GetRefundOrderInfo receives no order.
        /// </summary>
        public bool ShowNoResult
        {
            get => DetailModels == null || DetailModels.Count == 0;
        }
        /// <summary>
        /// 订单总金额
        /// </summary>
        public decimal TotolAmount
        {
            get { return _totoalAmount; }
            set
            {
                SetProperty(ref _totoalAmount, value);

            }
        }
        /// <summary>
        /// 团购金额
        /// </summary>
        public decimal TgTotolAmount
        {
            get { return _tgTotoalAmount; }
            set
            {
                SetProperty(ref _tgTotoalAmount, value);
            }
        }


        /// <summary>
        /// 非团购券金额
        /// </summary>
        public decimal NotTgTotolAmount
        {
            get { return _notTgTotolAmount; }
            set
            {
                SetProperty(ref _notTgTotolAmount, value);
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        public bool IsAllChecked
        {
            get { return _isAllChecked; }
            set
            {
                if (_isAllChecked == value)
                    return;
                SetProperty(ref _isAllChecked, value);
            }
        }


        /// <summary>
        /// First ordinary payment, or null when there are none. Raised again from the MoneyDrags
        /// setter.
        /// </summary>
        public MoneyDragModel FirstMoneyDragModel => MoneyDrags?.FirstOrDefault();


        /// <summary>
        /// 支付明细 3种情况
        /// 1、金额为空
        /// 2、不存在 OutTraceNo (结构化数据) 并且pmsign为团购券
        /// 3 、只有1个
        /// </summary>
        public List<MoneyDragModel> MoneyDrags
        {
            // Replacing the list raises every property derived from it, so the layout flags
            // refresh whenever a new list is assigned.
            get { return _moneyDrags; }
            set
            {
                SetProperty(ref _moneyDrags, value);
                RaisePropertyChanged(nameof(FirstMoneyDragModel));
                RaisePropertyChanged(nameof(ShowMoneyOne));
                RaisePropertyChanged(nameof(ShowMoneyList));
                RaisePropertyChanged(nameof(ShowMoneyListTg));
                RaisePropertyChanged(nameof(ShowMoneyListExceptTg));
                RaisePropertyChanged(nameof(ShowMoneyOneExceptTg));
                RaisePropertyChanged(nameof(ShowTgMoneyOne));
                RaisePropertyChanged(nameof(MoneyDrags));

            }
        }
        /// <summary>
        /// 团购支付明细 
        /// </summary>
        public List<MoneyDragModel> TgMoneyDrags
        {
            get { return _tgMoneyDrags; }
            set
            {
                // Only ShowTgMoneyOne depends on this list among the layout flags.
                SetProperty(ref _tgMoneyDrags, value);
                RaisePropertyChanged(nameof(ShowTgMoneyOne));
                RaisePropertyChanged(nameof(TgMoneyDrags));
            }
        }

        /// <summary>
        /// 支付明细求和
        /// </summary>
        // Non-group-buy payments come first, so they are filled in order by the greedy split
        // in ValueChangedMethod.
        public List<MoneyDragModel> SumMoneyDrags => MoneyDrags?.Concat(TgMoneyDrags).ToList();

        /// <summary>
        /// 是否打印退货单
        /// </summary>
        public bool IsPrintRefund
        {
            get { return _isPrintRefund; }
            set
            {
                if (_isPrintRefund == value)
                    return;
                SetProperty(ref _isPrintRefund, value);
                // Every real change is saved through SaveRetundBuuton, including the default
                // applied in OnNavigatedTo. The equality check above stops an unchanged value from
                // being saved.
                _orderDetailsService.SaveRetundBuuton(value);
            }
        }
        /// <summary>
        /// 退货原因
        /// </summary>
        public string Reason
        {
            get { return _reason; }
            set
            {
                if (string.Equals(_reason, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _reason, value);
            }
        }

        /// <summary>
        /// 是否选中其他原因
        /// </summary>
        public bool IsOtherReason
        {
            get { return _isOtherReason; }
            set
            {
                if (_isOtherReason == value)
                    return;
                SetProperty(ref _isOtherReason, value);
            }
        }

        /// <summary>
        /// 其他原因
        /// </summary>
        public string OtherReason
        {
            get { return _otherReason; }
            set
            {
                if (string.Equals(_otherReason, value, StringComparison.Ordinal))
                    return;

                // Text of 50 or more characters is rejected and the previous text is kept, so 49
                // characters is the longest accepted reason.
                if (value.Length < 50)  // 超出50时，不赋值
                {
                    SetProperty(ref _otherReason, value);
                }

            }
        }

        /// <summary>
        /// 是否退库存
        /// </summary>
        public bool IsReturn
        {
            get { return _isReturn; }
            set
            {
                if (_isReturn == value)
                    return;
                SetProperty(ref _isReturn, value);
            }
        }

        /// <summary>
        /// 输入的订单号
        /// </summary>
        public string SeachText
        {
            get { return _seachText; }
            set
            {
                if (string.Equals(_seachText, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _seachText, value);
                // Raising SearchCommand lets bindings on the command read it again after the text
                // changes.
                RaisePropertyChanged(nameof(SearchCommand));
                RaisePropertyChanged(nameof(SeachText));
            }
        }
        /// <summary>
        /// 是否显示输入的订单号
        /// </summary>
        public bool IsSearchText
        {
            get { return _isSearchText; }
            set
            {
                if (_isSearchText == value)
                    return;
                SetProperty(ref _isSearchText, value);
            }
        }

        /// <summary>
        /// 该订单是否改收银机发起
        /// </summary>
        private bool IsLocalOrder
        {
            get { return _isLocalOrder; }
            set
            {
                if (_isLocalOrder == value)
                    return;
                SetProperty(ref _isLocalOrder, value);
            }
        }

        /// <summary>
        /// 显示一个支付金额
        /// </summary>
        public bool ShowMoneyOne
        {
            get
            {
                // The Show flags choose the payment layout. Without group-buy payments, one
                // ordinary payment or a reorderable list is shown. With group-buy payments,
                // separate flags cover any, several or exactly one ordinary payment.
                return MoneyDrags != null && MoneyDrags.Count == 1 && !IsShowTgTip;
            }
        }

        /// <summary>
        /// 显示多个支付金额 移动金额
        /// </summary>
        public bool ShowMoneyList
        {
            get
            {
                return MoneyDrags != null && MoneyDrags.Count > 1 && !IsShowTgTip;
            }
        }

        public bool ShowMoneyListTg
        {
            get
            {
                return MoneyDrags != null && MoneyDrags.Count > 0 && IsShowTgTip;
            }
        }

        public bool ShowMoneyListExceptTg
        {
            get
            {
                return MoneyDrags != null && MoneyDrags.Count > 1 && IsShowTgTip;
            }
        }

        public bool ShowMoneyOneExceptTg
        {
            get
            {
                return MoneyDrags != null && MoneyDrags.Count == 1 && IsShowTgTip;
            }
        }

        public bool ShowTgMoneyOne
        {
            get
            {
                // True only when there are no ordinary payments, group-buy payments exist, and
                // IsShowTgTip is set.
                if (MoneyDrags == null | MoneyDrags?.Count == 0)
                {
                    return TgMoneyDrags != null && TgMoneyDrags.Count > 0 && IsShowTgTip;
                }
                else
                {
                    return false;
                }
            }
        }

        public decimal TotalCount
        {
            get { return _totalCount; }
            set
            {
                SetProperty(ref _totalCount, value);
            }
        }

        public decimal NotTgTotalCount
        {
            get { return _notTgTotalCount; }
            set
            {
                SetProperty(ref _notTgTotalCount, value);
            }
        }

        /// <summary>
        /// 是否显示团购提示
        /// </summary>
        public bool IsShowTgTip
        {
            get { return _isShowTgTip; }
            set
            {
                if (_isShowTgTip == value)
                    return;
                // Each layout flag reads IsShowTgTip, so all of them are raised on a change.
                SetProperty(ref _isShowTgTip, value);
                RaisePropertyChanged(nameof(ShowMoneyOne));
                RaisePropertyChanged(nameof(ShowMoneyList));
                RaisePropertyChanged(nameof(ShowMoneyListTg));
                RaisePropertyChanged(nameof(ShowMoneyListExceptTg));
                RaisePropertyChanged(nameof(ShowMoneyOneExceptTg));
                RaisePropertyChanged(nameof(ShowTgMoneyOne));
                RaisePropertyChanged(nameof(IsShowTgTip));
            }
        }

        public int ReturnTgNum
        {
            get => _returnTgNum;
            set
            {
                if (_returnTgNum == value)
                    return;
                // Set from the distinct voucher codes during loading and replaced by
                // ValueChangedMethod with the selected voucher count.
                SetProperty(ref _returnTgNum, value);
            }
        }

        public bool IsCashVoucherOrder
        {
            get => _isCashVoucherOrder;
            set
            {
                if (_isCashVoucherOrder == value)
                    return;
                SetProperty(ref _isCashVoucherOrder, value);
            }
        }
        public bool IsNotInit
        {
            get => _isNotInit;
            set
            {
                if (_isNotInit == value)
                    return;
                SetProperty(ref _isNotInit, value);
            }
        }

        #endregion









        #endregion

        private void InitCommand()
        {
            CancelCommand = new DelegateCommand(CancelMethod);

            CheckedCommand = new DelegateCommand<RefundProductDetailModel>(CheckedMethod);
            MoveDown = new DelegateCommand<MoneyDragModel>(MoveDownMethod);
            MoveUp = new DelegateCommand<MoneyDragModel>(MoveUpMethod);
            ValueChangedCommand = new DelegateCommand(ValueChangedMethod);
            AllCheckedCommand = new DelegateCommand(AllCheckedMethod);
            ReasonCommand = new DelegateCommand<string>(ReasonMethod);
            OtherReasonCommand = new DelegateCommand<string>(OtherReasonMethod);

            // ConfirmMethod is asynchronous, so it is wrapped in the async command type.
            ConfirmCommand = new DelegateCommandAsync(ConfirmMethod);
        }

        #region 导航
        /// <summary>
        /// 导航
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new view and view model for every navigation to
            // this view instead of reusing this one.
            return false;
        }



        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Leaving the view disposes it: the close-control message is published and the lists
            // are cleared.
            Dispose();
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Defaults for a new refund: all rows selected, stock return on, and printing taken
            // from Global.IsDefaultPrintReturn.
            IsAllChecked = true;
            IsReturn = true;
            IsPrintRefund = Global.IsDefaultPrintReturn;

            _orderNo = navigationContext.Parameters.GetValue<string>("OrderNo");
            // With no OrderNo parameter the search box is shown. GetRefundOrderInfo then returns
            // at once on the empty number and leaves loading to Search.
            IsSearchText = string.IsNullOrEmpty(_orderNo);

            IsLocalOrder = _orderDetailsService.IsLocalOrder(_orderNo);
            GetRefundOrderInfo(_orderNo);

        }


        #endregion

        #region 获取退款单信息
        /// <summary>
        /// 获取退款单信息
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        private async Task GetRefundOrderInfo(string orderNo)
        {
            // Loads the refund info and rebuilds the screen; a blank number does nothing. An error
            // text from the service is shown and stops the load, and a missing response clears the
            // rows. In the finally block IsNotInit becomes true on every path past the blank
            // check, errors included.
            if (string.IsNullOrWhiteSpace(orderNo))
            {
                return;
            }
            try
            {
                LoadingWindowHelper.ShowLoading();
                var res = await _orderDetailsService.GetRefundOrderInfo(orderNo, IsLocalOrder);
                // The service returns a pair: Item2 is an error text and Item1 is the refund info.
                if (!string.IsNullOrEmpty(res.Item2))
                {
                    Toast.Show(res.Item2);
                    return;
                }

                _refundInfoResp = res.Item1;
                if (_refundInfoResp == null)
                {
                    DetailModels = new List<RefundProductDetailModel>();
                    Toast.ShowTwo("订单不存在");
                    return;
                }
                // This must run before ProcessPaymentFlows, which fills the payment lists and
                // may set IsShowTgTip and ReturnTgNum.
                ResetRefundState();

                // Discount details are keyed by ActivityNumber, keeping the first of any
                // duplicates. Products with a VerifyNo are grouped by it. Blank keys are left out
                // of both lookups.
                if (_refundInfoResp.ProdDetailArray != null && _refundInfoResp.ProdDetailArray.Any())
                {
                    // 创建以ActivityNumber为键的活动字典
                    var discDetailDict = _refundInfoResp.DiscDetailList
                        ?.Where(d => !string.IsNullOrWhiteSpace(d.ActivityNumber))
                        .GroupBy(d => d.ActivityNumber)
                        .ToDictionary(g => g.Key, g => g.First()) ?? new Dictionary<string, DiscDetail>();

                    // 创建以VerifyNo为键的商品列表字典
                    var prodDetailByVerifyNo = _refundInfoResp.ProdDetailArray
                        .Where(p => !string.IsNullOrWhiteSpace(p.VerifyNo))
                        .GroupBy(p => p.VerifyNo)
                        .ToDictionary(g => g.Key, g => g.ToList());

                    // One cash voucher discount anywhere in the order is enough to switch the
                    // whole screen into whole-order refund mode.
                    IsCashVoucherOrder = _refundInfoResp.DiscDetailList?.Any(d => d.ActivityType == CashVoucherActivityType) == true;

                    var detailModels = ProcessRefundDetails(discDetailDict, prodDetailByVerifyNo);


                    DetailModels = detailModels;


                    // 根据PayFlowList中的值显示支付方式
                    ProcessPaymentFlows(detailModels, discDetailDict);

                    // Sets the edge move flags for the loaded payments before ValueChangedMethod
                    // distributes the amounts.
                    ChangedMoneyMove();

                }
                ValueChangedMethod();

            }
            catch (Exception ex)
            {
                _logger.Error(ex, "查询退款单异常");
            }
            finally
            {
                IsNotInit = true;
                LoadingWindowHelper.CloseLoading();
            }
        }
        /// <summary>
        /// Clears flags, payment lists and group-buy figures left from any previous order. Setting
        /// IsNotInit to false keeps ValueChangedMethod from applying the cash voucher lock during
        /// this load. TotolAmount and TotalCount are recomputed by ValueChangedMethod at the end of
        /// the load.
        /// </summary>
        private void ResetRefundState()
        {
            IsShowTgTip = false;
            IsCashVoucherOrder = false;
            IsNotInit = false;
            MoneyDrags = new();
            TgMoneyDrags = new();
            TgTotolAmount = 0;
            NotTgTotolAmount = 0;
            NotTgTotalCount = 0;
            ReturnTgNum = 0;

        }

        /// <summary>
        /// Builds rows in two passes. First comes one voucher row for each refundable group-buy
        /// payment whose OutTradeNo matches products' VerifyNo. Then comes one row for each product
        /// without a VerifyNo. Products with a VerifyNo that no refundable group-buy payment
        /// matches get no row.
        /// </summary>
        private List<RefundProductDetailModel> ProcessRefundDetails(Dictionary<string, DiscDetail> discDetailDict, Dictionary<string, List<RefundProductDetail>> prodDetailByVerifyNo)
        {
            var detailModels = new List<RefundProductDetailModel>();

            // 处理带VerifyNo的商品（团购/套餐）
            if (_refundInfoResp.PayFlowList != null)
            {
                // 先处理所有带VerifyNo的支付流水对应的商品
                foreach (var payFlow in _refundInfoResp.PayFlowList.Where(x => x.PmSign.IsGroupBuy() && x.RefundableAmt.ToDecimal() > 0))
                {
                    // Payments whose code has no matching products are skipped, as are group-buy
                    // payments with no refundable amount left, because of the filter above.
                    if (prodDetailByVerifyNo.TryGetValue(payFlow.OutTradeNo ?? string.Empty, out var productDetailGroup) &&
                        productDetailGroup.Any())
                    {
                        // 使用第一个商品作为主商品
                        var firstProduct = productDetailGroup[0];

                        // The voucher row stands for one code: quantity 1, paid amount from the
                        // payment's PaidAmt, and CbProdOrderAmt from its refundable amount. It
                        // takes its tag and image from the first product, and its name from the
                        // matching discount's ActivityName when there is one.
                        var detail = new RefundProductDetailModel
                        {
                            ProductImgUrl = "pack://application:,,,/Cashier;component/images/Coupon/productcoupon.png",
                            CbRefundPaidAmount = payFlow.PaidAmt.ToDecimal(),
                            PaidAmount = payFlow.PaidAmt.ToDecimal(),
                            CbRefundQuantity = 1,
                            Quantity = 1,
                            SaleQuantity = 1,
                            ReturnNum = 1,
                            VerifyNo = payFlow.OutTradeNo,
                            CbProdOrderAmt = payFlow.RefundableAmt.ToDecimal(),
                            ProductTag = firstProduct.ProductTag,
                            GroupVoucherImg = _orderDetailsService.GetGroupVoucherImg(firstProduct.ProductTag),
                            IsShowGroupVoucherImg = true,
                            IsChecked = true
                        };

                        // 获取关联的优惠活动
                        if (discDetailDict.TryGetValue(payFlow.OutTradeNo, out var relatedDiscDetail) && relatedDiscDetail != null)
                        {
                            detail.ProductName = relatedDiscDetail.ActivityName;
                        }

                        // 添加所有关联的商品作为子项（如果是套餐）
                        foreach (var prodItem in productDetailGroup)
                        {
                            // Each product under the code becomes a child row that carries its own
                            // combo children. These child rows are what BuildRequeset sends for a
                            // voucher.
                            var childDetail = CreateRefundProductDetailFromProd(prodItem);

                            // 处理子商品
                            if (prodItem.ChildProducts.IsNotNullAndEmpty())
                            {
                                foreach (var childProd in prodItem.ChildProducts)
                                {
                                    childDetail.ComboChildProduct.Add(new RefundProductDetailModel
                                    {
                                        ParentId = prodItem.ProductId,
                                        ProductId = childProd.ProductId,
                                        ProductImgUrl = childProd.ProductImgUrl,
                                        ProductName = childProd.ProductName,
                                        ProductSaleNo = childProd.ProductSaleNo,
                                        Quantity = childProd.Quantity.ToDecimal(),
                                        SaleQuantity = childProd.SaleQuantity.ToDecimal(),
                                        UnitName = childProd.UnitName,
                                        ProductType = childProd.ProductType,
                                        IsChecked = true
                                    });
                                }
                            }

                            childDetail.IsExpand = childDetail.ComboChildProduct.IsNotNullAndEmpty();
                            detail.ComboChildProduct.Add(childDetail);
                        }

                        detail.IsExpand = detail.ComboChildProduct.IsNotNullAndEmpty();
                        detailModels.Add(detail);
                    }
                }
            }

            // 处理没有VerifyNo的普通商品
            foreach (var item in _refundInfoResp.ProdDetailArray)
            {
                if (string.IsNullOrEmpty(item.VerifyNo))
                {
                    // An ordinary row starts checked, with ReturnNum preset to the refundable
                    // quantity CbRefundQuantity.
                    var product = new RefundProductDetailModel
                    {
                        CbRefundPaidAmount = item.CbRefundPaidAmount.ToDecimal(),
                        PaidAmount = item.PaidAmount.ToDecimal(),
                        CbRefundQuantity = item.CbRefundQuantity.ToDecimal(),
                        ParentId = item.ParentId,
                        ProductId = item.ProductId,
                        ProductImgUrl = item.ProductImgUrl,
                        ProductName = item.ProductName,
                        ProductSaleNo = item.ProductSaleNo,
                        ProductType = item.ProductType,
                        Quantity = item.Quantity.ToDecimal(),
                        WeightWay = item.WeightWay.ToInt(),
                        SaleQuantity = item.SaleQuantity.ToDecimal(),
                        ReturnNum = item.CbRefundQuantity.ToDecimal(),
                        VerifyNo = item.VerifyNo,
                        ProductTag = item.ProductTag,
                        CbProdOrderAmt = item.CbProdOrderAmt.ToDecimal(),
                        GroupVoucherImg = _orderDetailsService.GetGroupVoucherImg(item.ProductTag),
                        IsShowGroupVoucherImg = !string.IsNullOrEmpty(item.VerifyNo),
                        IsChecked = true,

                    };

                    // 获取关联的优惠信息
                    if (_refundInfoResp.DiscDetailList.IsNotNullAndEmpty())
                    {
                        // Discounts are matched to the row by ProductSaleNo. ActivityType is
                        // copied only for the text values 10, 12 and 13, parsed to the same
                        // numbers; other values leave the item's default.
                        var discDetails = _refundInfoResp.DiscDetailList.Where(x => x.ProductSaleNo == item.ProductSaleNo).ToList();
                        foreach (var discDetail in discDetails)
                        {
                            var discountShowItem = new DiscountShowItem
                            {
                                ActivityName = discDetail.ActivityName,
                                DiscountRatio = discDetail.DiscountRatio,
                                LabelType = discDetail.LabelType
                            };

                            if (discDetail.ActivityType.IsNotNullAndEmpty())
                            {
                                if (discDetail.ActivityType == "10")
                                {
                                    discountShowItem.ActivityType = 10;
                                }
                                else if (discDetail.ActivityType == "12"
                                    || discDetail.ActivityType == "13")
                                {
                                    discountShowItem.ActivityType = discDetail.ActivityType.ToInt();
                                }
                            }

                            discountShowItem.SetActivityName();
                            product.DiscountShowList.Add(discountShowItem);
                        }

                        // 设置促销价标识
                        var requiredDiscounts = product.DiscountShowList.Where(a => a.LabelType.HasValue && a.LabelType > 20).ToList();
                        // A row counts as promotion-priced when any of its discounts has a
                        // LabelType above 20. Those discount names are joined with a full-width
                        // comma.
                        product.IsPromotionPrice = requiredDiscounts.Any();
                        product.PromotionName = string.Join("，", requiredDiscounts.Select(a => a.ActivityName));
                    }

                    // 添加子商品
                    if (item.ChildProducts.IsNotNullAndEmpty())
                    {
                        foreach (var childProd in item.ChildProducts)
                        {
                            product.ComboChildProduct.Add(new RefundProductDetailModel
                            {
                                ParentId = item.ProductId,
                                ProductId = childProd.ProductId,
                                ProductImgUrl = childProd.ProductImgUrl,
                                ProductName = childProd.ProductName,
                                ProductSaleNo = childProd.ProductSaleNo,
                                Quantity = childProd.Quantity.ToDecimal(),
                                SaleQuantity = childProd.SaleQuantity.ToDecimal(),
                                UnitName = childProd.UnitName,
                                ProductType = childProd.ProductType,
                                IsChecked = true
                            });
                        }
                    }

                    product.IsExpand = product.ComboChildProduct.IsNotNullAndEmpty();
                    detailModels.Add(product);
                }
            }

            return detailModels;
        }
        /// <summary>
        /// Splits refundable payment flows into two lists and skips flows with nothing left to
        /// refund. Ordinary flows each become one entry, numbered from 1 in flow order. Group-buy
        /// flows with the same activity name and PmSign are merged. Example: two 25.00 vouchers of
        /// one activity give Num 2, Amount 50.00 and codes "A,B".
        /// </summary>
        private void ProcessPaymentFlows(List<RefundProductDetailModel> detailModels, Dictionary<string, DiscDetail> discDetailDict)
        {
            if (_refundInfoResp.PayFlowList == null || !_refundInfoResp.PayFlowList.Any())
                return;

            List<MoneyDragModel> moneyDrags = new List<MoneyDragModel>();
            List<MoneyDragModel> tgMoneyDrags = new List<MoneyDragModel>();

            int moneyDragIndex = 1;
            int tgMoneyDragIndex = 1;

            foreach (var item in _refundInfoResp.PayFlowList)
            {
                if (item.RefundableAmt.ToDecimal() <= 0)
                    continue;

                // 处理团购支付方式
                if (item.PmSign.IsGroupBuy())
                {
                    IsShowTgTip = true;
                    discDetailDict.TryGetValue(item.OutTradeNo ?? string.Empty, out var discDetail);

                    // A flow whose code has no discount detail has a null name, so all such flows
                    // with the same PmSign merge into one entry.
                    var tgMoneyDrag = tgMoneyDrags.FirstOrDefault(a =>
                        a.Name == discDetail?.ActivityName &&
                        a.PmSign == item.PmSign);

                    if (tgMoneyDrag != null)
                    {
                        // 累加同一团购券的金额
                        tgMoneyDrag.Num += 1;
                        tgMoneyDrag.Amount += item.RefundableAmt.ToDecimal();
                        tgMoneyDrag.MaxAmount += item.RefundableAmt.ToDecimal();

                        // The flow number and the code are appended together, so position i in
                        // both comma lists refers to the same flow.
                        tgMoneyDrag.PayFlowNo = tgMoneyDrag.PayFlowNo + "," + item.PayFlowNo;
                        tgMoneyDrag.outTraceNo = tgMoneyDrag.outTraceNo + "," + item.OutTradeNo;
                    }
                    else
                    {
                        // 创建新的团购支付明细
                        tgMoneyDrags.Add(new MoneyDragModel
                        {
                            No = tgMoneyDragIndex,
                            PmSign = item.PmSign,
                            PayFlowNo = item.PayFlowNo,
                            Name = discDetail?.ActivityName,
                            Amount = item.RefundableAmt.ToDecimal(),
                            MaxAmount = item.RefundableAmt.ToDecimal(),
                            PayType = item.PayType,
                            GroupVoucherImg = _orderDetailsService.GetGroupVoucherSmallImg(item.PmSign),
                            Num = 1,
                            outTraceNo = item.OutTradeNo
                        });
                        tgMoneyDragIndex++;
                    }
                }
                else  // 处理非团购支付方式
                {
                    moneyDrags.Add(new MoneyDragModel
                    {
                        No = moneyDragIndex,
                        PmSign = item.PmSign,
                        PayFlowNo = item.PayFlowNo,
                        Name = item.PayName,
                        Amount = item.RefundableAmt.ToDecimal(),
                        MaxAmount = item.RefundableAmt.ToDecimal(),
                        PayType = item.PayType
                    });
                    moneyDragIndex++;
                }
            }

            // 计算返回的团购券数量
            if (IsShowTgTip)
            {
                // Counts the distinct non-empty OutTradeNo values across all payment flows,
                // including ordinary and fully refunded ones.
                ReturnTgNum = _refundInfoResp.PayFlowList
                    .Select(p => p.OutTradeNo)
                    .Where(n => !string.IsNullOrEmpty(n))
                    .Distinct()
                    .Count();
            }

            // 分配支付金额到两个集合
            MoneyDrags = moneyDrags;
            // TgTotolAmount is set only here and in ResetRefundState. The ordinary total set next
            // is overwritten by ValueChangedMethod after distribution.
            TgMoneyDrags = tgMoneyDrags;

            // 计算团购总金额和非团购总金额
            TgTotolAmount = tgMoneyDrags.Sum(a => a.Amount);
            NotTgTotolAmount = moneyDrags.Sum(a => a.Amount);
        }
        // 辅助方法：从RefundProductDetail创建RefundProductDetailModel
        private RefundProductDetailModel CreateRefundProductDetailFromProd(RefundProductDetail prodDetail)
        {
            // Copies one product line into a checked row with ReturnNum preset to
            // CbRefundQuantity. It is only called for products grouped by VerifyNo, so
            // IsShowGroupVoucherImg comes out true.
            return new RefundProductDetailModel
            {
                CbRefundPaidAmount = prodDetail.CbRefundPaidAmount.ToDecimal(),
                PaidAmount = prodDetail.PaidAmount.ToDecimal(),
                CbRefundQuantity = prodDetail.CbRefundQuantity.ToDecimal(),
                ParentId = prodDetail.ParentId,
                ProductId = prodDetail.ProductId,
                ProductImgUrl = prodDetail.ProductImgUrl,
                ProductName = prodDetail.ProductName,
                ProductSaleNo = prodDetail.ProductSaleNo,
                ProductType = prodDetail.ProductType,
                Quantity = prodDetail.Quantity.ToDecimal(),
                WeightWay = prodDetail.WeightWay.ToInt(),
                SaleQuantity = prodDetail.SaleQuantity.ToDecimal(),
                ReturnNum = prodDetail.CbRefundQuantity.ToDecimal(),
                VerifyNo = prodDetail.VerifyNo,
                ProductTag = prodDetail.ProductTag,
                CbProdOrderAmt = prodDetail.CbProdOrderAmt.ToDecimal(),
                GroupVoucherImg = _orderDetailsService.GetGroupVoucherImg(prodDetail.ProductTag),
                IsShowGroupVoucherImg = !string.IsNullOrEmpty(prodDetail.VerifyNo),
                IsChecked = true
            };
        }

        /// <summary>
        /// 移动金额显示顺序
        /// </summary>
        private void ChangedMoneyMove()
        {
            // Only the edge flags are cleared here. Flags inside the list are turned on by the
            // move methods. With a single payment, both Up and Down are off on it.
            if (MoneyDrags != null && MoneyDrags.Count > 0)
            {
                MoneyDrags[0].IsEnableUp = false;
                MoneyDrags.Last().IsEnableDown = false;
            }
        }
        #endregion

        public void Dispose()
        {
            // Publishes the close-control message, drops the loaded response and clears both lists
            // in place. Later reads of MoneyDrags or DetailModels therefore find empty lists
            // rather than null.
            _eventAggregator.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.CloseCOntrol));
            _refundInfoResp = null;
            MoneyDrags?.Clear();
            DetailModels?.Clear();
            GC.Collect();
        }
    }
}
