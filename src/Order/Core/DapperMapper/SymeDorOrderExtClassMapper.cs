/*
 * Maps SymeDorOrderExt to symedor_order_ext for DapperExtensions, with Id as an identity key and
 * the remaining properties auto-mapped.
 */
using DapperExtensions.Mapper;
using Order.Core.Models.OrderEntitys;

namespace Order.Core.DapperMapper
{
    public class SymeDorOrderExtClassMapper : ClassMapper<SymeDorOrderExt>
    {
        public SymeDorOrderExtClassMapper()
        {
            this.Table("symedor_order_ext");
            this.Map(o => o.Id).Key(KeyType.Identity);
            AutoMap();
        }
    }
}
