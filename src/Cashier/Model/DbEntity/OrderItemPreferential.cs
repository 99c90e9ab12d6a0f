/*
 * Item discount detail entity, carrying just a long Id key.
 */
namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 商品优惠明细
    /// </summary>
    public class OrderItemPreferential
    {
        public long Id { get; set; }
    }
}
