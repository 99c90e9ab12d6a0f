namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 从托管云查询到的 税收分类编号、税率、对应税收分类的简称
    /// </summary>
    public class TaxInfoDto
    {
        /// <summary>
        /// 分类编号、税收编码
        /// </summary>
        public string? taxCode { get; set; }

        /// <summary>
        /// 税收分类对应的税率
        /// </summary>
        public long? taxRate { get; set; }

        /// <summary>
        /// 与税率对应的商品名
        /// </summary>
        public string? taxGoodsName { get; set; }
    }
}
