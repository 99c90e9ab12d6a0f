namespace Cashier.Model.Sys.Setting
{
    /// <summary>
    /// Receipt layout switches. The names carry no attributes, so stored field names must match
    /// these members exactly, mixed snake and camel case included. A field absent from the stored
    /// data keeps its default: a flag stays false and hides that element, and a number stays 0.
    /// logoPath and qrCodePath hold the images for the head and tail logos. bottom_memo_info is
    /// text, unlike the flags around it.
    /// </summary>
    public class CloudSaleReceiptSetting
    {
        public int type { get; set; }
        //配置标题信息  title
        /// <summary>
        /// 显示重量
        /// </summary>
        public bool show_weight { get; set; }
        /// <summary>
        /// 显示店内logo
        /// </summary>
        public bool show_head_logo { get; set; }
        /// <summary>
        /// logo图片路径
        /// </summary>
        public string logoPath { get; set; }
        /// <summary>
        /// 店名
        /// </summary>
        public bool top_shop_name { get; set; }
        /// <summary>
        /// 订单类型
        /// </summary>
        public bool top_order_type { get; set; }
        /// <summary>
        /// 流水号显示
        /// </summary>
        public bool top_serial_num { get; set; }
        /// <summary>
        /// 流水号显示位数
        /// </summary>
        public int serialBit { get; set; }
        /// <summary>
        /// 流水起始位
        /// </summary>
        public int serialStart { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public bool top_order_no { get; set; }
        /// <summary>
        /// 收银员
        /// </summary>
        public bool top_cashier { get; set; }
        /// <summary>
        /// 开单时间
        /// </summary>
        public bool top_sale_time { get; set; }
        //配置列表信息  list
        /// <summary>
        /// 产品名称
        /// </summary>
        public bool list_goods_name { get; set; }
        /// <summary>
        /// 产品数量
        /// </summary>
        public bool list_quantity { get; set; }
        /// <summary>
        /// 产品单价
        /// </summary>
        public bool list_single_price { get; set; }
        /// <summary>
        /// 产品总价格
        /// </summary>
        public bool list_total { get; set; }
        /// <summary>
        /// 产品条码
        /// </summary>
        public bool list_code { get; set; }
        /// <summary>
        /// 产品原价价格
        /// </summary>
        public bool list_origin_price { get; set; }
        //配置支付，优惠合计  payInfo
        /// <summary>
        /// 收银明细区实际收取
        /// </summary>
        public bool bottom_receive_count { get; set; }
        /// <summary>
        /// 收银明细区应收
        /// </summary>
        public bool bottom_receive { get; set; }
        /// <summary>
        /// 收银明细区原价
        /// </summary>
        public bool bottom_origin_price { get; set; }
        /// <summary>
        /// 收银明细区优惠
        /// </summary>
        public bool bottom_reduce { get; set; }
        /// <summary>
        /// 查看更多支付明细
        /// </summary>
        public bool bottom_pay_detail { get; set; }
        /// <summary>
        /// 会员账户
        /// </summary>
        public bool vip_no { get; set; }
        /// <summary>
        /// 会员积分
        /// </summary>
        public bool vip_point { get; set; }
        /// <summary>
        /// 会员当前积分
        /// </summary>
        public bool vip_current_point { get; set; }
        /// <summary>
        /// 会员姓名
        /// </summary>
        public bool vip_name { get; set; }
        /// <summary>
        /// 会员余额
        /// </summary>
        public bool vip_money { get; set; }
        /// <summary>
        /// 票号
        /// </summary>
        public bool show_ticket_no { get; set; }
        /// <summary>
        /// 会员备注
        /// </summary>
        public string bottom_memo_info { get; set; }
        /// <summary>
        /// 显示客服电话
        /// </summary>
        public bool bottom_phone { get; set; }
        /// <summary>
        /// 显示小票尾部logo
        /// </summary>      
        public bool show_tail_logo { get; set; }
        /// <summary>
        /// 小票尾部logo地址
        /// </summary>
        public string qrCodePath { get; set; }
        /// <summary>
        /// 显示营业员
        /// </summary>
        public bool top_assistant { get; set; }
        /// <summary>
        /// 会员领取券金额
        /// </summary>
        public bool show_member_coupons { get; set; }

        // 配置 显示桌号
        public bool show_table_no { get; set; }
        /// <summary>
        /// 正常--显示"0.00"，不显示-
        /// </summary>
        public bool is_normal_price_amount_enabled { get; set; }
        /// <summary>
        /// 去除小数位尾数
        /// </summary>
        public bool is_fraction_trimed_amount_enabled { get; set; }
    }
}
