/*
 * Maps SymeDorOrder to symedor_order for DapperExtensions, with Id as an identity key and the
 * remaining properties auto-mapped.
 */
using DapperExtensions.Mapper;
using Order.Core.Models.OrderEntitys;

namespace Order.Core.DapperMapper
{
    public class SymeDorOrderClassMapper : ClassMapper<SymeDorOrder>
    {
        public SymeDorOrderClassMapper()
        {
            this.Table("symedor_order");
            this.Map(o => o.Id).Key(KeyType.Identity);
            AutoMap();
        }
    }
}
