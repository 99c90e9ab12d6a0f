using Cashier.Model.Enums;
using Cashier.Model.Enums.Member;

namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// One member stored-value flow row, either a top-up or a refund. rechargeAmount is the top-up
    /// value and sendAmount the bonus, and TotalRecharge adds them: a 1000 top-up with 100 bonus
    /// gives 1100. Refund rows point back through orgTradeId and orgTradeNo, and refundFlag tells
    /// the kinds apart. UploadStatus, UploadMessage, TryCount and UploadTime track sending the row
    /// to the server.
    /// </summary>
    public class pos_member_recharge_flow
    {
        /// <summary>
        /// Local primary key. rechargeNo is the business serial number.
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// 充值流水号
        /// </summary>
        public string rechargeNo { get; set; }

        /// <summary>
        /// 交易时间，yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string rechargeDate { get; set; }


        /// <summary>
        /// 会员姓名
        /// </summary>
        public string memberName { get; set; }

        /// <summary>
        /// 会员手机号
        /// </summary>
        public string memberMobile { get; set; }

        /// <summary>
        /// 会员编号
        /// </summary>
        public string memberNo { get; set; }


        /// <summary>
        /// 会员ID
        /// </summary>
        public long memberId { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string memberCardNo { get; set; }

        /// <summary>
        /// 应付金额*，等同于充值金额，足额充值时与收取金额相同
        /// </summary>
        public decimal rechargeAmount { get; set; }
        /// <summary>
        /// 收取金额*，应收款，等同于本次支付金额
        /// </summary>
        public decimal receiableAmount { get; set; }


        /// <summary>
        /// 赠送金额*，等同于本次优惠金额
        /// </summary>
        public decimal sendAmount { get; set; }
        /// <summary>
        /// 处理赠送的金额
        /// </summary>
        public decimal handleGiveAmount { get; set; }

        /// <summary>
        /// 处理次数
        /// </summary>
        public int handleTime { get; set; }


        /// <summary>
        /// 充值订单ID
        /// </summary>
        public long masterId { get; set; }
        /// <summary>
        /// 订单来源
        /// </summary>
        public int orderSource { get; set; }


        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }


        /// <summary>
        /// 方式编码
        /// </summary>
        public long payMethodId { get; set; }
        /// <summary>
        /// 方式名称
        /// </summary>
        public string payMethodName { get; set; }
        /// <summary>
        /// 付款标志
        /// </summary>
        public string payMethodSign { get; set; }
        /// <summary>
        /// POS机号
        /// </summary>
        public string posNo { get; set; }

        /// <summary>
        /// 优惠方案ID
        /// </summary>
        public long rechargeSchemeId { get; set; }

        /// <summary>
        /// 门店ID
        /// </summary>
        public long storeId { get; set; }

        /// <summary>
        /// 租户ID
        /// </summary>
        public long tenantId { get; set; }

        /// <summary>
        /// 总记次，等于执行次数
        /// </summary>
        public int totalTime { get; set; }


        /// <summary>
        /// 交易状态
        /// </summary>
        public string tradeStatus { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int valid { get; set;
        }

        /// <summary>
        /// 服务员ID
        /// </summary>
        public string workerId { get; set; }
        /// <summary>
        /// 服务员名称
        /// </summary>
        public string workerName { get; set; }
        /// <summary>
        /// 服务员编号
        /// </summary>
        public string workerNo { get; set; }


        /// <summary>
        /// 创建日期
        /// </summary>
        public string createDate { get; set; }

        /// <summary>
        /// 创建用户
        /// </summary>
        public string createUser { get; set; }


        /// <summary>
        /// 修改日期
        /// </summary>
        public string modifyDate { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string modifyUser { get; set; }

        /// <summary>
        /// 班次ID
        /// </summary>
        public long shiftId { get; set; }



        /// <summary>
        /// 操作前总储值余额，累计充值（充值金额+赠送金额
        /// </summary>
        public decimal totalBalanceAmount { get; set; }
        /// <summary>
        /// 操作前储值卡余额
        /// </summary>
        public decimal beforeAmount { get; set; }
        /// <summary>
        /// 操作前星币余额
        /// </summary>
        public decimal totalPoint { get; set; }

        /// <summary>
        /// 本次赠送星币
        /// </summary>
        public decimal sendPoint { get; set; }

        /// <summary>
        /// 赠送标签，对象数组转json字符串,[{couponId:1000,couponName:'券名称：赠送者线上充值1000返100元代金券‘}]
        /// </summary>
        public string giveCoupon { get; set; }

        /// <summary>
        /// 原始支付流水号
        /// </summary>
        public string OrderPayNo { get; set; }

        /// <summary>
        /// 渠道支付流水号
        /// </summary>
        public string ChannelPayNo { get; set; }

        /// <summary>
        /// 原始交易单号
        /// </summary>
        public string orgTradeNo { get; set; }

        /// <summary>
        /// 原交易流水ID（如果是退款）
        /// </summary>
        public long orgTradeId { get; set; }

        /// <summary>
        /// 退款流水标记（为0时表示储值流水，建议 1：本店储值流水，2：退款流水）
        /// </summary>
        public int refundFlag { get; set; }
        /// <summary>
        /// 是否整单退款（1退本单 2退原单。当refundFlag为2本字段有意义。整单退款需通过计算得出，即退款流水关联的储值流水已经产生的退款流水>=储值现价-储值赠送）
        /// </summary>
        public int isAllReturn { get; set; }

        /// <summary>
        /// 上传状态
        /// </summary>
        public TaskHandleStatus UploadStatus { get; set; }

        /// <summary>
        /// 上传信息
        /// </summary>
        public string UploadMessage { get; set; }
        /// <summary>
        /// 当前尝试上传次数
        /// </summary>
        public int TryCount { get; set; }
        /// <summary>
        /// 上传到服务器时间
        /// </summary>
        public string UploadTime { get; set; }

        /// <summary>
        /// 总充值
        /// </summary>
        public decimal TotalRecharge => rechargeAmount + sendAmount;

        /// <summary>
        /// No initializer, so a new row starts with the enum's zero value until it is set.
        /// </summary>
        public RechargeOrderType OrderType
        {
            get; set;
        }
        
        /// <summary>
        /// Payment type code and name kept as plain strings, the same pair as on PosOrderPay and
        /// ShiftItem.
        /// </summary>
        public string PaymentTypeCode { get; set; }
        
        public string PaymentType { get; set; }
        /// <summary>
        /// Terminal trace and time of the request behind this flow, stored as text.
        /// </summary>
        public string TerminalTrace { get; set; }

        public string TerminalTime { get; set; }
    }
}
