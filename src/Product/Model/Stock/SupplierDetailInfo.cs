/*
 * Flat supplier record holding the name, contact person, phone, street address and province, city
 * and county codes, all as strings.
 */
namespace Product.Model.Stock
{
    public class SupplierDetailInfo
    {
        public string address { get; set; }
        public string cityCode { get; set; }
        public string contacts { get; set; }
        public string countyCode { get; set; }
        public string phone { get; set; }
        public string provinceCode { get; set; }
        public string supplierName { get; set; }
    }
}
