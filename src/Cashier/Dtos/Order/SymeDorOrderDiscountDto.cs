using System;

namespace Cashier.Dtos.Order
{
    /// <summary>
    /// One discount on an order. With ActivityType 2 it belongs to a single line, linked through
    /// ProductSaleNo. For an order not yet finished, RefundDiscAmt is the discount times the refund
    /// ratio: a whole-order discount of 10 on 100 received, with 30 refunded, gives 3.
    /// </summary>
    public class SymeDorOrderDiscountDto : OrderBaseEntityDto
    {
        public string OrderNo { get; set; }

        /// <summary>
        /// 类型 1 整单活动； 2 单品活动	
        /// </summary>
        public int ActivityType { get; set; }

        /// <summary>
        /// 活动名称
        /// </summary>
        public string ActivityName { get; set; }

        /// <summary>
        /// 活动类型 见 OrderDiscType
        /// </summary>
        public int DiscountType { get; set; }

        /// <summary>
        /// 活动编号
        /// </summary>
        public string ActivityNumber { get; set; }
        /// <summary>
        /// 1 按金额 2 按折扣 3 备用 4 赠送 5 跟随支付
        /// </summary>
        [Obsolete("请使用GetDiscountModeEnum扩展方法获取，原返回值改为int，对应扩展方法为原实现")]
        public int DiscountModeEnum { get; }
        /// <summary>
        /// 1 按金额 2 按折扣 3 备用 4 赠送 5 跟随支付
        /// </summary>
        public int DiscountMode { get; set; }
        /// <summary>
        /// 折扣比例
        /// </summary>
        public string DiscountRatio { get; set; }

        /// <summary>
        /// 商品销售单号(菜品关联标识)
        /// </summary>
        public string ProductSaleNo { get; set; }

        /// <summary>
        /// 使用金额
        /// </summary>
        public decimal DiscAmt { get; set; }

        /// <summary>
        /// 渠道补贴金额
        /// </summary>
        public decimal ChannelAmt { get; set; }

        /// <summary>
        /// 门店承担金额
        /// </summary>
        public decimal StoreAmt { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Memo { get; set; }

        public string CreateTime { get; set; }
        /// <summary>
        /// LabelType and DiscType below are nullable, so an unset value stays distinct from 0.
        /// </summary>
        public string UpdateTime { get; set; }
        /// <summary>
        /// 折扣标签 -- 抹零，免零 == for 营收统计中心
        /// </summary>
        public int? LabelType { get; set; }

        /// <summary>
        /// 优惠流水号
        /// </summary>
        public string DiscountFlowNo { get; set; }

        /// <summary>
        /// 退款流水
        /// </summary>
        public string RefundFlowNo { get; set; }

        /// <summary>
        /// 已退款金额（累计退款金额）
        /// 新老订单同逻辑：
        /// 退款时：订单未完结退：为整单的优惠*退款总比例（退款总比例按活动类型区分--整单优惠按实收总金额比例，单品优惠按菜品销售总额的比例）；
        /// 如果订单已完结：端上无法实现，云后台退款逻辑，优惠项整单退款；
        /// </summary>
        public decimal RefundDiscAmt { get; set; }

        /// <summary>
        /// 优惠类型（0 其它 1 固定优惠率 2 变动优惠率 3 抹零 4 免零 101 店铺手工优惠 102 微信会员优惠 103支付宝会员优惠 104员工优惠 105整单整品赠送 106会员折扣 107赠品优惠 108支付宝商户优惠 109会员储值优惠 110会员续订特品优惠 111微信优惠 112支付宝优惠)
        /// </summary>
        public int? DiscType { get; set; }

        public int PayDisc { get; set; }
        public int SubtotalDisc { get; set; }

        /// <summary>
        /// 标签文本
        /// </summary>
        public string LabelText { get; set; }


        /// <summary>
        /// For PromotionActType below, any value of 1000 or more counts as a special-price
        /// activity, so test it with &gt;= 1000 rather than listing codes. With 1004, compare
        /// ActivityNumber against ProductSaleNo to find which portion was half price.
        /// </summary>
        public string DiscountTypeName{ get; set; }


        /// <summary>
        /// 营销活动详细类型  >=1000时都算特价活动
        /// 1-标签价 2-会员价 3-成本价 4-原价 5-分享价（417不需要了）6-自定义单价 8-特价 9-称重 10-无价菜 99-厨打备注
        /// 1000-满减活动(满50减30)  1001-满赠活动(满50赠送10元代金卷)
        /// 1002-限时特价  1003-会员特惠  1004-第二份半价（当类型是1004的时候，ActivityNumber字段有意义可以比对与菜品销售单号确定第几份半价）
        /// 1005-满赠商品  1006-赠送商品
        /// 1007-组合特价  1008-组合优惠
        /// 1009-第2份@1元30份   1010-晒单送  1011-充值赠送
        /// </summary>
        public int PromotionActType { get; set; }

        /// <summary>
        /// 促销优惠标记，赠品行为 ProIndexConst.GiveProIndex
        /// </summary>
        public string POrderDiscSign { get; set; }
    }
}
