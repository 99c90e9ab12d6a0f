/*
 * Observable view of one payment record and its order, built for binding. Each setter skips work
 * when the value is unchanged, otherwise stores it and calls the OnPropertyChanged inherited from
 * BaseModel. Four enum-typed properties also feed read-only text or flag properties computed on
 * every read; because those have no setter of their own, the owning setter raises their names too,
 * so a bound view refreshes both the raw value and its derived text. The remaining properties are
 * independent identifiers, times and trace numbers held as strings or Int64.
 */
using Cashier.Infrastructure.Model;
using Cashier.Model.Enums;
using System;

namespace Cashier.Model
{
    public class PayMentStateModel : BaseModel
    {
        /// <summary>
        /// Backing fields are private and only written through the matching setters, which keeps
        /// every change paired with its notification.
        /// </summary>
        private Int64 _Id;
        private Int64 _OrderId;
        private string _OrderNo;
        /// <summary>
        /// The enum fields start at each enum's zero value, and the derived description properties
        /// read them without a separate cache.
        /// </summary>
        private TradeOrderType _BusinessType;
        private decimal _Amount;
        private string _OrderCreateTime;
        private MiveDorPaymentMethod _PaymentMethod;
        private TradeStatus _Paymentstatus;
        private OrderVerificationStatus _VerificationStatus;
        private string _VerifiedTime;
        private string _OrderPayNo;
        private string _ChannelPayNo;
        private Int64 _PaymentId;
        private string _terminal_trace;
        private string _terminal_time;
        private string _out_trade_no;
        /// <summary>
        /// id
        /// </summary>
        public Int64 Id
        {
            get { return _Id; }
            set
            {
                // For the Int64 and enum properties, == compares values, so assigning the current
                // value again raises nothing.
                if (this._Id == value)
                    return;
                this._Id = value;
                OnPropertyChanged(nameof(Id));
            }
        }
        /// <summary>
        /// 订单Id
        /// </summary>
        public Int64 OrderId
        {
            get { return _OrderId; }
            set
            {
                if (this._OrderId == value)
                    return;
                this._OrderId = value;
                OnPropertyChanged(nameof(OrderId));
            }
        }
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo
        {
            get { return _OrderNo; }
            set
            {
                // String == compares content rather than references, so assigning an equal string
                // from another source raises no notification; null to null is also treated as
                // unchanged.
                if (this._OrderNo == value)
                    return;
                this._OrderNo = value;
                OnPropertyChanged(nameof(OrderNo));
            }
        }
        /// <summary>
        /// 业务类型(0:销售订单 1：会员充值 2：售后订单 3:问题订单 101:预约 102:健身 103:超快充员工订单销售 104：超快充员工订单充值 98:线下预下单 99:线上小程序预下单)
        /// </summary>
        public TradeOrderType BusinessType
        {
            get { return _BusinessType; }
            set
            {
                if (this._BusinessType == value)
                    return;
                this._BusinessType = value;
                // BusinessTypeDescription has no backing field, so without this extra notification
                // a bound label would keep showing the text of the old business type.
                OnPropertyChanged(nameof(BusinessTypeDescription));
                OnPropertyChanged(nameof(BusinessType));
            }
        }
        /// <summary>
        /// Recomputed on each read by calling GetDescription on the current enum value, so it
        /// always matches BusinessType with nothing to keep in sync.
        /// </summary>
        public string BusinessTypeDescription => BusinessType.GetDescription();


