/*
 * Maps SymeDorOrderDiscount to symedor_order_discount for DapperExtensions, with Id as an identity
 * key and the rest auto-mapped.
 */
using DapperExtensions.Mapper;
using Order.Core.Models.OrderEntitys;

namespace Order.Core.DapperMapper
{
    public class SymeDorOrderDiscountClassMapper : ClassMapper<SymeDorOrderDiscount>
    {
        public SymeDorOrderDiscountClassMapper()
        {
            this.Table("symedor_order_discount");
            this.Map(o => o.Id).Key(KeyType.Identity);
            AutoMap();
        }
    }
}
