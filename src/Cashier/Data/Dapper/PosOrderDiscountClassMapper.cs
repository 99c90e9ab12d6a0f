/*
 * Maps PosOrderDiscount to pos_order_discount with a Guid Id key, and excludes SpecID so no column
 * of that name is read or written.
 */
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class PosOrderDiscountClassMapper : ClassMapper<PosOrderDiscount>
    {
        public PosOrderDiscountClassMapper()
        {
            Table("pos_order_discount");
            Map(o => o.Id).Key(KeyType.Guid);
            Map(o=>o.SpecID).Ignore();
            AutoMap();
        }
    }
}
