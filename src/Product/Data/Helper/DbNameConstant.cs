namespace Product.Data.Helper
{
    /// <summary>
    /// 商品库表名
    /// </summary>
    public class DbNameConstant
    {
        public const string ProductContact = "pos_product_contact";
        public const string ProductExtra = "pos_product_extra";
    }
}
