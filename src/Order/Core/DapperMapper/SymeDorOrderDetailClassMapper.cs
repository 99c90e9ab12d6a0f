/*
 * Maps SymeDorOrderDetail to symedor_order_detail for DapperExtensions, with Id as an identity key
 * and the remaining properties auto-mapped.
 */
using DapperExtensions.Mapper;
using Order.Core.Models.OrderEntitys;

namespace Order.Core.DapperMapper
{
    public class SymeDorOrderDetailClassMapper : ClassMapper<SymeDorOrderDetail>
    {
        public SymeDorOrderDetailClassMapper()
        {
            this.Table("symedor_order_detail");
            this.Map(o => o.Id).Key(KeyType.Identity);
            AutoMap();
        }
    }
}
