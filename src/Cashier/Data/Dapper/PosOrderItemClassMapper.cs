/*
 * Maps PosOrderItem to pos_order_item with a Guid Id key. It excludes a long list of properties
 * that only live on the object (display text, packing, stock, price bounds, returned quantities
 * and master-item fields). As a result, DapperExtensions inserts, updates and selects touch only
 * the remaining properties, which AutoMap maps by name.
 */
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class PosOrderItemClassMapper : ClassMapper<PosOrderItem>
    {
        public PosOrderItemClassMapper()
        {
            Table("pos_order_item");
            Map(o => o.Id).Key(KeyType.Guid);
            // Each Ignore must run before AutoMap; AutoMap skips properties that are already
            // mapped, so an ignore placed after it would have no effect on the mapping.
            Map(o => o.showName).Ignore();
            Map(o => o.IsShowSalePrice).Ignore();
            Map(o => o.PreferentialShareds).Ignore();
            Map(o=>o.RemainingPayShareAmount).Ignore();
            Map(o => o.FinalVolatileMemberPrice).Ignore();
            Map(o => o.VolatileMemberLevelId).Ignore();
            Map(o => o.PackingPrice).Ignore();
            Map(o => o.PackingQuantity).Ignore();
            Map(o => o.PackingAmount).Ignore();
            Map(o => o.maxPrice).Ignore();
            Map(o => o.minPrice).Ignore();
            Map(o => o.FullName).Ignore();
            Map(o => o.IsJinPrice).Ignore();
            Map(o => o.ReturnedQuantities).Ignore();
            Map(o => o.ShowQuantity).Ignore();
            Map(o => o.ShowWeightUnitName).Ignore();
            Map(o => o.CurrentOrderType).Ignore();
            Map(o => o.StockQuantity).Ignore();
            Map(o => o.OverSellFlag).Ignore();
            Map(o => o.StorageAddress).Ignore();
            Map(o => o.PackageType).Ignore();
            Map(o => o.SpecType).Ignore();
            Map(o => o.MasterInvQuantity).Ignore();
            Map(o => o.MasterId).Ignore();
            Map(o => o.MasterSpecId).Ignore();
            Map(o => o.MasterOverSellFlag).Ignore();
            Map(o => o.MasterPuName).Ignore();
            AutoMap();
        }
    }
}
