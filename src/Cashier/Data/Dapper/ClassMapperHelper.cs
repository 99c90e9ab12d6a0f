/*
 * Configures DapperExtensions mappings for five entities. Each mapper binds its entity to a table
 * of the same name and marks the id property as a Guid key. Two of them also exclude properties
 * from persistence. Each constructor calls AutoMap last, so that AutoMap maps the remaining public
 * properties by name without redoing the key or the ignores already set.
 */
using System.Transactions;
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class dictionary_tableClassMapper : ClassMapper<dictionary_table>
    {
        public dictionary_tableClassMapper()
        {
            Table("dictionary_table");
            Map(o => o.id).Key(KeyType.Guid);
            AutoMap();
        }
    }

    public class pos_electronic_balanceClassMapper : ClassMapper<pos_electronic_balance>
    {
        public pos_electronic_balanceClassMapper()
        {
            Table("pos_electronic_balance");
            Map(o => o.id).Key(KeyType.Guid);
            AutoMap();
        }
    }

    public class pos_hangOrder_infoClassMapper : ClassMapper<pos_hangOrder_info>
    {
        public pos_hangOrder_infoClassMapper()
        {
            Table("pos_hangOrder_info");
            Map(o => o.id).Key(KeyType.Guid);
            AutoMap();
        }
    }

    public class pos_member_recharge_flowClassMapper: ClassMapper<pos_member_recharge_flow>
    {
        public pos_member_recharge_flowClassMapper()
        {
            Table("pos_member_recharge_flow");
            Map(o => o.id).Key(KeyType.Guid);
            // TotalRecharge is excluded, so it is neither read from nor written to
            // pos_member_recharge_flow.
            Map(o => o.TotalRecharge).Ignore();
            AutoMap();
        }
    }

    public class pos_product_InBalanceClassMapper : ClassMapper<pos_product_InBalance>
    {
        public pos_product_InBalanceClassMapper()
        {
            Table("pos_product_InBalance");
            Map(o => o.id).Key(KeyType.Guid);
            // labelNo and SpecId exist only on the object and have no columns in
            // pos_product_InBalance.
            Map(o => o.labelNo).Ignore();
            Map(o => o.SpecId).Ignore();
            AutoMap();
        }
    }
}