        /// <summary>
        /// 金额
        /// </summary>
        public decimal Amount
        {
            get { return _Amount; }
            set
            {
                if (this._Amount == value)
                    return;
                this._Amount = value;
                OnPropertyChanged(nameof(Amount));
            }
        }
        /// <summary>
        /// 订单创建时间
        /// </summary>
        public string OrderCreateTime
        {
            get { return _OrderCreateTime; }
            set
            {
                if (this._OrderCreateTime == value)
                    return;
                this._OrderCreateTime = value;
                OnPropertyChanged(nameof(OrderCreateTime));
            }
        }
        /// <summary>
        /// 支付类型[JSAPI，NATIVE，app]
        /// </summary>
        public MiveDorPaymentMethod PaymentMethod
        {
            get { return _PaymentMethod; }
            set
            {
                if (this._PaymentMethod == value)
                    return;
                this._PaymentMethod = value;
                // PaymentMethodName is derived from PaymentMethod in the same way and is refreshed
                // here for the same reason.
                OnPropertyChanged(nameof(PaymentMethodName));
                OnPropertyChanged(nameof(PaymentMethod));
            }
        }
        /// <summary>
        /// 账务枚举名称
        /// </summary>
        public string PaymentMethodName => PaymentMethod.GetDescription();
        /// <summary>
        /// 支付状态(0:成功,1:失败,2:关闭,3:处理中)
        /// </summary>
        public TradeStatus Paymentstatus
        {
            get { return _Paymentstatus; }
            set
            {
                if (this._Paymentstatus == value)
                    return;
                this._Paymentstatus = value;
                // PaymentStatusDescription follows Paymentstatus, so both names are raised on each
                // real change of the status.
                OnPropertyChanged(nameof(PaymentStatusDescription));
                OnPropertyChanged(nameof(Paymentstatus));

            }
        }
        /// <summary>
        /// 支付状态枚举名称
        /// </summary>
        public string PaymentStatusDescription => Paymentstatus.GetDescription();
        /// <summary>
        /// 核销状态(0:未核销 1:已核销)
        /// </summary>
        public OrderVerificationStatus VerificationStatus
        {
            get { return _VerificationStatus; }
            set
            {
                if (this._VerificationStatus == value)
                    return;
                this._VerificationStatus = value;
                // Changing the verification status affects two derived members, the description
                // text and the HasVerified flag, so three notifications go out for one change; for
                // example, moving from another status to Verified raises
                // VerificationStatusDescription, HasVerified and VerificationStatus in that order,
                // while assigning the same status again raises none.
                OnPropertyChanged(nameof(VerificationStatusDescription));
                // HasVerified is true only for OrderVerificationStatus.Verified and false for
                // every other value, so it must be refreshed whenever the status changes in either
                // direction.
                OnPropertyChanged(nameof(HasVerified));
                OnPropertyChanged(nameof(VerificationStatus));

            }
        }
        /// <summary>
        /// 核销状态枚举名称
        /// </summary>
        public string VerificationStatusDescription => VerificationStatus.GetDescription();

        /// <summary>
        /// 是否核销过
        /// </summary>
        public bool HasVerified => VerificationStatus == OrderVerificationStatus.Verified;
        /// <summary>
        /// 核销时间
        /// </summary>
        public string VerifiedTime
        {
            get { return _VerifiedTime; }
            set
            {
                if (this._VerifiedTime == value)
                    return;
                this._VerifiedTime = value;
                OnPropertyChanged(nameof(VerifiedTime));
            }
        }
        /// <summary>
        /// 订单支付ID
        /// </summary>
        public string OrderPayNo
        {
            get { return _OrderPayNo; }
            set
            {
                if (this._OrderPayNo == value)
                    return;
                this._OrderPayNo = value;
                OnPropertyChanged(nameof(OrderPayNo));
            }
        }
        /// <summary>
        /// 渠道支付ID
        /// </summary>
        public string ChannelPayNo
        {
            get { return _ChannelPayNo; }
            set
            {
                if (this._ChannelPayNo == value)
                    return;
                this._ChannelPayNo = value;
                OnPropertyChanged(nameof(ChannelPayNo));
            }
        }
        /// <summary>
        /// 支付项ID
        /// </summary>
        public Int64 PaymentId
        {
            get { return _PaymentId; }
            set
            {
                if (this._PaymentId == value)
                    return;
                this._PaymentId = value;
                OnPropertyChanged(nameof(PaymentId));
            }
        }
        /// <summary>
        /// 支付宝输出流水号
        /// </summary>
        public string terminal_trace
        {
            get { return _terminal_trace; }
            set
            {
                if (this._terminal_trace == value)
                    return;
                this._terminal_trace = value;
                OnPropertyChanged(nameof(terminal_trace));
            }
        }
        /// <summary>
        /// 支付宝输出时间
        /// </summary>
        public string terminal_time
        {
            get { return _terminal_time; }
            set
            {
                if (this._terminal_time == value)
                    return;
                this._terminal_time = value;
                OnPropertyChanged(nameof(terminal_time));
            }
        }
        /// <summary>
        /// 微信的交易凭条号
        /// </summary>
        public string out_trade_no
        {
            get { return _out_trade_no; }
            set
            {
                if (this._out_trade_no == value)
                    return;
                this._out_trade_no = value;
                OnPropertyChanged(nameof(out_trade_no));
            }
        }

    }
}
