/*
 * Maps SymeDorOrderFlow to symedor_order_flow for DapperExtensions, with Id as an identity key and
 * the remaining properties auto-mapped.
 */
using DapperExtensions.Mapper;
using Order.Core.Models.OrderEntitys;

namespace Order.Core.DapperMapper
{
    public class SymeDorOrderFlowClassMapper : ClassMapper<SymeDorOrderFlow>
    {
        public SymeDorOrderFlowClassMapper()
        {
            this.Table("symedor_order_flow");
            this.Map(o => o.Id).Key(KeyType.Identity);
            AutoMap();
        }
    }
}
