/*
 * Wraps the order data transfer object with the state that the take-order list, card and detail
 * screens bind to: derived flags, display strings, time captions, amounts, food lists, operation
 * buttons and two commands. Computed properties such as IsThirdOrder, IsTakeout, TakeNoStr,
 * FoodNum and the TimeDesc family read base fields like OrderChannel, FoodType, ReservationType,
 * EstimateArrivalTime and OrderStatus on every access, so they follow whatever the base object
 * holds at that moment. Stored properties are filled by callers and use equality-guarded setters,
 * with change notification woven in by the PropertyChanged attribute. The smaller classes after it
 * are plain data holders for tags, buttons, print options and reminder entries.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Windows;
using Newtonsoft.Json;
using Order.Core.Enums;
using Order.Core.Models.TakeOrder;
using Order.Main.Business;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using PropertyChanged;
using Cashier.Common.Util;
using Toast = Cashier.Common.Toast.Toast;
using TemplatePrintType = Printer.Core.Enums.TemplatePrintType;

namespace Order.Main.Models.TakeOrder
{
    /// <summary>
    /// 接单模块实体
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class TakeOrderItem : OrderTakeViewEntityDto
    {
        /// <summary>
        /// 是否已选中
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// Stored selection flag with no link to other members; assigning the value it already
        /// holds returns before the write.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected == value)
                {
                    return;
                }
                isSelected = value;
            }
        }

        /// <summary>
        /// 第三方订单（渠道 1、3、4、6）
        /// </summary>
        public bool IsThirdOrder
        {
            get
            {
                // Only channel values 1, 3, 4 and 6 count as third-party; for example channel 2 or
                // 5 returns false. TakeNoStr reads this flag to decide whether to prefix the take
                // number.
                return OrderChannel == 1 || OrderChannel == 3 || OrderChannel == 4 || OrderChannel == 6;
            }
        }

        /// <summary>
        /// 是否是外卖订单 外带或配送
        /// </summary>
        public bool IsTakeout
        {
            get
            {
                // True only for Delivery or Pickup food types; dine-in and any other value give
                // false. This flag picks the takeout branch in every TimeDesc property and makes
                // OrderNoStr use ChannelOrderNo instead of OrderNo.
                return FoodType == (int)global::Cashier.Common.Enums.FoodType.Delivery || FoodType == (int)global::Cashier.Common.Enums.FoodType.Pickup;
            }
        }

        /// <summary>
        /// 订单图标
        /// </summary>
        public string OrderIcon => OrderFieldHandle.GetOrderIcon(OrderChannel);

        /// <summary>
        /// 外面展示的取单号为有标识
        /// </summary>
        public string TakeNoStr
        {
            get
            {
                // Third-party orders get a hash prefix, so TakeNo "12" on channel 3 shows "#12";
                // on other channels TakeNo is returned unchanged, including null.
                if (IsThirdOrder)
                {
                    return $"#{TakeNo}";
                }
                return TakeNo;
            }
        }

        /// <summary>
        /// 状态描述 用于接单 订单详情页面
        /// </summary>
        public string StatusDesc => GetStatusDesc();

        /// <summary>
        /// 商品数量
        /// </summary>
        public int FoodNum
        {
            get
            {
                // Recomputed on each read from SubFoodItems, counting only items whose
                // RefundStatus is 0. A weighed item adds 1 whatever its quantity, and the rest add
                // Quantity converted to int. For example, a weighed item of 1.5 plus an item of
                // quantity 3 gives 4.
                return SubFoodItems.Where(x => x.RefundStatus == 0).Sum(item => item.IsWeigh ? 1 : item.Quantity.ToInt());
            }
        }

        /// <summary>
        /// 订单商品数量
        /// </summary>
        private int productNum;

        /// <summary>
        /// Stored count set by callers; it is not derived from SubFoodItems, so it can differ from
        /// FoodNum unless the caller keeps them in step.
        /// </summary>
        public int ProductNum
        {
            get { return productNum; }
            set
            {
                if (productNum == value)
                {
                    return;
                }
                productNum = value;
            }
        }

        /// <summary>
        /// 退货商品数量(仅详情页面用，订单记录列表用，需额外根据订单SubFoods.RefundNum计算)
        /// </summary>
        private int refundProductNum;

        /// <summary>
        /// Stored value only; nothing in this class fills or recomputes it from the food lists.
        /// </summary>
        public int RefundProductNum
        {
            get { return refundProductNum; }
            set
            {
                if (refundProductNum == value)
                {
                    return;
                }
                refundProductNum = value;
            }
        }

        /// <summary>
        /// 商品详情 用于接单 订单详情页面
        /// </summary>
        public string ProductDesc => string.Join("、", SubFoodItems.Select(x => $"{x.Name}x{x.Quantity.ToDecimal(0.0M).ToString("0.##")}"));

        /// <summary>
        /// 是否低门店收入订单（超配送限制金额）
        /// </summary>
        private bool isLowIncome;

        /// <summary>
        /// 是否低门店收入订单
        /// </summary>
        public bool IsLowIncome
        {
            // Stored flag set from outside; this class applies no threshold to compute it.
            get { return isLowIncome; }
            set
            {
                if (isLowIncome == value)
                {
                    return;
                }
                isLowIncome = value;
            }
        }

        /// <summary>
        /// 是否催单
        /// </summary>
        private bool isUrgeOrder;

        /// <summary>
        /// 是否催单
        /// </summary>
        public bool IsUrgeOrder
        {
            // Stored flag; nothing in this class sets it from order data.
            get { return isUrgeOrder; }
            set
            {
                if (isUrgeOrder == value)
                {
                    return;
                }
                isUrgeOrder = value;
            }
        }

        /// <summary>
        /// 是否开票
        /// </summary>
        private bool needInvoice;

        /// <summary>
        /// 是否开票
        /// </summary>
        public bool NeedInvoice
        {
            // Stored flag; InvoiceInfo is a separate field and is not checked against this one.
            get { return needInvoice; }
            set
            {
                if (needInvoice == value)
                {
                    return;
                }
                needInvoice = value;
            }
        }

        /// <summary>
        /// 立即 标签
        /// </summary>
        public bool IsImmediatelyTag => FoodType == (int)global::Cashier.Common.Enums.FoodType.Delivery && ReservationType == (int)global::Order.Core.Enums.ReservationType.立即送达;

        /// <summary>
        /// 预约 标签
        /// </summary>
        public bool IsBookingTag => ReservationType == (int)global::Order.Core.Enums.ReservationType.预定单;

        /// <summary>
        /// 订单收货人姓名
        /// </summary>
        private string recipientName;

        /// <summary>
        /// 订单收货人姓名
        /// </summary>
        public string RecipientName
        {
            get
            {
                return recipientName;
            }
            set
            {
                // Ordinal comparison is exact and case-sensitive, and two nulls are equal, so
                // assigning null again returns early.
                if (String.Equals(recipientName, value, StringComparison.Ordinal))
                {
                    return;
                }
                recipientName = value;
            }
        }

        /// <summary>
        /// 收货人电话
        /// </summary>
        private string recipientPhone;

        /// <summary>
        /// 收货人电话
        /// </summary>
        public string RecipientPhone
        {
            get
            {
                return recipientPhone;
            }
            set
            {
                if (String.Equals(recipientPhone, value, StringComparison.Ordinal))
                {
                    return;
                }
                recipientPhone = value;
            }
        }

        /// <summary>
        /// RecipientPhone的脱敏版
        /// </summary>
        private string recipientPhoneDesensitization;
        /// <summary>
        /// RecipientPhone的脱敏版
        /// </summary>
        public string RecipientPhoneDesensitization
        {
            // Kept separate from RecipientPhone; setting either one leaves the other unchanged, so
            // callers must fill both.
            get
            {
                return recipientPhoneDesensitization;
            }
            set
            {
                if (String.Equals(recipientPhoneDesensitization, value, StringComparison.Ordinal))
                {
                    return;
                }
                recipientPhoneDesensitization = value;
            }
        }

        /// <summary>
        /// 配送地址
        /// </summary>
        private string recipientAddress;

        /// <summary>
        /// 配送地址
        /// </summary>
        public string RecipientAddress
        {
            get
            {
                return recipientAddress;
            }
            set
            {
                if (String.Equals(recipientAddress, value, StringComparison.Ordinal))
                {
                    return;
                }
                recipientAddress = value;
            }
        }

        /// <summary>
        /// 发票信息描述(发票抬头+发票编号或税号)
        /// </summary>
        private string invoiceInfo;

        /// <summary>
        /// 发票信息描述(发票抬头+发票编号或税号)
        /// </summary>
        public string InvoiceInfo
        {
            get
            {
                return invoiceInfo;
            }
            set
            {
                if (String.Equals(invoiceInfo, value, StringComparison.Ordinal))
                {
                    return;
                }
                invoiceInfo = value;
            }
        }


        /// <summary>
        /// 备注描述 详情页面新增备注字段 区别：Memo备注字段只会让收银点击确认改单才生效
        /// </summary>
        private string detailMemo;

        /// <summary>
        /// 备注(基于商品)
        /// </summary>
        public string DetailMemo
        {
            get
            {
                return detailMemo;
            }
            set
            {
                if (String.Equals(detailMemo, value, StringComparison.Ordinal))
                {
                    return;
                }
                detailMemo = value;
            }
        }

        /// <summary>
        /// 接单单卡描述(24|45, 2022-03-10期望送达时间是两者取最大值：预计送达时间90|40;正向时间45=预期备餐时间5+骑手揽货35+配送时间5,备货完成时间是24)
        /// </summary>
        public List<CyMessagePart> TimeDescCard
        {
            get
            {
                // Takeout orders get the card-mode caption, with the self-pick suffix when
                // FoodType is Pickup. All other orders go through CreateDineInTimeInfoDesc. A new
                // list is built on every read.
                if (IsTakeout)
                {
                    return CreateThirdTimeInfo(TakeOrderTimeEnum.OrderCard, ReservationType, EstimateArrivalTime, FoodType == (int)global::Cashier.Common.Enums.FoodType.Pickup);

                }
                return CreateDineInTimeInfoDesc(ProdCplTime, OrderTime);
            }
        }

        /// <summary>
        /// 接单详情页面预计送达|备货完成时间（2022-03-10）
        /// </summary>
        public List<CyMessagePart> TimeDescCardDetail
        {
            get
            {
                if (IsTakeout)
                {
                    // Same split as TimeDescCard but in detail-card mode; the dine-in branch
                    // passes isBigFont as true.
                    return CreateThirdTimeInfo(TakeOrderTimeEnum.OrderDetailCard, ReservationType, EstimateArrivalTime, FoodType == (int)global::Cashier.Common.Enums.FoodType.Pickup);
                }
                return CreateDineInTimeInfoDesc(ProdCplTime, OrderTime, true);
            }
        }

        /// <summary>
        /// 备餐时间|预计抢单备货时间(2022-03-10)
        /// </summary>
        public List<CyMessagePart> TimeDescList
        {
            get
            {
                if (IsTakeout)
                {
                    // List-mode caption: uses the short date format with the "前送达" suffix unless
                    // the order is a pickup order.
                    return CreateThirdTimeInfo(TakeOrderTimeEnum.OrderList, ReservationType, EstimateArrivalTime, FoodType == (int)global::Cashier.Common.Enums.FoodType.Pickup);
                }
                return CreateDineInTimeInfoDesc(ProdCplTime, OrderTime);
            }
        }

        /// <summary>
        /// 详情页列表可能会用到，暂时仅作数据存储（2022-03-10）
        /// </summary>
        public List<CyMessagePart> TimeDescListDetail
        {
            get
            {
                if (IsTakeout)
                {
                    // List-detail mode uses the detailed date format with the plain "前" suffix,
                    // unless pickup overrides it.
                    return CreateThirdTimeInfo(TakeOrderTimeEnum.OrderListDetail, ReservationType, EstimateArrivalTime, FoodType == (int)global::Cashier.Common.Enums.FoodType.Pickup);
                }
                return CreateDineInTimeInfoDesc(ProdCplTime, OrderTime);
            }
        }

        /// <summary>
        ///  打包顾客实付金额 字段依据 InStorePackagePaidAmt
        /// </summary>
        private decimal packagePaidAmt;

        /// <summary>
        /// 打包顾客实付金额 字段依据 InStorePackagePaidAmt
        /// </summary>
        public decimal PackagePaidAmt
        {
            get
            {
                return packagePaidAmt;
            }
            set
            {
                // decimal.Equals compares numeric value and ignores scale, so assigning 1.00 over
                // a stored 1.0 returns early and keeps the old scale.
                if (decimal.Equals(packagePaidAmt, value))
                {
                    return;
                }
                packagePaidAmt = value;
            }
        }

        /// <summary>
        /// 配送运费（第三方打包顾客包装费）
        /// </summary>
        private decimal deliveryPaidAmt;

        /// <summary>
        /// 配送运费（第三方打包顾客包装费）
        /// </summary>
        public decimal DeliveryPaidAmt
        {
            get
            {
                return deliveryPaidAmt;
            }
            set
            {
                if (decimal.Equals(deliveryPaidAmt, value))
                {
                    return;
                }
                deliveryPaidAmt = value;
            }
        }

        /// <summary>
        /// Starts as an empty list, so FoodNum and ProductDesc can enumerate it on a newly created
        /// item before any data is assigned.
        /// </summary>
        private List<TakeOrderFoodItem> subFoodItems = new List<TakeOrderFoodItem>();

        /// <summary>
        /// 订单下子单列表数据(售完、称重、加料 均已合并),已退货的商品不再显示
        /// </summary>
        public List<TakeOrderFoodItem> SubFoodItems
        {
            get { return subFoodItems; }
            set
            {
                // Equals here compares list references, so assigning a different list with the
                // same contents still replaces it. Changes made inside the current list do not
                // pass through this setter.
                if (Equals(subFoodItems, value))
                {
                    return;
                }
                subFoodItems = value;
            }
        }

        /// <summary>
        /// 订单商品详情列表详情页面使用(退货的依然显示)
        /// </summary>
        private List<DetailFoodItem> detailFoodItems = new List<DetailFoodItem>();

        /// <summary>
        /// 订单商品详情列表详情页面使用(退货的依然显示)
        /// </summary>
        public List<DetailFoodItem> DetailFoodItems
        {
            get { return detailFoodItems; }
            set
            {
                if (Equals(detailFoodItems, value))
                {
                    return;
                }
                detailFoodItems = value;
            }
        }

        /// <summary>
        /// 订单已退商品详情列表详情页面使用
        /// </summary>
        private List<DetailFoodItem> refundDetailFoodItems = new List<DetailFoodItem>();

        /// <summary>
        /// 订单已退商品详情列表详情页面使用
        /// </summary>
        public List<DetailFoodItem> RefundDetailFoodItems
        {
            get { return refundDetailFoodItems; }
            set
            {
                if (Equals(refundDetailFoodItems, value))
                {
                    return;
                }
                refundDetailFoodItems = value;
            }
        }

        /// <summary>
        ///  顾客实付金额 字段依据 Channel InStorePaidAmt
        /// </summary>
        private decimal paidAmt;

        /// <summary>
        /// 顾客实付金额 字段依据 Channel InStorePaidAmt
        /// </summary>
        public decimal PaidAmt
        {
            get
            {
                return paidAmt;
            }
            set
            {
                if (decimal.Equals(paidAmt, value))
                {
                    return;
                }
                paidAmt = value;
            }
        }

        /// <summary>
        /// 门店减免 字段依据 Channel InStoreDiscStoreAmt
        /// </summary>
        private decimal? discStoreAmt;

        /// <summary>
        /// 门店减免 字段依据 Channel InStoreDiscStoreAmt
        /// </summary>
        public decimal? DiscStoreAmt
        {
            get
            {
                return discStoreAmt;
            }
            set
            {
                // Boxed nullable decimals compare by value here: null equals null, and 5 equals
                // 5.00, so either case returns early.
                if (Equals(discStoreAmt, value)) { return; }
                discStoreAmt = value;
            }
        }

        /// <summary>
        /// 退款金额（退款后）
        /// </summary>
        private decimal refundPaidAmt;

        /// <summary>
        /// 退款金额（退款后）
        /// </summary>
        public decimal RefundPaidAmt
        {
            get
            {
                return refundPaidAmt;
            }
            set
            {
                if (decimal.Equals(refundPaidAmt, value))
                {
                    return;
                }
                refundPaidAmt = value;
            }
        }

        /// <summary>
        /// 退款入账金额（退款后）
        /// </summary>
        private decimal refundReceiveAmt;

        /// <summary>
        /// 退款入账金额（退款后）
        /// </summary>
        public decimal RefundReceiveAmt
        {
            get
            {
                return refundReceiveAmt;
            }
            set
            {
                if (decimal.Equals(refundReceiveAmt, value))
                {
                    return;
                }
                refundReceiveAmt = value;
            }
        }

        /// <summary>
        /// 订单金额
        /// </summary>
        private string amtStr;

        /// <summary>
        /// 订单金额
        /// </summary>
        public string AmtStr
        {
            get
            {
                return amtStr;
            }
            set
            {
                if (String.Equals(amtStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                amtStr = value;
            }
        }

        /// <summary>
        /// 折扣金额
        /// </summary>
        private string discStoreAmtStr;

        /// <summary>
        /// 折扣金额
        /// </summary>
        public string DiscStoreAmtStr
        {
            get
            {
                return discStoreAmtStr;
            }
            set
            {
                if (String.Equals(discStoreAmtStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                discStoreAmtStr = value;
            }
        }

        /// <summary>
        /// 服务费
        /// </summary>
        private string serviceAmtStr;

        /// <summary>
        /// 服务费
        /// </summary>
        public string ServiceAmtStr
        {
            get
            {
                return serviceAmtStr;
            }
            set
            {
                if (String.Equals(serviceAmtStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                serviceAmtStr = value;
            }
        }

        /// <summary>
        /// 顾客实付金额
        /// </summary>
        private string paidAmtStr;

        /// <summary>
        /// 顾客实付金额
        /// </summary>
        public string PaidAmtStr
        {
            get
            {
                return paidAmtStr;
            }
            set
            {
                if (String.Equals(paidAmtStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                paidAmtStr = value;
            }
        }

        /// <summary>
        /// 预计收入
        /// </summary>
        private string estimateAmtStr;

        /// <summary>
        /// 预计收入
        /// </summary>
        public string EstimateAmtStr
        {
            get
            {
                return estimateAmtStr;
            }
            set
            {
                if (String.Equals(estimateAmtStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                estimateAmtStr = value;
            }
        }

        /// <summary>
        /// 退款入账金额
        /// </summary>
        private string refundAmtStr;

        /// <summary>
        /// 退款入账金额
        /// </summary>
        public string RefundAmtStr
        {
            get
            {
                return refundAmtStr;
            }
            set
            {
                if (String.Equals(refundAmtStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                refundAmtStr = value;
            }
        }

        /// <summary>
        /// 是否显示门店减免
        /// </summary>
        public bool IsShowDiscStoreAmt => DiscStoreAmt != null && DiscStoreAmt > 0;

        /// <summary>
        /// Stored display text for the payment mode; it is independent of FlowItems.
        /// </summary>
        private string payWayStr;
        /// <summary>
        /// 支付方式: 单笔/多笔
        /// </summary>
        public string PayWayStr
        {
            get { return payWayStr; }
            set
            {
                if (String.Equals(payWayStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                payWayStr = value;
            }
        }

        /// <summary>
        /// 多笔支付信息
        /// </summary>
        private List<TakeOrderFlowItem> flowItems;

        /// <summary>
        /// 多笔支付信息
        /// </summary>
        public List<TakeOrderFlowItem> FlowItems
        {
            get { return flowItems; }
            set
            {
                if (Equals(flowItems, value))
                {
                    return;
                }
                flowItems = value;
            }
        }

        /// <summary>
        /// 是否多笔流水
        /// </summary>
        public bool IsMutilFlows=> FlowItems != null && FlowItems.Count > 0;

        /// <summary>
        /// Holds the discount lines; IsMutilDiscs is a separate stored flag and is not derived from
        /// this list's count, unlike IsMutilFlows, which reads FlowItems.
        /// </summary>
        private List<DiscAmtListItem> discItems;

        /// <summary>
        /// 多个优惠信息
        /// </summary>
        public List<DiscAmtListItem> DiscItems
        {
            get { return discItems; }
            set
            {
                if (Equals(discItems, value))
                {
                    return;
                }
                discItems = value;
            }
        }

        /// <summary>
        /// 是否多个优惠
        /// </summary>
        private bool isMutilDiscs;
        /// <summary>
        /// 是否多个优惠
        /// </summary>
        public bool IsMutilDiscs
        {
            // Must be set by the caller to match DiscItems, because nothing here computes it.
            get
            {
                return isMutilDiscs;
            }
            set
            {
                if (isMutilDiscs == value)
                {
                    return;
                }
                isMutilDiscs = value;
            }
        }

        /// <summary>
        /// 外部交易编号/订单号(后端逻辑：有则取，没有用内部单号)
        /// </summary>
        private string outTraceNo;

        /// <summary>
        /// 外部交易编号/订单号(后端逻辑：有则取，没有用内部单号)
        /// </summary>
        public string OutTraceNo
        {
            get { return outTraceNo; }
            set
            {
                if (string.Equals(outTraceNo, value, StringComparison.Ordinal))
                {
                    return;
                }
                outTraceNo = value;
            }
        }

        /// <summary>
        /// 订单编号（备用）
        /// </summary>
        public string OrderNoStr => IsTakeout ? ChannelOrderNo ?? "" : OrderNo;

        /// <summary>
        /// 收银员工姓名
        /// </summary>
        private string cashierName;

        /// <summary>
        /// 收银员工姓名
        /// </summary>
        public string CashierName
        {
            get
            {
                return cashierName;
            }
            set
            {
                if (String.Equals(cashierName, value, StringComparison.Ordinal))
                {
                    return;
                }
                cashierName = value;
            }
        }

        /// <summary>
        /// 支付完成时间（已支付为下单时间）
        /// </summary>
        private string payTime;

        /// <summary>
        /// 支付完成时间（已支付为下单时间）
        /// </summary>
        public string PayTime
        {
            get { return payTime; }
            set
            {
                if (String.Equals(payTime, value, StringComparison.Ordinal))
                {
                    return;
                }
                payTime = value;
            }
        }
        /// <summary>
        /// Starts as an empty ObservableCollection, so bound views see buttons as they are added or
        /// removed without replacing the collection.
        /// </summary>
        private ObservableCollection<TakeOrderOperateButton> buttons = new ObservableCollection<TakeOrderOperateButton>();

        /// <summary>
        /// 按钮集合
        /// </summary>
        public ObservableCollection<TakeOrderOperateButton> Buttons
        {
            get { return buttons; }
            set
            {
                if (Equals(buttons, value))
                {
                    return;
                }
                buttons = value;
            }
        }

        /// <summary>
        /// Separate from Buttons, so the detail page can show a different set of operations for the
        /// same order.
        /// </summary>
        private ObservableCollection<TakeOrderOperateButton> detailButtons = new ObservableCollection<TakeOrderOperateButton>();

        /// <summary>
        /// 详情页面按钮集合
        /// </summary>
        public ObservableCollection<TakeOrderOperateButton> DetailButtons
        {
            get { return detailButtons; }
            set
            {
                if (Equals(detailButtons, value))
                {
                    return;
                }
                detailButtons = value;
            }
        }

        /// <summary>
        /// 复制订单号
        /// </summary>
        public ICommand CopyOrderNoCmd
        {
            get
            {
                // Each read creates a new command. Its parameter is the string passed from the
                // binding, which is copied to the clipboard before the toast appears.
                return new DelegateCommand<string>(no =>
                {
                    ClipboardHelper.Copy(no);
                    Toast.ShowTwo("复制成功");
                });
            }
        }

        /// <summary>
        /// 查看实付金额
        /// </summary>
        public ICommand OpenPaidAmtCmd
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // The shown total is PaidAmt plus RefundPaidAmt; the order amount is inserted
                    // as AmtStr text, and discount and refund are shown as absolute values, with a
                    // null discount shown as 0. For example, PaidAmt 80, RefundPaidAmt 0,
                    // discStoreAmt -5 and AmtStr "¥85" produce "顾客实付¥80 = 订单金额¥85 - 优惠金额¥5 -
                    // 退款金额¥0".
                    string content = $"顾客实付¥{PaidAmt + RefundPaidAmt} = 订单金额{AmtStr} - 优惠金额¥{Math.Abs(discStoreAmt.GetValueOrDefault())} - 退款金额¥{Math.Abs(refundPaidAmt)}";
                    // Shows a single-button message box with the formula text in the grey color.
                    CyMessageBox.Show("顾客实付", CyMessageBoxButton.OK, "我知道了",
                        new CyMessagePart
                        {
                            Text = content,
                            Color = CustomBrushes.Color666
                        });
                });
            }
        }

        /// <summary>
        /// 获取状态描述
        /// </summary>
        private string GetStatusDesc()
        {
            var statusDesc = string.Empty;
            // A missing status returns an empty string rather than "其他", so the screen can show
            // nothing for it.
            if (OrderStatus == null)
            {
                return statusDesc;
            }

            switch (OrderStatus)
            {
                case (int)OrderTakeStatus.WaitTake:
                    statusDesc = "待接单";
                    break;
                case (int)OrderTakeStatus.WaitPrep: //待备货(备货前)
                    statusDesc = "待备货";
                    break;
                case (int)OrderTakeStatus.WaitSend: //待配送(备货完成)
                    // The WaitSend status text depends on FoodType: Delivery gives "待配送", Pickup
                    // gives "待自提", and any other type such as dine-in falls back to "待备货", the
                    // same text as WaitPrep.
                    statusDesc = FoodType == (int)global::Cashier.Common.Enums.FoodType.Delivery ? "待配送" :
                        FoodType == (int)global::Cashier.Common.Enums.FoodType.Pickup ? "待自提" : "待备货";
                    break;
                case (int)OrderTakeStatus.COMPLETED:
                    statusDesc = "已完成";
                    break;
                case (int)OrderTakeStatus.Canceled:
                    statusDesc = "已取消";
                    break;
                case (int)OrderTakeStatus.Dispatched:
                    statusDesc = "配送中";
                    break;
                // Any status value not listed above, including values added to the enum later,
                // maps to "其他".
                default:
                    statusDesc = "其他";
                    break;
            }
            return statusDesc;
        }

        /// <summary>
        /// 生成外卖卡片头展示文案(重点)(替换掉 OrderCardTimeDescHandler)
        /// </summary>
        private List<CyMessagePart> CreateThirdTimeInfo(TakeOrderTimeEnum timeEnum, int reservationType, string estimateArrivalTime, bool isSelfPick)
        {
            // A null or empty estimated arrival time returns an empty list, so no formatting is
            // tried and the caption is left blank.
            if (string.IsNullOrEmpty(estimateArrivalTime))
            {
                return new List<CyMessagePart>();
            }
            var formatTime = string.Empty;
            var endingDesc = string.Empty;
            // The mode selects the date formatter and the suffix. OrderCard uses the short format
            // and "前送达" for reservation orders, or "前" otherwise. OrderDetailCard uses the
            // detailed format with "前送达". OrderList uses the short format with "前送达".
            // OrderListDetail uses the detailed format with "前". A mode not listed leaves both
            // strings empty.
            switch (timeEnum)
            {
                case TakeOrderTimeEnum.OrderCard:
                    formatTime = DateTimeUtil.FormatTodayOrOtherDay(estimateArrivalTime);
                    endingDesc = reservationType == (int)global::Order.Core.Enums.ReservationType.预定单 ? "前送达" : "前";
                    break;
                case TakeOrderTimeEnum.OrderDetailCard:
                    formatTime = DateTimeUtil.FormatTodayOrOtherDayDetail(estimateArrivalTime);
                    endingDesc = "前送达";
                    break;
                case TakeOrderTimeEnum.OrderList:
                    formatTime = DateTimeUtil.FormatTodayOrOtherDay(estimateArrivalTime);
                    endingDesc = "前送达";
                    break;
                case TakeOrderTimeEnum.OrderListDetail:
                    formatTime = DateTimeUtil.FormatTodayOrOtherDayDetail(estimateArrivalTime);
                    endingDesc = "前";
                    break;
            }
            // Pickup replaces the suffix in every mode, including reservation cards, while the
            // date format still follows the mode chosen above.
            if (isSelfPick)
            {
                endingDesc = "前自提";
            }

            // The formatted time and the suffix are passed together, so the caption is built in
            // one place for all four modes.
            return OrderFieldHandle.BuildMessageContent(formatTime, endingDesc);
        }

        /// <summary>
        /// 堂食时间
        /// </summary>
        public static List<CyMessagePart> CreateDineInTimeInfoDesc(string prodCplTime,string orderTime, bool isBigFont = false)
        {
            // Returns a new empty list for any arguments, so dine-in orders currently show no time
            // parts in any of the TimeDesc properties.
            return new List<CyMessagePart>();
        }
    }

    /// <summary>
    /// Plain data for one tag or label: its text, colors, owning order number and status, and
    /// whether it is styled as the main button. TakeOrderOperateButton extends it.
    /// </summary>
    public class TakeOrderTagLabel
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 订单状态
        /// </summary>
        public int? OrderStatus { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 背景色
        /// </summary>
        public Brush Background { get; set; }
        /// <summary>
        /// 字体色
        /// </summary>
        public Brush Foreground { get; set; }
        /// <summary>
        /// 边框色
        /// </summary>
        public Brush BorderBrush { get; set; }
        /// <summary>
        /// 按钮是否主按钮
        /// </summary>
        public bool IsMainButton { get; set; }
    }

    /// <summary>
    /// Adds to the label a command to run, a flag marking it as a print button, and the print
    /// options listed under it.
    /// </summary>
    public class TakeOrderOperateButton : TakeOrderTagLabel
    {
        /// <summary>
        /// 是否打印
        /// </summary>
        public bool IsPrintButton { get; set; }
        /// <summary>
        /// 操作命令
        /// </summary>
        public ICommand OperateCommand { get; set; }
        /// <summary>
        /// 打印类型
        /// </summary>
        public List<PrintTypeItem> PrintTypeItems { get; set; }
    }

    /// <summary>
    /// One print option under a button: its text, command, template type, whether it can be
    /// clicked, and the message shown when printing is not possible.
    /// </summary>
    public class PrintTypeItem
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 状态打印更文案
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 操作命令
        /// </summary>
        public ICommand OperateCommand { get; set; }
        /// <summary>
        /// 打印类型
        /// </summary>
        public TemplatePrintType Type { get; set; }
        /// <summary>
        /// 是否开启按钮交互
        /// </summary>
        public bool Enable { get; set; }
        /// <summary>
        /// 打印提示
        /// </summary>
        public string ErrorMsg { get; set; }
        /// <summary>
        /// 订单状态
        /// </summary>
        public int? OrderStatus { get; set; }
    }

    /// <summary>
    /// Data for one reminder entry; the dates and the IsRemind flag are held as strings rather than
    /// parsed types.
    /// </summary>
    public class TakeRemindModel
    {
        /// <summary>
        /// 每一提醒时间项数据
        /// </summary>
        public string ExpiringDate { get; set; }

        /// <summary>
        /// 每一提醒时间项数据是否弹出
        /// </summary>
        public string IsRemind { get; set; }

        /// <summary>
        /// 设置时间
        /// </summary>
        public string SetDateTime { get; set; }

        public string PosNo { get; set; }

        /// <summary>
        /// Nullable, so an entry can exist with no store set.
        /// </summary>
        public long? StoreId { get; set; }

        
    }
}
