/*
 * Maps PosOrderPay to pos_order_pay with a Guid Id key. It excludes six properties, among them
 * MemberCardPassword and the refund terminal fields, so they are never written to or read from the
 * table.
 */
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class PosOrderPayClassMapper : ClassMapper<PosOrderPay>
    {
        public PosOrderPayClassMapper()
        {
            Table("pos_order_pay");
            Map(o => o.Id).Key(KeyType.Guid);

            Map(o => o.MemberCardPassword).Ignore();
            Map(o => o.CouponChannel).Ignore();
            Map(o => o.Tag).Ignore();
            Map(o => o.CardDeductResult).Ignore();
            Map(o => o.RefundTerminalTime).Ignore();
            Map(o => o.RefundTerminalTrace).Ignore();
            AutoMap();
        }
    }
}
