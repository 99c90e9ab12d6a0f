namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 商品关系类型（pos_product_contact.type）：0 组合商品明细
    /// </summary>
    public enum ProductContactType
    {
        Detail = 0
    }
}
