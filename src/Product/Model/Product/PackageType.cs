namespace Product.Model.Product
{
    /// <summary>
    /// 商品关系类型（pos_product_contact.type）：1 装箱，2 组装
    /// </summary>
    public enum PackageType
    {
        SpecPack = 2
    }
}
