using System.Collections.Generic;
using Cashier.Model.SaleOrder.Sync;

namespace Cashier.Model
{
    /// <summary>
    /// 云退单
    /// </summary>
    public class UploadAbnormalOrderModel
    {
        /// <summary>
        /// 客户端版本号
        /// </summary>
        public string clientVersion { get; set; }
        /// <summary>
        /// 异常及操作明细
        /// </summary>
        public List<OperateRecordListItem> operateRecordList { set; get; }
        /// <summary>
        /// POS机号
        /// </summary>
        public long posId { set; get; }
        /// <summary>
        /// POS机号
        /// </summary>
        public string posNo { set; get; }
        /// <summary>
        /// 门店ID
        /// </summary>
        public long storeId { set; get; }
        /// <summary>
        /// This number defaults to 0 when not set and is sent as 0.
        /// </summary>
        public int systemType { set; get; }
        public long tenantId { set; get; }
    }

    public class OperateRecordListItem
    {
        /// <summary>
        /// With Newtonsoft.Json defaults an enum is written as its number. Changing the numbering
        /// of EnumAbnormalType therefore changes the value uploaded for the same kind of record.
        /// </summary>
        public EnumAbnormalType abnormalType { get; set; }

        /// <summary>
        /// 授权人
        /// </summary>
        public string accreditUser { set; get; }

        /// <summary>
        /// 授权人编号
        /// </summary>
        public long accreditUserId { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal amount { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        public string createDate { set; get; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal discountAmount { get; set; }

        /// <summary>
        /// This list is not initialized, so it is null until assigned and is written as null under
        /// default serializer settings.
        /// </summary>
        public List<OperateDetailListItem> operateDetailList { set; get; }

        public string orderNo { set; get; }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal originalAmount { get; set; }

        /// <summary>
        /// 售价
        /// </summary>
        public decimal originalPrice { get; set; }

        /// <summary>
        /// 售价
        /// </summary>
        public decimal price { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        public long productId { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string productName { get; set; }

        /// <summary>
        /// 退款数
        /// </summary>
        public decimal quantity { get; set; }

        /// <summary>
        /// 规格编号
        /// </summary>
        public long specId { get; set; }

        /// <summary>
        /// 规格编码
        /// </summary>
        public string specName { set; get; }

        /// <summary>
        /// 操作人
        /// </summary>
        public string workUser { get; set; }

        /// <summary>
        /// 操作人（StaffId）
        /// </summary>
        public long workUserId { get; set; }

        /// <summary>
        /// POS 机异常退单流水编号
        /// </summary>
        public long clientAbnormalId { get; set; }

        /// <summary>
        /// This is paired with clientAbnormalId as an identifier from the POS side. Neither is
        /// generated in this class, and both default to 0.
        /// </summary>
        public long clientOrderId { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { set; get; }
    }

    /// <summary>
    /// 退单详情
    /// </summary>
    public class OperateDetailListItem
    {
        /// <summary>
        /// 金额
        /// </summary>
        public decimal amount { get; set; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal discountAmount { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal originalAmount { get; set; }

        /// <summary>
        /// 原售价
        /// </summary>
        public decimal originalPrice { get; set; }

        /// <summary>
        /// 售价
        /// </summary>
        public decimal price { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        public long productId { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        public string productName { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal quantity { get; set; }

        /// <summary>
        /// 规格编号
        /// </summary>
        public long specId { get; set; }
        /// <summary>
        /// 规格编码
        /// </summary>
        public string specName { set; get; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { set; get; }
    }
}
