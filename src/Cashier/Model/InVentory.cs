namespace Cashier.Model
{
    /// <summary>
    /// 库存
    /// </summary>
    public class InVentory
    {
        /// <summary>
        /// 金额
        /// </summary>
        public int amount { get; set; }

        /// <summary>
        /// 营业员
        /// </summary>
        public string assistant { get; set; }

        /// <summary>
        /// 商品条码
        /// </summary>
        public string barCode { get; set; }

        /// <summary>
        /// 批号
        /// </summary>
        public string batch { get; set; }

        /// <summary>
        /// 品牌编码
        /// </summary>
        public string brandCode { get; set; }

        /// <summary>
        /// 品牌名称
        /// </summary>
        public string brandName { get; set; }

        /// <summary>
        /// 收银员
        /// </summary>
        public string cashier { get; set; }

        /// <summary>
        /// 类目名称
        /// </summary>
        public string categoryName { get; set; }

        /// <summary>
        /// 类目编号
        /// </summary>
        public string categoryNo { get; set; }

        /// <summary>
        /// 成本价
        /// </summary>
        public int costPrice { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public string createDate { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string createUser { get; set; }

        /// <summary>
        /// 地区ID
        /// </summary>
        public int districtId { get; set; }

        /// <summary>
        /// Nothing in this class reads this value. Like searchValue, it is a plain string that
        /// stays null unless set.
        /// </summary>
        public string eqSearchValue { get; set; }

        /// <summary>
        /// ID
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 升序
        /// </summary>
        public string isAsc { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// 修改日期
        /// </summary>
        public string modifyDate { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string modifyUser { get; set; }

        /// <summary>
        /// 库存编号
        /// </summary>
        public string no { get; set; }

        /// <summary>
        /// 排序字段
        /// </summary>
        public string orderColumn { get; set; }

        /// <summary>
        /// Paging settings are carried on the same object as the stock figures. Both are int and
        /// default to 0 when not assigned. The class checks no range, so a consumer that needs a
        /// positive page or size has to set them.
        /// </summary>
        public int pageNum { get; set; }

        /// <summary>
        /// This shares pageNum's default of 0, and no lower or upper bound is enforced here.
        /// </summary>
        public int pageSize { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        public string productName { get; set; }

        /// <summary>
        /// 0--未盘点 1--已盘点
        /// </summary>
        public string pstatus { get; set; }

        /// <summary>
        /// 采购价
        /// </summary>
        public int purPrice { get; set; }

        /// <summary>
        /// 采购员
        /// </summary>
        public string purchase { get; set; }

        /// <summary>
        /// 采购规格
        /// </summary>
        public int purchaseSpec { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int qty { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int quantity { get; set; }

        /// <summary>
        /// 销售额
        /// </summary>
        public int saleAmount { get; set; }

        /// <summary>
        /// 销售价
        /// </summary>
        public int salePrice { get; set; }

        /// <summary>
        /// This is search text kept next to the stock data, and it has no effect on any other
        /// property of this class.
        /// </summary>
        public string searchValue { get; set; }

        /// <summary>
        /// 店长
        /// </summary>
        public string shopManager { get; set; }

        /// <summary>
        /// 01--正常 02--锁定
        /// </summary>
        public string spStatus { get; set; }

        /// <summary>
        /// 规格
        /// </summary>
        public string specName { get; set; }

        /// <summary>
        /// 门店编号
        /// </summary>
        public string storeCode { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary>
        public string storeName { get; set; }

        /// <summary>
        /// 门店状态
        /// </summary>
        public string storeStatus { get; set; }

        /// <summary>
        /// 门店类型
        /// </summary>
        public string storeType { get; set; }

        /// <summary>
        ///规格编号
        /// </summary>
        public string subNo { get; set; }

        /// <summary>
        /// 主管
        /// </summary>
        public string supervisor { get; set; }

        /// <summary>
        /// 供应商名称
        /// </summary>
        public string supplierName { get; set; }

        /// <summary>
        /// 供应商编码
        /// </summary>
        public string supplierNo { get; set; }

        /// <summary>
        /// 租户ID
        /// </summary>
        public int tenantId { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string unitName { get; set; }

        /// <summary>
        /// 仓库名称
        /// </summary>
        public string warehouseName { get; set; }

        /// <summary>
        /// 仓库编号
        /// </summary>
        public string warehouseNo { get; set; }
    }
}
