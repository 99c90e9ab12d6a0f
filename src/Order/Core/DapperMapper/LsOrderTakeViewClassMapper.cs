/*
 * Maps LsOrderTakeView to ls_order_take_view, keyed by OrderNo as an assigned key the caller must
 * supply, not one the database generates.
 */
using DapperExtensions.Mapper;
using Order.Core.Models.OrderEntitys;

namespace Order.Core.DapperMapper
{
    public class LsOrderTakeViewClassMapper : ClassMapper<LsOrderTakeView>
    {
        public LsOrderTakeViewClassMapper()
        {
            this.Table("ls_order_take_view");
            this.Map(o => o.OrderNo).Key(KeyType.Assigned);
            AutoMap();
        }
    }
}
