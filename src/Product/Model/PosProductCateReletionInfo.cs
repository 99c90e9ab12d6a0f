namespace Product.Model
{
    /// <summary>
    /// Plain DTO that links a product spec to a category or group. None of its properties notify.
    /// </summary>
    public class PosProductCateReletionInfo
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public long Id { get; set; }


        /// <summary>
        /// 上传门店的ID
        /// </summary>
        public long StoreId { get; set; }

        /// <summary>
        /// 租户ID
        /// </summary>
        public long TenantId { get; set; }

        /// <summary>
        /// 商品类目ID
        /// </summary>
        public long CategoryId { get; set; }

        /// <summary>
        /// 商品规格id
        /// </summary>
        public long SpecId { get; set; }

        /// <summary>
        /// 商品id
        /// </summary>
        public long ProductId { get; set; }

        /// <summary>
        /// 关联类目完整路径（逗号分割）
        /// </summary>
        public string CategoryPath { get; set; }

        /// <summary>
        /// 关联类型：0-分类 1-分组
        /// </summary>
        public int PcType { get; set; }

        /// <summary>
        /// 0 否，1 是
        /// </summary>
        public int BuiltIn { get; set; }


        /// <summary>
        /// 类目名称
        /// </summary>
        public string PcName { get; set; }


    }


}
