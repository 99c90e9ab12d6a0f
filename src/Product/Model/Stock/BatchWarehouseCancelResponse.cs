using Product.Model.Response;
using System.Collections.Generic;

namespace Product.Model.Stock
{
    /// <summary>
    /// 报损的返回
    /// </summary>
    public class BatchWarehouseCancelResponse : ProductResBase
    {
        /// <summary>
        /// Serialised under the key "InvWasteListResp". Newtonsoft matches keys case-insensitively
        /// when reading.
        /// </summary>
        public InvWasteListResp InvWasteListResp { get; set; }
    }

    /// <summary>
    /// The saved loss report as returned. total and totalPrice are text, so they are displayed in
    /// the server's format.
    /// </summary>
    public class InvWasteListResp
    {
        /// <summary>
        /// Holds the creator as the server sends it, as plain text.
        /// </summary>
        public string createUser { get; set; }
        public long id { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public string total { get; set; }
        /// <summary>
        /// 成本
        /// </summary>
        public string totalPrice { get; set; }
        /// <summary>
        /// 单据模板号
        /// </summary>
        public string wasteNo { get; set; }
        /// <summary>
        /// 报损原因
        /// </summary>
        public string wasteReason { get; set; }
        /// <summary>
        ///  报损类型的模板号
        /// </summary>
        public string wasteSpecies { get; set; }
        /// <summary>
        /// 报损时间
        /// </summary>
        public string wasteTime { get; set; }
        /// <summary>
        /// 报损类型 为中文
        /// </summary>
        public string wasteTypeConvert { get; set; }
        /// <summary>
        /// 报损商品列表
        /// </summary>
        public List<InvWasteListVo> wasteList { get; set; }
    }
    /// <summary>
    /// One product line of the returned report. wastePrice is numeric but wasteTotalPrice is text.
    /// </summary>
    public class InvWasteListVo
    {
        /// <summary>
        /// 商品批次
        /// </summary>
        public string batchNo { get; set; }
        /// <summary>
        /// 商品图片
        /// </summary>
        public string coverImageAddress { get; set; }
        /// <summary>
        /// Barcode and name are copied from the product at report time.
        /// </summary>
        public string productBarCode { get; set; }
        public string productName { get; set; }
        /// <summary>
        /// 生产日期
        /// </summary>
        public string productionDate { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string unitName { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public decimal wastePrice { get; set; }
        /// <summary>
        /// 报损数量
        /// </summary>
        public decimal wasteQuantity { get; set; }
        /// <summary>
        /// Kept as text, so it is not recalculated from wastePrice times wasteQuantity here.
        /// </summary>
        public string wasteTotalPrice { get; set; }
    }
}
