namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 商品图片
    /// </summary>
    public class PosProductImageDto : ProductBase
    {
        /// <summary>
        /// ID
        /// </summary>
        public long Id { get; set; }
        /// <summary>
		/// 商家ID
		/// </summary>
        public long StoreId { get; set; }
        /// <summary>
        /// 员工业绩集团ID
        /// </summary>
        public long? BrandGroupId { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public long ProductId { get; set; }

        /// <summary>
        /// 规格ID
        /// </summary>
        public long SpecId { get; set; }

        /// <summary>
        /// 存储地址
        /// </summary>
        public string StorageAddress { get; set; }

        /// <summary>
        /// 图片类型
        /// </summary>
        public int ImageType { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string? Memo { get; set; }

        /// <summary>
        /// 数据状态
        /// </summary>
        public int DataStatus { get; set; }
    }
}
