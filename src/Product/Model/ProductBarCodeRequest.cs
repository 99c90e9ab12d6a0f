/*
 * Request carrying the productTypeEnum and slaveProductTypeEnum values as plain strings.
 */
namespace Product.Model
{
    public class ProductBarCodeRequest
    {
        public string productTypeEnum { get; set; }
        public string slaveProductTypeEnum { get; set; }
    }
}
