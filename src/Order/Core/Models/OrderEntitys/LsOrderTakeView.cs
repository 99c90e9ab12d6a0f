using CsvHelper.Configuration.Attributes;
using DapperExtensions.Mapper;
using Order.Infrastructure.Attr;

namespace Order.Core.Models.OrderEntitys
{
    /// <summary>
    /// A local row of ls_order_take_view. With no Name attributes, CSV headers bind to the
    /// PascalCase property names. OrderTag defaults to three comma-separated flags, "0,0,0", and
    /// edits should keep all three positions.
    /// </summary>
    [DownloadDataMetaAttribute(TableName = "ls_order_take_view")]
    public class LsOrderTakeView
    {

        /// <summary>
        ///     订单号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        ///     外卖单号
        /// </summary>
        public string TakeNo { get; set; }
        /// <summary>
        ///     渠道订单号
        /// </summary>
        public string ChannelOrderNo { get; set; }
        /// <summary>
        ///     订单渠道
        /// </summary>
        public int OrderChannel { get; set; }
        /// <summary>
        ///     订单状态
        /// </summary>
        public int OrderStatus { get; set; }
        /// <summary>
        ///     订单来源
        /// </summary>
        public int OrderSource { get; set; }
        /// <summary>
        ///     配送状态
        /// </summary>
        public int DeliveryStatus { get; set; }
        /// <summary>
        ///     打包类型
        ///     和store_take_way的food_Type打包类型一致
        /// </summary>
        public int FoodType { get; set; }
        /// <summary>
        ///     订单备注
        /// </summary>
        public string Memo { get; set; }
        /// <summary>
        ///     收货人
        /// </summary>
        public string RecipientName { get; set; }
        /// <summary>
        ///     收货人电话
        /// </summary>
        public string RecipientPhone { get; set; }
        /// <summary>
        ///     收货人地址
        /// </summary>
        public string RecipientAddress { get; set; }
        /// <summary>
        ///     菜品总数量
        /// </summary>
        public int ProductNum { get; set; }
        /// <summary>
        ///     发票抬头
        /// </summary>
        public string InvoiceTitle { get; set; }
        /// <summary>
        ///     纳税人识别号
        /// </summary>
        public string TaxpayerId { get; set; }
        /// <summary>
        ///     下单时间
        /// </summary>
        public string OrderTime { get; set; }
        /// <summary>
        ///     送货时间
        /// </summary>
        public string EstimateArrivalTime { get; set; }
        /// <summary>
        ///     配送方式
        /// </summary>
        public int DeliveryType { get; set; }
        /// <summary>
        ///     回滚原因
        /// </summary>
        public string RollbackMemo { get; set; }
        /// <summary>
        ///     数据状态
        /// </summary>
        public int DataStatus { get; set; }
        /// <summary>
        ///     创建日期
        /// </summary>
        public string CreateTime { get; set; }
        /// <summary>
        ///     更新日期
        /// </summary>
        public string UpdateTime { get; set; }
        /// <summary>
        ///     门店id
        /// </summary>
        public string StoreId { get; set; }
        /// <summary>
        ///     门店名称
        /// </summary>
        public string StoreName { get; set; }
        /// <summary>
        ///     门店编码
        /// </summary>
        public string StoreCode { get; set; }

        public int RefundStatus { get; set; }
        /// <summary>
        /// TenantId and StoreId are strings here but numbers on the response shapes, so values
        /// copied in need converting to text.
        /// </summary>
        public string TenantId { get; set; }
        /// <summary>
        /// Defaults to 1, not 0, for rows built without a reservation type.
        /// </summary>
        public int ReservationType { get; set; } = 1;
        /// <summary>
        ///     定位在哪个block 打印，*，撤回，进行中，已完成
        /// </summary>
        public string CallTime { get; set; }
        /// <summary>
        /// CallNumber is distinct from CallNums below, which defaults to 1.
        /// </summary>
        public int CallNumber { get; set; }
        /// <summary>
        ///     号码类型
        ///     '小票号,0
        ///     外卖单号,1
        ///     取餐号,2'
        /// </summary>
        public int CallNumberType { get; set; }
        /// <summary>
        ///     出餐时间
        /// </summary>
        public string ProdCplTime { get; set; }
        /// <summary>
        ///     预约取件时间
        /// </summary>
        public string PickupTime { get; set; }

        /// <summary>
        ///     订单标识
        ///     "收银通:外卖管理-外卖设置-拣货信息；
        ///     第一位是否激活菜品组；第二位是否完成的是否显示，第-位是否堂食单"
        /// </summary>
        public string OrderTag { get; set; } = "0,0,0";
        /// <summary>
        /// This and the remaining string columns, ProductListJson included, start as empty strings
        /// rather than null. ProductListJson may therefore hold no JSON at all, and readers must
        /// handle that case.
        /// </summary>
        public string CreateUser { get; set; } = string.Empty;
        /// <summary>
        ///     创建日期
        /// </summary>
        public string CreateDate { get; set; } = string.Empty;
        public string ModifyUser { get; set; } = string.Empty;
        /// <summary>
        ///     修改日期
        /// </summary>
        public string ModifyDate { get; set; } = string.Empty;
        /// <summary>
        /// 商品列表
        /// </summary>
        public string ProductListJson { get; set; } = string.Empty;
        public int CallNums { get; set; } = 1;
    }
}
