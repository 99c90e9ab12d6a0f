namespace Infrastructure.DTO.TaxCategories
{
    public class TaxRateReq
    {
        public string goodsName { get; set; }
        /// <summary>
        /// The defaults ask for the first page of 50 entries.
        /// </summary>
        public int pageNum { get; set; } = 1;
        public int pageSize { get; set; } = 50;
    }
}
