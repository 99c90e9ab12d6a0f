/*
 * Maps PosOrder to pos_order with a Guid Id key. It also excludes fifteen properties that live
 * only on the object, so that inserts, updates and selects through DapperExtensions never
 * reference columns with those names.
 */
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class PosOrderClassMapper : ClassMapper<PosOrder>
    {
        public PosOrderClassMapper()
        {
            Table("pos_order");
            Map(o => o.Id).Key(KeyType.Guid);
            // A new property added to PosOrder without a matching column must be listed here
            // before AutoMap, or generated SQL will name a missing column.
            Map(o => o.Index).Ignore();
            Map(o => o.IsChecked).Ignore();
            Map(o => o.MemberIdentity).Ignore();
            Map(o=>o.MaskedMemberIdentity).Ignore();
            Map(o => o.IsProvideTips).Ignore();
            Map(o => o.OrderTradeNo).Ignore();
            Map(o => o.ChannelTradeNo).Ignore();
            Map(o => o.IsLocalOrder).Ignore();
            Map(o => o.Stereotype).Ignore();
            Map(o => o.OrgSaleDate).Ignore();
            Map(o => o.MiveDorSaleOrderType).Ignore();
            Map(o=>o.OrderSubtotal).Ignore();
            Map(o => o.MemberLevelName).Ignore();
            Map(o => o.RefundAuthCode).Ignore();
            Map(o => o.RefundAuthId).Ignore();

            AutoMap();
        }
    }
}
