/*
 * Registers DapperExtensions table mappings for the cashier's order, abnormal-order,
 * point-exchange, shift-summary, login, pay-mode and permission entities. Each mapper names its
 * table, marks its key as assigned, excludes some properties, then lets AutoMap map the rest by
 * name.
 */
using Cashier.Common.Model;
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper;

public class OrderPreferentialClassMapper : ClassMapper<OrderPreferential>
{
    public OrderPreferentialClassMapper()
    {
        Table("pos_order_preferential");
        // An assigned key means the caller must set Id before insert, because the database does
        // not generate it.
        Map(o => o.Id).Key(KeyType.Assigned);
        // AutoMap runs last so that it skips the properties already mapped above and only adds the
        // remaining ones by name.
        AutoMap();
    }
}

/// <summary>
/// 异常单
/// </summary>
public class PosOrderAbnormalClassMapper : ClassMapper<PosOrderAbnormal>
{
    public PosOrderAbnormalClassMapper()
    {
        Table("pos_order_abnormal");
        Map(o => o.id).Key(KeyType.Assigned);
        // An ignored property is left out of the SELECT, INSERT and UPDATE statements that
        // DapperExtensions generates, so this list is not saved or loaded through this mapper.
        Map(o => o.operateDetailList).Ignore();

        AutoMap();
    }
}

/// <summary>
/// 异常单
/// </summary>
public class PosOrderAbnormalDetailClassMapper : ClassMapper<PosOrderAbnormalDetail>
{
    public PosOrderAbnormalDetailClassMapper()
    {
        Table("pos_abnormal_detail");
        Map(o => o.id).Key(KeyType.Assigned);
        AutoMap();
    }
}

/// <summary>
/// 积分兑换单
/// </summary>
public class PointExchangeOrderClassMapper : ClassMapper<PointExchangeOrder>
{
    public PointExchangeOrderClassMapper()
    {
        Table("pos_point_exchange_order");
        Map(o => o.Id).Key(KeyType.Assigned);
        AutoMap();
    }
}

/// <summary>
/// 积分兑换单项目
/// </summary>
public class PointExchangeOrderItemClassMapper : ClassMapper<PointExchangeOrderItem>
{
    public PointExchangeOrderItemClassMapper()
    {
        Table("pos_point_exchange_order_item");
        Map(o => o.Id).Key(KeyType.Assigned);
        AutoMap();
    }
}

public class ShiftProductItemClassMapper : ClassMapper<ShiftProductItem>
{
    public ShiftProductItemClassMapper()
    {
        Table("pos_shift_product_item");
        Map(o => o.Id).Key(KeyType.Assigned);
        AutoMap();
    }
}

public class ShiftProductCategoryItemClassMapper : ClassMapper<ShiftProductCategoryItem>
{
    public ShiftProductCategoryItemClassMapper()
    {
        Table("pos_shift_product_category_item");
        Map(o => o.Id).Key(KeyType.Assigned);
        AutoMap();
    }
}

public class pos_user_login_dataClassMapper : ClassMapper<pos_user_login_data>
{
    public pos_user_login_dataClassMapper()
    {
        Table("pos_user_login_data");
        // The two key maps make userid plus loginType a composite key, so gets, updates and
        // deletes match on both columns.
        Map(o => o.userid).Key(KeyType.Assigned);
        Map(o => o.loginType).Key(KeyType.Assigned);
        Map(o => o.defultPassword).Ignore();
        AutoMap();
    }
}
public class SymeDorPayModeClassMapper : ClassMapper<SymeDorPayMode>
{
    public SymeDorPayModeClassMapper()
    {
        Table("symedor_pay_mode");
        Map(o => o.Id).Key(KeyType.Assigned);
        // Both amounts are left out of the statements generated for symedor_pay_mode.
        Map(o => o.ReceivableMoney).Ignore();
        Map(o => o.InputMoney).Ignore();
        AutoMap();
    }
}
public class pos_user_permissionClassMapper : ClassMapper<pos_user_permission>
{
    public pos_user_permissionClassMapper()
    {
        Table("pos_user_permission");
        // Only userid is the key here.
        Map(o => o.userid).Key(KeyType.Assigned);
        AutoMap();
    }
}
