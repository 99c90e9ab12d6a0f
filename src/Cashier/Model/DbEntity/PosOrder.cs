/*
 * PosOrder holds the header of one point-of-sale order as properties that raise change
 * notifications. It covers identity, store, device and operator, amounts, member and points data,
 * payment and refund numbers, upload tracking and on-screen selection state. Each setter compares
 * the new value with the stored one, returns early when they match, and otherwise stores it and
 * calls the inherited OnPropertyChanged. A few setters also announce computed read-only
 * properties, because OrderTradeNo, ChannelTradeNo and MemberIdentity are derived from other
 * fields on every read. IsChecked also fires a static callback shared by every instance, and Index
 * raises a second event declared on this class itself.
 */
using System;
using System.ComponentModel;
using Cashier.Common.Enums;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Model;
using Cashier.Model.Enums;
using Member.Share;

namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// Derives from BaseModel, which supplies the OnPropertyChanged used by the setters. The class
    /// checks no ranges, formats or relations between fields, so callers keep amounts, statuses and
    /// paired ID/number/name fields consistent. Bound views only learn about a change through the
    /// notifications raised below.
    /// </summary>
    public class PosOrder : BaseModel
    {
        /// <summary>
        /// Zero until assigned, as with every numeric backing field here that has no initializer.
        /// </summary>
        private long id;
        /// <summary>
        /// 根据deviceToken解析的id（Id）
        /// </summary>
        public long Id
        {
            get => id;
            // Every settable property in the class follows this setter shape: equality guard,
            // store, then notify. Extra notifications appear only where a computed property reads
            // the field.
            set
            {
                // Skipping equal values keeps bindings and handlers quiet when nothing changed.
                // For example, assigning 42 twice raises one notification for the first assignment
                // and none for the second.
                if (id == value)
                {
                    return;
                }
                // The field is written before the notification so any handler that reads Id back
                // sees the new value rather than the old one.
                id = value;
                OnPropertyChanged(nameof(this.Id));
            }
        }
        /// <summary>
        /// Held as a plain long. Nothing in this class ties it to StoreID or the other scope IDs.
        /// </summary>
        private long tenantID;
        /// <summary>
        /// 虚拟账套ID（TenantID）
        /// </summary>
        public long TenantID
        {
            get => tenantID;
            set
            {
                if (tenantID == value)
                {
                    return;
                }
                tenantID = value;
                OnPropertyChanged(nameof(this.TenantID));
            }
        }
        /// <summary>
        /// Stores the string as given. No prefix is added or checked here, whatever the summary
        /// says about how the number is formed.
        /// </summary>
        private string orderno;
        /// <summary>
        /// 销售单号
        /// 根据deviceToken解析的销售前缀+原单据编号（Orderno）
        /// </summary>
        public string Orderno
        {
            get => orderno;
            set
            {
                // The static two-argument string.Equals compares ordinally and accepts nulls. null
                // against null counts as equal and returns early. null against an empty string
                // counts as a change. "A1" against "a1" also counts as a change, because case
                // matters.
                if (string.Equals(orderno, value))
                {
                    return;
                }
                orderno = value;
                OnPropertyChanged(nameof(this.Orderno));
            }
        }
        private string reversedOrderNo;
        /// <summary>
        /// 反结算销售单号
        /// </summary>
        public string ReversedOrderNo
        {
            get => reversedOrderNo;
            set
            {
                // Passing StringComparison.Ordinal gives the same result as the two-argument
                // string.Equals that the other string setters use, so this property does not
                // behave differently.
                if (string.Equals(reversedOrderNo, value,StringComparison.Ordinal))
                {
                    return;
                }
                reversedOrderNo = value;
                OnPropertyChanged(nameof(this.ReversedOrderNo));
            }
        }
        /// <summary>
        /// Int64 is the same type as long, so the field and the property agree exactly. The mixed
        /// spelling has no effect.
        /// </summary>
        private Int64 storeID;
        /// <summary>
        /// 门店ID（StoreID）
        /// </summary>
        public long StoreID
        {
            get => storeID;
            set
            {
                if (storeID == value)
                {
                    return;
                }
                storeID = value;
                OnPropertyChanged(nameof(this.StoreID));
            }
        }
        /// <summary>
        /// Storeno and Storename are stored separately from StoreID. Changing one neither updates
        /// nor announces the others.
        /// </summary>
        private string storeno;
        /// <summary>
        /// 门店（Storeno）
        /// </summary>
        public string Storeno
        {
            get => storeno;
            set
            {
                if (string.Equals(storeno, value))
                {
                    return;
                }
                storeno = value;
                OnPropertyChanged(nameof(this.Storeno));
            }
        }
        private string storename;
        /// <summary>
        /// 门店（Storename）
        /// </summary>
        public string Storename
        {
            get => storename;
            set
            {
                if (string.Equals(storename, value))
                {
                    return;
                }
                storename = value;
                OnPropertyChanged(nameof(this.Storename));
            }
        }
        /// <summary>
        /// Has no summary but follows the same guarded setter as StoreID. The default of zero stays
        /// until the caller assigns a warehouse.
        /// </summary>
        private Int64 warehouseID;

        public long WarehouseID
        {
            get => warehouseID;
            set
            {
                if (warehouseID == value)
                {
                    return;
                }
                warehouseID = value;
                OnPropertyChanged(nameof(this.WarehouseID));
            }
        }
        /// <summary>
        /// Posno, Devicename, DeviceId, Macaddress and Ipaddress are free text with no format
        /// check. An address written with different spacing or case counts as a new value and
        /// raises a notification.
        /// </summary>
        private string posno;
        /// <summary>
        /// 销售机号（Posno）
        /// </summary>
        public string Posno
        {
            get => posno;
            set
            {
                if (string.Equals(posno, value))
                {
                    return;
                }
                posno = value;
                OnPropertyChanged(nameof(this.Posno));
            }
        }
        private string devicename;
        /// <summary>
        /// 销售机（Devicename）
        /// </summary>
        public string Devicename
        {
            get => devicename;
            set
            {
                if (string.Equals(devicename, value))
                {
                    return;
                }
                devicename = value;
                OnPropertyChanged(nameof(this.Devicename));
            }
        }
        private string deviceId;
        /// <summary>
        /// 设备编号（DeviceId）
        /// </summary>
        public string DeviceId
        {
            get => deviceId;
            set
            {
                if (string.Equals(deviceId, value))
                {
                    return;
                }
                deviceId = value;
                OnPropertyChanged(nameof(this.DeviceId));
            }
        }
        private string macaddress;
        /// <summary>
        /// 机器码（Macaddress）
        /// </summary>
        public string Macaddress
        {
            get => macaddress;
            set
            {
                if (string.Equals(macaddress, value))
                {
                    return;
                }
                macaddress = value;
                OnPropertyChanged(nameof(this.Macaddress));
            }
        }
        private string ipaddress;
        /// <summary>
        /// 机器IP（Ipaddress）
        /// </summary>
        public string Ipaddress
        {
            get => ipaddress;
            set
            {
                if (string.Equals(ipaddress, value))
                {
                    return;
                }
                ipaddress = value;
                OnPropertyChanged(nameof(this.Ipaddress));
            }
        }
        /// <summary>
        /// Workerno, Workername and WorkerId are three independent fields. Assigning an ID does not
        /// look up or clear the number or name, so callers set all three together.
        /// </summary>
        private string workerno;
        /// <summary>
        /// 操作人（数值库字段）（Workerno）
        /// </summary>
        public string Workerno
        {
            get => workerno;
            set
            {
                if (string.Equals(workerno, value))
                {
                    return;
                }
                workerno = value;
                OnPropertyChanged(nameof(this.Workerno));
            }
        }
        private string workername;
        /// <summary>
        /// 操作人（数值库字段）（Workername）
        /// </summary>
        public string Workername
        {
            get => workername;
            set
            {
                if (string.Equals(workername, value))
                {
                    return;
                }
                workername = value;
                OnPropertyChanged(nameof(this.Workername));
            }
        }
        private Int64 workerId;
        /// <summary>
        /// 操作人（数值库字段）（WorkerId）
        /// </summary>
        public long WorkerId
        {
            get => workerId;
            set
            {
                if (workerId == value)
                {
                    return;
                }
                workerId = value;
                OnPropertyChanged(nameof(this.WorkerId));
            }
        }
        /// <summary>
        /// Independent of SalesmanId, SalesmanNo and SalesmanName further down. Writing one does
        /// not touch or announce the others.
        /// </summary>
        private string salesname;
        /// <summary>
        /// 营业员（导购员）（Salesname）
        /// </summary>
        public string Salesname
        {
            get => salesname;
            set
            {
                if (string.Equals(salesname, value))
                {
                    return;
                }
                salesname = value;
                OnPropertyChanged(nameof(this.Salesname));
            }
        }
        /// <summary>
        /// ShiftID, Shiftno and Shiftname are set separately. Only the caller keeps them describing
        /// the same shift.
        /// </summary>
        private Int64 shiftID;
        /// <summary>
        /// 班次（ShiftID）
        /// </summary>
        public long ShiftID
        {
            get => shiftID;
            set
            {
                if (shiftID == value)
                {
                    return;
                }
                shiftID = value;
                OnPropertyChanged(nameof(this.ShiftID));
            }
        }
        private string shiftno;
        /// <summary>
        /// 班次（Shiftno）
        /// </summary>
        public string Shiftno
        {
            get => shiftno;
            set
            {
                if (string.Equals(shiftno, value))
                {
                    return;
                }
                shiftno = value;
                OnPropertyChanged(nameof(this.Shiftno));
            }
        }
        private string shiftname;
        /// <summary>
        /// 班次（Shiftname）
        /// </summary>
        public string Shiftname
        {
            get => shiftname;
            set
            {
                if (string.Equals(shiftname, value))
                {
                    return;
                }
                shiftname = value;
                OnPropertyChanged(nameof(this.Shiftname));
            }
        }
        /// <summary>
        /// Dates are kept as strings with no parsing. Because the guard compares ordinally, two
        /// different text forms of the same moment count as different values and trigger a
        /// notification.
        /// </summary>
        private string saledate;
        /// <summary>
        /// 销售日期（Saledate）
        /// </summary>
        public string Saledate
        {
            get => saledate;
            set
            {
                if (string.Equals(saledate, value))
                {
                    return;
                }
                saledate = value;
                OnPropertyChanged(nameof(this.Saledate));
            }
        }
        /// <summary>
        /// Like Saledate, this is free text. An empty string and null are different values to the
        /// guard.
        /// </summary>
        private string finishdate;
        /// <summary>
        /// 单据完成时间（Finishdate）
        /// </summary>
        public string Finishdate
        {
            get => finishdate;
            set
            {
                if (string.Equals(finishdate, value))
                {
                    return;
                }
                finishdate = value;
                OnPropertyChanged(nameof(this.Finishdate));
            }
        }
        /// <summary>
        /// For decimals the guard calls the static object.Equals, which boxes both values and
        /// compares them numerically, so scale is ignored. If 2.0 is stored and 2.000 is assigned,
        /// the guard returns. The field keeps 2.0 and any formatting that depends on scale still
        /// shows one decimal place.
        /// </summary>
        private Decimal totalquantity;
        /// <summary>
        /// 总件数（商品数量，商品数量单位是即重量或者件数）（Totalquantity）
        /// </summary>
        public decimal Totalquantity
        {
            get => totalquantity;
            set
            {
                if (Equals(totalquantity, value))
                {
                    return;
                }
                totalquantity = value;
                OnPropertyChanged(nameof(this.Totalquantity));
            }
        }
        /// <summary>
        /// The summary's two-decimal rounding is not applied here. A value such as 12.345 is stored
        /// exactly as assigned.
        /// </summary>
        private decimal totalAmount;
        /// <summary>
        /// 实收总金额（保留两位小数）(TotalAmount)
        /// </summary>
        public decimal TotalAmount
        {
            get => totalAmount;
            set
            {
                if (Equals(totalAmount, value))
                {
                    return;
                }
                totalAmount = value;
                OnPropertyChanged(nameof(this.TotalAmount));
            }
        }
        /// <summary>
        /// Backing field for Amount. The underscore prefix changes nothing about how the setter
        /// guards or notifies.
        /// </summary>
        private Decimal _amount;
        /// <summary>
        /// 销售总金额（不保留小数）(Amount)
        /// </summary>
        public decimal Amount
        {
            get => _amount;
            set
            {
                if (Equals(_amount, value))
                {
                    return;
                }
                _amount = value;
                OnPropertyChanged(nameof(this.Amount));
            }
        }
        /// <summary>
        /// Enum values are compared with ==, which compares their underlying numbers. An unnamed
        /// number cast to the enum is stored like any other value.
        /// </summary>
        private TradeOrderType businessType;
        /// <summary>
        /// 业务类型「销售:0」（BusinessType）
        /// </summary>
        public TradeOrderType BusinessType
        {
            get => businessType;
            set
            {
                if (businessType == value)
                {
                    return;
                }
                businessType = value;
                OnPropertyChanged(nameof(this.BusinessType));
            }
        }
        /// <summary>
        /// Holds whatever discount the caller computed. Changing it does not recompute
        /// ActualReceivable, Receivableamount or any other amount.
        /// </summary>
        private Decimal discountamount;
        /// <summary>
        /// 实际优惠金额（保留4位小数）（Discountamount）
        /// </summary>
        public decimal Discountamount
        {
            get => discountamount;
            set
            {
                if (Equals(discountamount, value))
                {
                    return;
                }
                discountamount = value;
                OnPropertyChanged(nameof(this.Discountamount));
            }
        }
        private Decimal receivableamount;
        /// <summary>
        /// 应收金额（保留两位小数）（Receivableamount）
        /// </summary>
        public decimal Receivableamount
        {
            get => receivableamount;
            set
            {
                if (Equals(receivableamount, value))
                {
                    return;
                }
                receivableamount = value;
                OnPropertyChanged(nameof(this.Receivableamount));
            }
        }
        /// <summary>
        /// Stored independently. Rounding amounts are not subtracted from any total within this
        /// class.
        /// </summary>
        private Decimal malingamount;
        /// <summary>
        /// 抹零金额（保留4位小数）（Malingamount）
        /// </summary>
        public decimal Malingamount
        {
            get => malingamount;
            set
            {
                if (Equals(malingamount, value))
                {
                    return;
                }
                malingamount = value;
                OnPropertyChanged(nameof(this.Malingamount));
            }
        }
        /// <summary>
        /// The setter stores the value it is given and does not derive it. With Amount 100 and
        /// Discountamount 5, this reads 95 only if the caller assigns 95. Changing either source
        /// afterwards leaves it untouched and raises no notification for it.
        /// </summary>
        private Decimal actualReceivable;
        /// <summary>
        /// 实际应收，应该为Amount-discountamount
        /// </summary>
        public decimal ActualReceivable
        {
            get => actualReceivable;
            set
            {
                if (Equals(actualReceivable, value))
                {
                    return;
                }
                actualReceivable = value;
                OnPropertyChanged(nameof(this.ActualReceivable));
            }
        }
        /// <summary>
        /// Paidamount, Receivedamount and Changeamount are not linked. Receiving 100 against 95
        /// paid does not set change to 5 here; the caller assigns all three.
        /// </summary>
        private Decimal paidamount;
        /// <summary>
        /// 实收金额（保留2位小数点）（Paidamount）
        /// </summary>
        public decimal Paidamount
        {
            get => paidamount;
            set
            {
                if (Equals(paidamount, value))
                {
                    return;
                }
                paidamount = value;
                OnPropertyChanged(nameof(this.Paidamount));
            }
        }
        private Decimal receivedamount;
        /// <summary>
        /// 收款金额（保留4位小数）（Receivedamount）
        /// </summary>
        public decimal Receivedamount
        {
            get => receivedamount;
            set
            {
                if (Equals(receivedamount, value))
                {
                    return;
                }
                receivedamount = value;
                OnPropertyChanged(nameof(this.Receivedamount));
            }
        }
        private Decimal changeamount;
        /// <summary>
        /// 找零金额（保留4位小数）（Changeamount）
        /// </summary>
        public decimal Changeamount
        {
            get => changeamount;
            set
            {
                if (Equals(changeamount, value))
                {
                    return;
                }
                changeamount = value;
                OnPropertyChanged(nameof(this.Changeamount));
            }
        }
        /// <summary>
        /// Set independently of the paid amounts. Nothing compares it with Paidamount or caps it.
        /// </summary>
        private Decimal invoicedamount;
        /// <summary>
        /// 已开票金额（保留4位小数）（Invoicedamount）
        /// </summary>
        public decimal Invoicedamount
        {
            get => invoicedamount;
            set
            {
                if (Equals(invoicedamount, value))
                {
                    return;
                }
                invoicedamount = value;
                OnPropertyChanged(nameof(this.Invoicedamount));
            }
        }
        /// <summary>
        /// Postway, Ordersource and the status enums below accept any enum value. The setters check
        /// no allowed transitions between values.
        /// </summary>
        private OrderReceiveType postway;
        /// <summary>
        /// 配送方式（Postway）
        /// </summary>
        public OrderReceiveType Postway
        {
            get => postway;
            set
            {
                if (postway == value)
                {
                    return;
                }
                postway = value;
                OnPropertyChanged(nameof(this.Postway));
            }
        }
        private OrderSource ordersource;
        /// <summary>
        /// 订单来源（Ordersource）
        /// </summary>
        public OrderSource Ordersource
        {
            get => ordersource;
            set
            {
                if (ordersource == value)
                {
                    return;
                }
                ordersource = value;
                OnPropertyChanged(nameof(this.Ordersource));
            }
        }
        /// <summary>
        /// OrderTradeNo and ChannelTradeNo choose between the pay and refund numbers by comparing
        /// this field with MiveDorSaleOrderType.Sale, so this is the field that switches which
        /// number they return.
        /// </summary>
        private MiveDorSaleOrderType orderType;
        /// <summary>
        /// 订单类型「正常:0，正向扫码:1，反向扫码:2，无码销售（无需针对无码处理）:3，未支付:4，唤醒订单:5」（OrderType）
        /// </summary>
        public MiveDorSaleOrderType OrderType
        {
            get => orderType;
            set
            {
                // Returning on an equal value also suppresses the two derived notifications, which
                // is correct because their results cannot change unless orderType does.
                if (orderType == value)
                {
                    return;
                }
                orderType = value;
                // Both computed trade numbers are announced before OrderType itself. They are
                // evaluated on read, so every one of the three notifications already sees the new
                // type. For example, switching from Sale to another type makes OrderTradeNo return
                // OrderRefundNo instead of OrderPayNo.
                OnPropertyChanged(nameof(this.OrderTradeNo));
                OnPropertyChanged(nameof(this.ChannelTradeNo));
                OnPropertyChanged(nameof(this.OrderType));
            }
        }
        /// <summary>
        /// Statuses are assigned directly. Nothing here keeps BusinessStatus, Paymentstatus and
        /// VerificationStatus consistent with each other.
        /// </summary>
        private OrderBusinessStatus businessStatus;
        /// <summary>
        /// 订单业务状态「已下单未支付:0,已支付未回调:1,已支付已发货:2,已退款仅退款:3,已退款退货退款:4,已取消订单:5,部分退货待退款:6,部分退货已退款:7,已退货退款（废弃）:8,挂起订单:9,order单已结账pay单未支付:10,order单已支付pay单未支付:11,部分退款:12,交易成功:13」（BusinessStatus）
        /// </summary>
        public OrderBusinessStatus BusinessStatus
        {
            get => businessStatus;
            set
            {
                if (businessStatus == value)
                {
                    return;
                }
                businessStatus = value;
                OnPropertyChanged(nameof(this.BusinessStatus));
            }
        }
        private TradeStatus paymentstatus;
        /// <summary>
        /// 支付状态「正常:0，部分支付:2，部分退款:3，全部退款:4」（Paymentstatus）
        /// </summary>
        public TradeStatus Paymentstatus
        {
            get => paymentstatus;
            set
            {
                if (paymentstatus == value)
                {
                    return;
                }
                paymentstatus = value;
                OnPropertyChanged(nameof(this.Paymentstatus));
            }
        }
        /// <summary>
        /// A plain int rather than an enum, so values outside the documented 0 and 1 are accepted
        /// and stored.
        /// </summary>
        private Int32 printstatus;
        /// <summary>
        /// 打印状态「正常:0，已打印:1」（Printstatus）
        /// </summary>
        public int Printstatus
        {
            get => printstatus;
            set
            {
                if (printstatus == value)
                {
                    return;
                }
                printstatus = value;
                OnPropertyChanged(nameof(this.Printstatus));
            }
        }
        /// <summary>
        /// Not incremented by this class. It changes only when a caller assigns a new count.
        /// </summary>
        private Int32 printtimes;
        /// <summary>
        /// 打印次数（Printtimes）
        /// </summary>
        public int Printtimes
        {
            get => printtimes;
            set
            {
                if (printtimes == value)
                {
                    return;
                }
                printtimes = value;
                OnPropertyChanged(nameof(this.Printtimes));
            }
        }
        /// <summary>
        /// An int flag kept apart from MemberID. Setting a member ID does not set this to 1, and
        /// clearing the member does not reset it.
        /// </summary>
        private Int32 ismember;
        /// <summary>
        /// 会员交易「是:1，否:0」（Ismember）
        /// </summary>
        public int Ismember
        {
            get => ismember;
            set
            {
                if (ismember == value)
                {
                    return;
                }
                ismember = value;
                OnPropertyChanged(nameof(this.Ismember));
            }
        }
        private Int64 memberID;
        /// <summary>
        /// 会员ID（MemberID）
        /// </summary>
        public long MemberID
        {
            get => memberID;
            set
            {
                if (memberID == value)
                {
                    return;
                }
                memberID = value;
                OnPropertyChanged(nameof(this.MemberID));
            }
        }
        /// <summary>
        /// MemberlevelId and MemberLevelName are separate. A new level ID leaves the previous level
        /// name in place until it is assigned too.
        /// </summary>
        private Int64 memberlevelId;
        /// <summary>
        /// 会员级别（MemberlevelId）
        /// </summary>
        public long MemberlevelId
        {
            get => memberlevelId;
            set
            {
                if (memberlevelId == value)
                {
                    return;
                }
                memberlevelId = value;
                OnPropertyChanged(nameof(this.MemberlevelId));
            }
        }

        private string memberLevelName;

        public string MemberLevelName
        {
            get => memberLevelName;
            set
            {
                if (string.Equals(memberLevelName, value))
                {
                    return;
                }
                memberLevelName = value;
                OnPropertyChanged(nameof(this.MemberLevelName));
            }
        }

        /// <summary>
        /// MemberIdentity returns Membermobileno when IsNotNullAndEmpty reports it as usable.
        /// Otherwise it returns Memberno, with null turned into an empty string, because ?? binds
        /// tighter than the conditional operator.
        /// </summary>
        private string memberno;
        /// <summary>
        /// 会员编号（Memberno）
        /// </summary>
        public string Memberno
        {
            get => memberno;
            set
            {
                if (string.Equals(memberno, value))
                {
                    return;
                }
                memberno = value;
                // MemberIdentity is announced before Memberno. With no usable mobile number,
                // setting Memberno to M01 changes MemberIdentity to M01. When a mobile number is
                // present, the identity keeps showing the mobile number, but the notification is
                // still raised.
                OnPropertyChanged(nameof(this.MemberIdentity));
                OnPropertyChanged(nameof(this.Memberno));
            }
        }
        private string membername;
        /// <summary>
        /// 会员名字（Membername）
        /// </summary>
        public string Membername
        {
            get => membername;
            set
            {
                if (string.Equals(membername, value))
                {
                    return;
                }
                membername = value;
                OnPropertyChanged(nameof(this.Membername));
            }
        }
        private string membermobileno;
        /// <summary>
        /// 会员手机号码（Membermobileno）
        /// </summary>
        public string Membermobileno
        {
            get => membermobileno;
            set
            {
                if (string.Equals(membermobileno, value))
                {
                    return;
                }
                membermobileno = value;
                // The mobile number takes priority in MemberIdentity, so changing it is announced
                // under MemberIdentity as well. Setting it back to a value IsNotNullAndEmpty
                // rejects makes the identity fall back to Memberno.
                OnPropertyChanged(nameof(this.MemberIdentity));
                OnPropertyChanged(nameof(this.Membermobileno));
            }
        }
        /// <summary>
        /// Not used by MemberIdentity, so its setter announces only itself.
        /// </summary>
        private string cardfaceno;
        /// <summary>
        /// 会员卡号（Cardfaceno）
        /// </summary>
        public string Cardfaceno
        {
            get => cardfaceno;
            set
            {
                if (string.Equals(cardfaceno, value))
                {
                    return;
                }
                cardfaceno = value;
                OnPropertyChanged(nameof(this.Cardfaceno));
            }
        }
        /// <summary>
        /// Points are stored as given. Prepoint and Addpoint are not summed into UsePoint, and
        /// Aftpoint is not recalculated from them.
        /// </summary>
        private Decimal prepoint;
        /// <summary>
        /// 使用积分（保留4位小数）（Prepoint）
        /// </summary>
        public decimal Prepoint
        {
            get => prepoint;
            set
            {
                if (Equals(prepoint, value))
                {
                    return;
                }
                prepoint = value;
                OnPropertyChanged(nameof(this.Prepoint));
            }
        }
        private Decimal addpoint;
        /// <summary>
        /// 赠送积分（保留4位小数）（Addpoint）
        /// </summary>
        public decimal Addpoint
        {
            get => addpoint;
            set
            {
                if (Equals(addpoint, value))
                {
                    return;
                }
                addpoint = value;
                OnPropertyChanged(nameof(this.Addpoint));
            }
        }
        /// <summary>
        /// The summary describes used plus added points, but the setter does not compute this.
        /// Callers assign the total themselves.
        /// </summary>
        private Decimal usePoint;
        /// <summary>
        /// 冻结本订单积分（使用+赠送）（UsePoint）
        /// </summary>
        public decimal UsePoint
        {
            get => usePoint;
            set
            {
                if (Equals(usePoint, value))
                {
                    return;
                }
                usePoint = value;
                OnPropertyChanged(nameof(this.UsePoint));
            }
        }
        private Decimal aftpoint;
        /// <summary>
        /// 销售后积分（Aftpoint）
        /// </summary>
        public decimal Aftpoint
        {
            get => aftpoint;
            set
            {
                if (Equals(aftpoint, value))
                {
                    return;
                }
                aftpoint = value;
                OnPropertyChanged(nameof(this.Aftpoint));
            }
        }
        /// <summary>
        /// Independent of the sale-time point fields. Assigning refunded points adjusts no other
        /// balance.
        /// </summary>
        private Decimal refundpoint;
        /// <summary>
        /// 退货退的积分（Refundpoint）
        /// </summary>
        public decimal Refundpoint
        {
            get => refundpoint;
            set
            {
                if (Equals(refundpoint, value))
                {
                    return;
                }
                refundpoint = value;
                OnPropertyChanged(nameof(this.Refundpoint));
            }
        }
        /// <summary>
        /// PreCardAmount, PaidCardAmount and Aftamount are snapshots that the caller supplies. No
        /// subtraction between them happens here.
        /// </summary>
        private Decimal preCardAmount;
        /// <summary>
        /// 结算前会员储值卡余额（PreCardAmount）
        /// </summary>
        public decimal PreCardAmount
        {
            get => preCardAmount;
            set
            {
                if (Equals(preCardAmount, value))
                {
                    return;
                }
                preCardAmount = value;
                OnPropertyChanged(nameof(this.PreCardAmount));
            }
        }
        private Decimal paidCardAmount;
        /// <summary>
        /// 结算后会员储值卡余额（PaidCardAmount）
        /// </summary>
        public decimal PaidCardAmount
        {
            get => paidCardAmount;
            set
            {
                if (Equals(paidCardAmount, value))
                {
                    return;
                }
                paidCardAmount = value;
                OnPropertyChanged(nameof(this.PaidCardAmount));
            }
        }
        private Decimal aftamount;
        /// <summary>
        /// 会员卡结算后余额（Aftamount）
        /// </summary>
        public decimal Aftamount
        {
            get => aftamount;
            set
            {
                if (Equals(aftamount, value))
                {
                    return;
                }
                aftamount = value;
                OnPropertyChanged(nameof(this.Aftamount));
            }
        }
        /// <summary>
        /// CancelUserId, CancelTime and CancelReason are set one by one. Assigning them does not
        /// change BusinessStatus or any other status.
        /// </summary>
        private Int64 cancelUserId;
        /// <summary>
        /// 作废单操作人员的userId
        /// </summary>
        public long CancelUserId
        {
            get => cancelUserId;
            set
            {
                if (cancelUserId == value)
                {
                    return;
                }
                cancelUserId = value;
                OnPropertyChanged(nameof(this.CancelUserId));
            }
        }
        /// <summary>
        /// Kept as text like the other timestamps. It is not parsed and not filled in automatically
        /// when the order is cancelled.
        /// </summary>
        private string cancelTime;
        /// <summary>
        /// 作废时间
        /// </summary>
        public string CancelTime
        {
            get => cancelTime;
            set
            {
                if (string.Equals(cancelTime, value))
                {
                    return;
                }
                cancelTime = value;
                OnPropertyChanged(nameof(this.CancelTime));
            }
        }
        private string cancelReason;
        /// <summary>
        /// 作废原因
        /// </summary>
        public string CancelReason
        {
            get => cancelReason;
            set
            {
                if (string.Equals(cancelReason, value))
                {
                    return;
                }
                cancelReason = value;
                OnPropertyChanged(nameof(this.CancelReason));
            }
        }
        /// <summary>
        /// An int status. Values other than the documented 0, 1 and 2 are still accepted.
        /// </summary>
        private Int32 uploadstatus;
        /// <summary>
        /// 上传状态「待上传:0，上传成功:1，上传失败:2」（Uploadstatus）
        /// </summary>
        public int Uploadstatus
        {
            get => uploadstatus;
            set
            {
                if (uploadstatus == value)
                {
                    return;
                }
                uploadstatus = value;
                OnPropertyChanged(nameof(this.Uploadstatus));
            }
        }
        /// <summary>
        /// Holds the latest upload message as given. It is not cleared when Uploadstatus changes.
        /// </summary>
        private string uploadmessage;
        /// <summary>
        /// 上传消息提示（Uploadmessage）
        /// </summary>
        public string Uploadmessage
        {
            get => uploadmessage;
            set
            {
                if (string.Equals(uploadmessage, value))
                {
                    return;
                }
                uploadmessage = value;
                OnPropertyChanged(nameof(this.Uploadmessage));
            }
        }
        /// <summary>
        /// Not incremented by the upload status setters. Whatever retries uploads must assign the
        /// new count.
        /// </summary>
        private Int32 trycount;
        /// <summary>
        /// 重试次数（Trycount）
        /// </summary>
        public int Trycount
        {
            get => trycount;
            set
            {
                if (trycount == value)
                {
                    return;
                }
                trycount = value;
                OnPropertyChanged(nameof(this.Trycount));
            }
        }
        /// <summary>
        /// Stored as text only. It is not stamped automatically when Uploadstatus is written.
        /// </summary>
        private string uploadtime;
        /// <summary>
        /// 上次上传时间（Uploadtime）
        /// </summary>
        public string Uploadtime
        {
            get => uploadtime;
            set
            {
                if (string.Equals(uploadtime, value))
                {
                    return;
                }
                uploadtime = value;
                OnPropertyChanged(nameof(this.Uploadtime));
            }
        }
        private string remark;
        /// <summary>
        /// 备注（Remark）
        /// </summary>
        public string Remark
        {
            get => remark;
            set
            {
                if (string.Equals(remark, value))
                {
                    return;
                }
                remark = value;
                OnPropertyChanged(nameof(this.Remark));
            }
        }
        /// <summary>
        /// Stored as a bool. Assigning true or false does not set PlusDiscount, PlusDiscountAmount
        /// or IsPlusPrice.
        /// </summary>
        private Boolean isplus;
        /// <summary>
        /// 是否有折扣「有折扣:true，无折扣:false」（Isplus）
        /// </summary>
        public bool Isplus
        {
            get => isplus;
            set
            {
                if (isplus == value)
                {
                    return;
                }
                isplus = value;
                OnPropertyChanged(nameof(this.Isplus));
            }
        }
        /// <summary>
        /// A bool despite the 1/0 wording in its summary. Callers assign true or false.
        /// </summary>
        private bool isPlusPrice;
        /// <summary>
        /// 是否价格折算「是:1，否:0」（IsPlusPrice）
        /// </summary>
        public bool IsPlusPrice
        {
            get => isPlusPrice;
            set
            {
                if (isPlusPrice == value)
                {
                    return;
                }
                isPlusPrice = value;
                OnPropertyChanged(nameof(this.IsPlusPrice));
            }
        }
        private Decimal plusDiscount;
        /// <summary>
        /// 折扣限制（PlusDiscount）
        /// </summary>
        public decimal PlusDiscount
        {
            get => plusDiscount;
            set
            {
                if (Equals(plusDiscount, value))
                {
                    return;
                }
                plusDiscount = value;
                OnPropertyChanged(nameof(this.PlusDiscount));
            }
        }
        /// <summary>
        /// Has no summary. Like the other amounts it is stored exactly as assigned and is not
        /// derived from PlusDiscount.
        /// </summary>
        private Decimal plusDiscountAmount;

        public decimal PlusDiscountAmount
        {
            get => plusDiscountAmount;
            set
            {
                if (Equals(plusDiscountAmount, value))
                {
                    return;
                }
                plusDiscountAmount = value;
                OnPropertyChanged(nameof(this.PlusDiscountAmount));
            }
        }
        /// <summary>
        /// The three freight figures are not linked. An original freight of 10 with 3 off does not
        /// make Freightamount 7 unless the caller assigns 7.
        /// </summary>
        private Decimal freightamount;
        /// <summary>
        /// 运费（包含优惠后的运费）（Freightamount）
        /// </summary>
        public decimal Freightamount
        {
            get => freightamount;
            set
            {
                if (Equals(freightamount, value))
                {
                    return;
                }
                freightamount = value;
                OnPropertyChanged(nameof(this.Freightamount));
            }
        }
        private decimal freightAmountOff;
        /// <summary>
        /// 运费优惠金额（FreightAmountOff）
        /// </summary>
        public decimal FreightAmountOff
        {
            get => freightAmountOff;
            set
            {
                if (Equals(freightAmountOff, value))
                {
                    return;
                }
                freightAmountOff = value;
                OnPropertyChanged(nameof(this.FreightAmountOff));
            }
        }
        private decimal originalFreightAmount;
        /// <summary>
        /// 原始运费（OriginalFreightAmount）
        /// </summary>
        public decimal OriginalFreightAmount
        {
            get => originalFreightAmount;
            set
            {
                if (Equals(originalFreightAmount, value))
                {
                    return;
                }
                originalFreightAmount = value;
                OnPropertyChanged(nameof(this.OriginalFreightAmount));
            }
        }
        /// <summary>
        /// Orgtradeno and OrgtradeID are independent. Setting one does not look up or clear the
        /// other.
        /// </summary>
        private string orgtradeno;
        /// <summary>
        /// 原交易单编号（Orgtradeno）
        /// </summary>
        public string Orgtradeno
        {
            get => orgtradeno;
            set
            {
                if (string.Equals(orgtradeno, value))
                {
                    return;
                }
                orgtradeno = value;
                OnPropertyChanged(nameof(this.Orgtradeno));
            }
        }
        private Int64 orgtradeID;
        /// <summary>
        /// 原交易单ID（OrgtradeID）
        /// </summary>
        public long OrgtradeID
        {
            get => orgtradeID;
            set
            {
                if (orgtradeID == value)
                {
                    return;
                }
                orgtradeID = value;
                OnPropertyChanged(nameof(this.OrgtradeID));
            }
        }
        /// <summary>
        /// Free text stored as given. The guard treats a reason that differs only by case or
        /// spacing as a change.
        /// </summary>
        private string refundcause;
        /// <summary>
        /// 退货原因（Refundcause）
        /// </summary>
        public string Refundcause
        {
            get => refundcause;
            set
            {
                if (string.Equals(refundcause, value))
                {
                    return;
                }
                refundcause = value;
                OnPropertyChanged(nameof(this.Refundcause));
            }
        }
        private OrderVerificationStatus verificationStatus;
        /// <summary>
        /// 核销状态「已退货:0,未核销:1,部分核销:2,全部核销:3」（VerificationStatus）
        /// </summary>
        public OrderVerificationStatus VerificationStatus
        {
            get => verificationStatus;
            set
            {
                if (verificationStatus == value)
                {
                    return;
                }
                verificationStatus = value;
                OnPropertyChanged(nameof(this.VerificationStatus));
            }
        }
        /// <summary>
        /// Set by callers and not inferred from OrderPayNo or ChannelPayNo being present.
        /// </summary>
        private Boolean hasMobilePay;
        /// <summary>
        /// 是否来自移动支付「是:true，否:false」（HasMobilePay）
        /// </summary>
        public bool HasMobilePay
        {
            get => hasMobilePay;
            set
            {
                if (hasMobilePay == value)
                {
                    return;
                }
                hasMobilePay = value;
                OnPropertyChanged(nameof(this.HasMobilePay));
            }
        }
        /// <summary>
        /// Feeds OrderTradeNo when OrderType is Sale.
        /// </summary>
        private string orderPayNo;
        /// <summary>
        /// 支付单号（OrderPayNo）
        /// </summary>
        public string OrderPayNo
        {
            get => orderPayNo;
            set
            {
                if (string.Equals(orderPayNo, value))
                {
                    return;
                }
                orderPayNo = value;
                // OrderTradeNo is announced even when OrderType is not Sale and its value is
                // unaffected. Listeners then re-read it and get the refund number again.
                OnPropertyChanged(nameof(this.OrderTradeNo));
                OnPropertyChanged(nameof(this.OrderPayNo));
            }
        }
        /// <summary>
        /// Feeds ChannelTradeNo when OrderType is Sale.
        /// </summary>
        private string channelPayNo;
        /// <summary>
        /// 第三方支付单号（ChannelPayNo）
        /// </summary>
        public string ChannelPayNo
        {
            get => channelPayNo;
            set
            {
                if (string.Equals(channelPayNo, value))
                {
                    return;
                }
                channelPayNo = value;
                // As with OrderPayNo, ChannelTradeNo is announced whatever the current OrderType.
                // Listeners re-read it and may find the same value.
                OnPropertyChanged(nameof(this.ChannelTradeNo));
                OnPropertyChanged(nameof(this.ChannelPayNo));
            }
        }
        /// <summary>
        /// Feeds OrderTradeNo for every OrderType other than Sale.
        /// </summary>
        private string orderRefundNo;
        /// <summary>
        /// 支付平台退款单号（OrderRefundNo）
        /// </summary>
        public string OrderRefundNo
        {
            get => orderRefundNo;
            set
            {
                if (string.Equals(orderRefundNo, value))
                {
                    return;
                }
                orderRefundNo = value;
                // OrderTradeNo is raised before OrderRefundNo so that bindings on the combined
                // number refresh. It is raised even while OrderType is Sale, when the combined
                // number still shows OrderPayNo.
                OnPropertyChanged(nameof(this.OrderTradeNo));
                OnPropertyChanged(nameof(this.OrderRefundNo));
            }
        }
        /// <summary>
        /// Feeds ChannelTradeNo for every OrderType other than Sale.
        /// </summary>
        private string channelRefundNo;
        /// <summary>
        /// 第三方退款单号（ChannelRefundNo）
        /// </summary>
        public string ChannelRefundNo
        {
            get => channelRefundNo;
            set
            {
                if (string.Equals(channelRefundNo, value))
                {
                    return;
                }
                channelRefundNo = value;
                // Announces ChannelTradeNo first. Its value changes only when OrderType is not
                // Sale.
                OnPropertyChanged(nameof(this.ChannelTradeNo));
                OnPropertyChanged(nameof(this.ChannelRefundNo));
            }
        }
        /// <summary>
        /// An int assigned by the caller. This class generates no sequence numbers.
        /// </summary>
        private Int32 serialNo;
        /// <summary>
        /// 序列号（SerialNo）
        /// </summary>
        public int SerialNo
        {
            get => serialNo;
            set
            {
                if (serialNo == value)
                {
                    return;
                }
                serialNo = value;
                OnPropertyChanged(nameof(this.SerialNo));
            }
        }
        /// <summary>
        /// The create and modify user and date fields are plain strings. None of them is stamped
        /// automatically by any setter here.
        /// </summary>
        private string createuser;
        /// <summary>
        /// 制单员（Createuser）
        /// </summary>
        public string Createuser
        {
            get => createuser;
            set
            {
                if (string.Equals(createuser, value))
                {
                    return;
                }
                createuser = value;
                OnPropertyChanged(nameof(this.Createuser));
            }
        }
        private string createdate;
        /// <summary>
        /// 制单时间（Createdate）
        /// </summary>
        public string Createdate
        {
            get => createdate;
            set
            {
                if (string.Equals(createdate, value))
                {
                    return;
                }
                createdate = value;
                OnPropertyChanged(nameof(this.Createdate));
            }
        }
        private string modifyuser;
        /// <summary>
        /// 修改员（Modifyuser）
        /// </summary>
        public string Modifyuser
        {
            get => modifyuser;
            set
            {
                if (string.Equals(modifyuser, value))
                {
                    return;
                }
                modifyuser = value;
                OnPropertyChanged(nameof(this.Modifyuser));
            }
        }
        private string modifydate;
        /// <summary>
        /// 修改时间（Modifydate）
        /// </summary>
        public string Modifydate
        {
            get => modifydate;
            set
            {
                if (string.Equals(modifydate, value))
                {
                    return;
                }
                modifydate = value;
                OnPropertyChanged(nameof(this.Modifydate));
            }
        }
        /// <summary>
        /// MallOrderId, MallOrderNo and MallOrderType are separate fields. Setting one does not
        /// fill in the others.
        /// </summary>
        private Int64 mallOrderId;

        /// <summary>
        /// 小B单据ID（MallOrderId）
        /// </summary>
        public long MallOrderId
        {
            get => mallOrderId;
            set
            {
                if (mallOrderId == value)
                {
                    return;
                }
                mallOrderId = value;
                OnPropertyChanged(nameof(this.MallOrderId));
            }
        }

        private string mallOrderNo;
        /// <summary>
        /// 小B单据号（MallOrderNo）
        /// </summary>
        public string MallOrderNo
        {
            get => mallOrderNo;
            set
            {
                if (string.Equals(mallOrderNo, value))
                {
                    return;
                }
                mallOrderNo = value;
                OnPropertyChanged(nameof(this.MallOrderNo));
            }
        }

        /// <summary>
        /// Marked Obsolete, but the property still stores and announces values like every other
        /// amount. Nothing here copies it to or from another discount field.
        /// </summary>
        private decimal couponAmount;
        /// <summary>
        /// 优惠券总优惠金额（CouponAmount）（优惠券已并入整单优惠中，读写使用WholeOrderDiscountAmount）
        /// </summary>
        [Obsolete("优惠券已并入整单优惠中，读写使用WholeOrderDiscountAmount")]
        public decimal CouponAmount
        {
            get => couponAmount;
            set
            {
                if (Equals(couponAmount, value))
                {
                    return;
                }
                couponAmount = value;
                OnPropertyChanged(nameof(this.CouponAmount));
            }
        }
        /// <summary>
        /// 是否快速收银（IsQuickOrder）
        /// </summary>
        private bool isQuickOrder;

        /// <summary>
        /// Calls OnPropertyChanged through this, which behaves the same as the unqualified calls
        /// elsewhere.
        /// </summary>
        public bool IsQuickOrder
        {
            get => isQuickOrder;
            set
            {
                if (isQuickOrder == value)
                {
                    return;
                }
                isQuickOrder = value;
                this.OnPropertyChanged(nameof(this.IsQuickOrder));
            }
        }

        /// <summary>
        /// Declared on this class and invoked only by the Index setter. A handler attached to this
        /// event hears about Index and nothing else; every other property reports only through
        /// OnPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 索引值
        /// </summary>
        private int index;
        /// <summary>
        /// Likely a display position in a list. It is set by callers, and nothing here renumbers
        /// other orders.
        /// </summary>
        public int Index
        {
            get { return index; }
            set
            {
                if (index == value)
                {
                    return;
                }
                index = value;
                // The change is reported twice. First OnPropertyChanged is called, then this
                // class's own PropertyChanged event is raised with the literal name "Index".
                // Moving from 0 to 3 therefore gives one notification on each path, and the second
                // path has subscribers only if someone attached to this event.
                OnPropertyChanged(nameof(this.Index));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Index"));
            }
        }

        /// <summary>
        /// A static field shared by every PosOrder instance. Assigning it with = replaces the
        /// previous handler, while += adds one. It takes no arguments, so handlers cannot tell
        /// which order's selection changed.
        /// </summary>
        public static Action ChoiceSaleOrderChanged;
        /// <summary>
        /// 是否挑选销售单
        /// </summary>
        private bool isChecked;
        /// <summary>
        /// 是否挑选销售单
        /// </summary>
        public bool IsChecked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                // The instance notification goes out before the shared callback. A handler that
                // scans orders when the callback fires therefore already sees this order's new
                // isChecked value.
                this.OnPropertyChanged(nameof(this.IsChecked));
                ChoiceSaleOrderChanged?.Invoke();
            }
        }

        /// <summary>
        /// A plain flag. Setting it adds no amount and changes none of the totals.
        /// </summary>
        private bool _isProvideTips;

        /// <summary>
        /// 是否提供小费
        /// </summary>
        public bool IsProvideTips
        {
            get => _isProvideTips;
            set
            {
                if (_isProvideTips == value)
                {
                    return;
                }
                _isProvideTips = value;
                this.OnPropertyChanged(nameof(this.IsProvideTips));
            }
        }
        /// <summary>
        /// 会员标识
        /// </summary>
        public string MemberIdentity => Membermobileno.IsNotNullAndEmpty() ? Membermobileno : Memberno ?? "";

        /// <summary>
        /// Independent of MemberIdentity. Changing Memberno or Membermobileno neither recomputes
        /// nor announces this value, so callers assign the masked form themselves.
        /// </summary>
        private string maskedMemberIdentity;

        public string MaskedMemberIdentity
        {
            get => maskedMemberIdentity;
            set
            {
                if (string.Equals(maskedMemberIdentity, value))
                {
                    return;
                }
                maskedMemberIdentity = value;
                this.OnPropertyChanged(nameof(this.MaskedMemberIdentity));
            }
        }

        private MallOrderType mallOrderType;
        /// <summary>
        /// 小B单据类型（MallOrderType）
        /// </summary>
        public MallOrderType MallOrderType
        {
            get => mallOrderType;
            set
            {
                if (mallOrderType == value)
                {
                    return;
                }
                mallOrderType = value;
                OnPropertyChanged(nameof(this.MallOrderType));
            }
        }
        /// <summary>
        /// Stored as a string, so leading zeros in a pickup number such as 007 are kept.
        /// </summary>
        private string queueNumber;
        /// <summary>
        /// 取单号（QueueNumber）
        /// </summary>
        public string QueueNumber
        {
            get => queueNumber;
            set
            {
                if (string.Equals(queueNumber, value))
                {
                    return;
                }
                queueNumber = value;
                OnPropertyChanged(nameof(this.QueueNumber));
            }
        }

        /// <summary>
        /// Starts as TaskHandleStatus.Needless without any assignment. The setter enforces none of
        /// the transitions described in the summary, so any state can be written directly.
        /// </summary>
        private TaskHandleStatus consumeRewardState = TaskHandleStatus.Needless;
        /// <summary>
        /// 是否可领取优惠券「基于整单金额累加多计算规则满足之后为Needing;账单上传成功时 若为Needing 则变为WaitHandle;再仅有WaitHandle状态处理后变为Complete」（ConsumeRewardState）
        /// </summary>
        public TaskHandleStatus ConsumeRewardState
        {
            get => consumeRewardState;
            set
            {
                if (consumeRewardState == value)
                {
                    return;
                }
                consumeRewardState = value;
                OnPropertyChanged(nameof(this.ConsumeRewardState));
            }
        }

        /// <summary>
        /// Kept as raw text and never parsed here. Because the guard compares ordinally, JSON with
        /// the same content but different whitespace or key order counts as a change.
        /// </summary>
        private string consumeRewardCouponsJson;
        /// <summary>
        /// 可领取优惠券JSON（ConsumeRewardCouponsJson）
        /// </summary>
        public string ConsumeRewardCouponsJson
        {
            get => consumeRewardCouponsJson;
            set
            {
                if (string.Equals(consumeRewardCouponsJson, value))
                {
                    return;
                }
                consumeRewardCouponsJson = value;
                OnPropertyChanged(nameof(this.ConsumeRewardCouponsJson));
            }
        }

        /// <summary>
        /// Added alongside Salesname. The ID, number and name are all written independently.
        /// </summary>
        private long salesmanId;

        /// <summary>
        /// 营业员ID
        /// </summary>
        public long SalesmanId
        {
            get => salesmanId;
            set
            {
                if (salesmanId == value)
                {
                    return;
                }
                salesmanId = value;
                OnPropertyChanged(nameof(this.SalesmanId));
            }
        }

        private string salesmanNo;

        /// <summary>
        /// 营业员编号
        /// </summary>
        public string SalesmanNo
        {
            get => salesmanNo;
            set
            {
                if (string.Equals(salesmanNo, value))
                {
                    return;
                }
                salesmanNo = value;
                OnPropertyChanged(nameof(this.SalesmanNo));
            }
        }

        private string salesmanName;

        /// <summary>
        /// 营业员名字
        /// </summary>
        public string SalesmanName
        {
            get => salesmanName;
            set
            {
                if (string.Equals(salesmanName, value))
                {
                    return;
                }
                salesmanName = value;
                OnPropertyChanged(nameof(this.SalesmanName));
            }
        }

        /// <summary>
        /// 系统交易单号「销售:OrderPayNo，退货:OrderRefundNo」（OrderTradeNo）
        /// </summary>
        public string OrderTradeNo => this.OrderType == MiveDorSaleOrderType.Sale
            ? this.OrderPayNo
            : this.OrderRefundNo;

        /// <summary>
        /// 第三方交易单号「销售:ChannelPayNo，退货:ChannelRefundNo」（ChannelTradeNo）
        /// </summary>
        public string ChannelTradeNo => this.OrderType == MiveDorSaleOrderType.Sale
            ? this.ChannelPayNo
            : this.ChannelRefundNo;

        /// <summary>
        /// An int, so values besides the documented 0 and 1 are stored unchanged.
        /// </summary>
        private Int32 stereotype;
        /// <summary>
        /// 进销存单据适配版本类型「新版:1,旧版(默认):0」（Stereotype）
        /// </summary>
        public int Stereotype
        {
            get => stereotype;
            set
            {
                if (stereotype == value)
                {
                    return;
                }
                stereotype = value;
                OnPropertyChanged(nameof(this.Stereotype));
            }
        }

        /// <summary>
        /// A plain flag. It does not affect Uploadstatus or any other upload field.
        /// </summary>
        private bool isLocalOrder;
        /// <summary>
        /// 是否小票订单「是:true，否:false」（IsLocalOrder）
        /// </summary>
        public bool IsLocalOrder
        {
            get => isLocalOrder;
            set
            {
                if (isLocalOrder == value)
                {
                    return;
                }
                isLocalOrder = value;
                OnPropertyChanged(nameof(this.IsLocalOrder));
            }
        }
        /// <summary>
        /// Free text like Saledate. It is not copied from the original order when Orgtradeno or
        /// OrgtradeID is set.
        /// </summary>
        private string orgSaleDate;
        /// <summary>
        /// 原单销售日期
        /// </summary>
        public string OrgSaleDate
        {
            get => orgSaleDate;
            set
            {
                if (string.Equals(orgSaleDate, value))
                {
                    return;
                }
                orgSaleDate = value;
                OnPropertyChanged(nameof(this.OrgSaleDate));
            }
        }
        /// <summary>
        /// The documented format is not checked or produced here. A value of the wrong length is
        /// stored as given.
        /// </summary>
        private string terminalTime;
        /// <summary>
        /// “YYYYMMDDhhmmss”年（四位数）月（两位数）日（两位数）时（两位数）分（两位数）秒（两位数）
        /// </summary>
        public string TerminalTime
        {
            get => terminalTime;
            set
            {
                if (string.Equals(terminalTime, value))
                {
                    return;
                }
                terminalTime = value;
                OnPropertyChanged(nameof(this.TerminalTime));
            }
        }
        /// <summary>
        /// Kept as a string so that leading zeros in the six-digit trace survive. This class does
        /// not increment it.
        /// </summary>
        private string terminalTrace;
        /// <summary>
        /// 终端日志，由终端生成（ 冲第一笔交易的单号开始，每增加1加1。 6位数字字符串）
        /// </summary>
        public string TerminalTrace
        {
            get => terminalTrace;
            set
            {
                if (string.Equals(terminalTrace, value))
                {
                    return;
                }
                terminalTrace = value;
                OnPropertyChanged(nameof(this.TerminalTrace));
            }
        }
        /// <summary>
        /// 门店生成的授权标识
        /// </summary>
        private string outTradeNo;
        /// <summary>
        /// Stored as given. Nothing links it to OrderPayNo, TerminalTrace or the other trade
        /// numbers.
        /// </summary>
        public string OutTradeNo
        {
            get => outTradeNo;
            set
            {
                if (string.Equals(outTradeNo, value))
                {
                    return;
                }
                outTradeNo = value;
                OnPropertyChanged(nameof(this.OutTradeNo));
            }
        }

        /// <summary>
        /// The explicit null matches the default for a string field. The setter does not trim, so a
        /// code with a trailing space and the same code without it count as different values.
        /// </summary>
        private string payCode = null;
        /// <summary>
        /// 付款码（PayCode）（退货会员信息为空）（可能会有空格）
        /// </summary>
        public string PayCode
        {
            get => payCode;
            set
            {
                if (string.Equals(payCode, value))
                {
                    return;
                }
                payCode = value;
                OnPropertyChanged(nameof(this.PayCode));
            }
        }

        /// <summary>
        /// Set by callers. No status change in this class raises it automatically.
        /// </summary>
        private bool isExceptionOrder;

        /// <summary>
        /// 是否异常订单
        /// </summary>
        public bool IsExceptionOrder
        {
            get => isExceptionOrder;
            set
            {
                if (isExceptionOrder == value)
                {
                    return;
                }
                isExceptionOrder = value;
                OnPropertyChanged(nameof(this.IsExceptionOrder));
            }
        }

        /// <summary>
        /// Kept apart from OrderType even though both hold a MiveDorSaleOrderType. OrderTradeNo and
        /// ChannelTradeNo read only OrderType, so setting this one neither changes nor announces
        /// them.
        /// </summary>
        private MiveDorSaleOrderType miveDorSaleOrderType;

        /// <summary>
        /// 订单类型「正常:0，正向扫码:1，反向扫码:2，无码销售（无需针对无码处理）:3，未支付:4，唤醒订单:5」（saleOrderType）
        /// </summary>
        public MiveDorSaleOrderType MiveDorSaleOrderType
        {
            get => miveDorSaleOrderType;
            set
            {
                if (miveDorSaleOrderType == value)
                {
                    return;
                }
                miveDorSaleOrderType = value;
                OnPropertyChanged(nameof(this.MiveDorSaleOrderType));
            }
        }

        /// <summary>
        /// Has no summary. Stored and announced only as itself, and it does not rescale
        /// Totalquantity.
        /// </summary>
        private string weightUnitName;

        public string WeightUnitName
        {
            get => weightUnitName;
            set
            {
                if (string.Equals(weightUnitName, value))
                {
                    return;
                }
                weightUnitName = value;
                OnPropertyChanged(nameof(this.WeightUnitName));
            }
        }

        /// <summary>
        /// 普通价计算的订单金额（不含打折、有数量（重量）或重量型用量，主要针对称重品类优惠使用计算）
        /// </summary>
        private decimal orderSubtotal;

        /// <summary>
        /// Stored as assigned. It is not recomputed from Amount or Totalquantity when those change.
        /// </summary>
        public decimal OrderSubtotal
        {
            get => orderSubtotal;
            set
            {
                if (Equals(orderSubtotal, value))
                {
                    return;
                }
                orderSubtotal = value;
                OnPropertyChanged(nameof(this.OrderSubtotal));
            }
        }

        /// <summary>
        /// 源单取单顾客取的编号（RefundAuthId）
        /// </summary>
        private string refundAuthId;

        /// <summary>
        /// 源单取单顾客取的编号
        /// </summary>
        public string RefundAuthId
        {
            // RefundAuthId and RefundAuthCode are independent strings. Setting one does not clear
            // or check the other.
            get => refundAuthId;
            set
            {
                if (string.Equals(refundAuthId, value))
                {
                    return;
                }
                refundAuthId = value;
                OnPropertyChanged(nameof(this.RefundAuthId));
            }
        }

        /// <summary>
        /// 源单退货码（RefundAuthCode）
        /// </summary>
        private string refundAuthCode;

        /// <summary>
        /// Stored exactly as given. Like the other string setters, only an ordinally different
        /// value raises a notification.
        /// </summary>
        public string RefundAuthCode
        {
            get => refundAuthCode;
            set
            {
                if (string.Equals(refundAuthCode, value))
                {
                    return;
                }
                refundAuthCode = value;
                OnPropertyChanged(nameof(this.RefundAuthCode));
            }
        }
    }
}
