namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// productPluInfo may be null. Each PluInfo pairs a label id with its scale code, which may
    /// also be null.
    /// </summary>
    public class ProductPLUUpdateDto
    {
        /// <summary>
        /// 更新结果
        /// </summary>
        public List<PluInfo>? productPluInfo { get; set; }

        /// <summary>
        /// 提示语
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Success { get; set; }
 
    }

    /// <summary>
    /// 商品标签编码信息
    /// </summary>
    public class PluInfo
    {   
        /// <summary>
        /// 商品标签编号
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 电子秤码
        /// </summary>
        public string? steelyardCode { get; set; }
    }
}
