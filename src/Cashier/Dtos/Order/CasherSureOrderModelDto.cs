using System;

namespace Cashier.Dtos.Order
{
    /// <summary>
    /// Cashier confirmation payload. Amount is the amount received and OrderAmount is the dishes
    /// total, so the two can differ.
    /// </summary>
    public class CasherSureOrderModelDto
    {
        /// <summary>
        /// 订单id（收银端判断订单是否是直接收款的时候确认订单这个需要必传）
        /// </summary>
        public long OrderId { get; set; }

        /// <summary>
        /// 支付流水Id
        /// </summary>
        public long FlowId { get; set; }

        public string OrderNo { get; set; }
        /// <summary>
        /// Uses the SymeDorOrderExtDto.IsCashierSure coding: 0 unconfirmed, 1 confirmed.
        /// </summary>
        public int IsCashierSure { get; set; }
        /// <summary>
        /// ShiftId and PosId are longs, while DeviceId is a string.
        /// </summary>
        public long ShiftId { get; set; }

        public long PosId { get; set; }

        public string DeviceId { get; set; }
        /// <summary>
        /// 实收金额
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// 菜品总额
        /// </summary>
        public decimal OrderAmount { get; set; }
        /// <summary>
        /// OrderCreateTime and UpdateTime are strings, while ModifyTime is a DateTime, so their
        /// formats are set by whoever fills them.
        /// </summary>
        public string OrderCreateTime { get; set; }
        public int PayStatusCode { get; set; }
        /// <summary>
        /// 外管编码
        /// </summary>
        public string PmSign { get; set; }
        /// <summary>
        /// 外管编码描述
        /// </summary>
        public string PmsignName { get; set; }
        public string UpdateTime { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 创建人id
        /// </summary>
        public long CreateUserId { get; set; }
        /// <summary>
        /// 创建人名称
        /// </summary>
        public string? CreateUserName { get; set; }
        /// <summary>
        /// 修改人id
        /// </summary>
        public long ModifyUserId { get; set; }
        /// <summary>
        /// 修改人名称
        /// </summary>
        public string? ModifyUserName { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime ModifyTime { get; set; }
        /// <summary>
        /// 终端交易时间
        /// </summary>
        public string? TerminalTime { get; set; }
        /// <summary>
        /// 第三方终端交易流水号
        /// </summary>
        public string? TerminalTrace { get; set; }
        /// <summary>
        /// 商户交易单号
        /// </summary>
        public string? OutTradeNo { get; set; }
        /// <summary>
        /// N7；0/null-普通type，1-n7类型支付
        /// </summary>
        public int IsN7 { get; set; }
        /// <summary>
        /// 慧收银保存的支付方式信息
        /// </summary>
        public string ThridPayContent { get; set; }
    }
}
