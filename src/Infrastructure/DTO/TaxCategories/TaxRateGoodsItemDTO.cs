/*
 * Standalone copy of the TaxRateGoodsItem fields, with the same names and types, only in a
 * different order.
 */
namespace Infrastructure.DTO.TaxCategories
{
    /// <summary>
    /// 查询商品税收分类响应
    /// </summary>
    
    public class TaxRateGoodsItemDTO
    {
        public string taxRate { get; set; }
        public int goodsCategoryId { get; set; }
        public string rate { get; set; }
        public string invoiceGoodsName { get; set; }

        public string invoiceGoodsNameFormat { get; set; }
        public string taxCode { get; set; }
    }
}
