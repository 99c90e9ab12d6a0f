using Cashier.Common.Enums;

namespace Order.Main.Service
{
    /// <summary>
    /// Payment flow row for an order. isN7 and ThridPayContent match the symedor_order_ext columns
    /// that PayService reads.
    /// </summary>
    public class PayOrderFlow
    {
        public long id { get; set; }
        /// <summary>
        /// 唯一零售订单号(S+七位设备编号+年月日时分秒+六位流水号)
        /// </summary>
        public string orderNo { get; set; }
        /// <summary>
        /// 签名
        /// </summary>
        public string pmSign { get; set; }


        /// <summary>
        /// 扫呗支付平台系统标识码+支付方式
        /// </summary>
        public string payName { get; set; }

        /// <summary>
        ///三方支付平台产生的交易子订单号
        /// </summary>
        public string outTradeNo { get; set; }

        /// <summary>
        /// 终端时间 yyyyMMddHHmmss
        /// </summary>
        public string traceTime { get; set; }

        /// <summary>
        /// 终端流水 联系扫呗获取
        /// </summary>
        public string traceNo { get; set; }

        /// <summary>
        /// 是否是银行卡（box查询接口只能走老流程）（0：否 1 ：是）
        /// </summary>
        public int isN7 { get; set; }

        /// <summary>
        /// 学校交易保存的三方交易参数集
        /// </summary>
        public string  ThridPayContent { get; set; }
    }
}
