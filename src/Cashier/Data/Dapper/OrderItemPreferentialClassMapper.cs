/*
 * Maps OrderItemPreferential to pos_order_item_preferential, with Id as a Guid key and the
 * remaining properties mapped by name.
 */
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class OrderItemPreferentialClassMapper : ClassMapper<OrderItemPreferential>
    {
        public OrderItemPreferentialClassMapper()
        {
            Table("pos_order_item_preferential");
            Map(o => o.Id).Key(KeyType.Guid);
            AutoMap();
        }
    }
}
