namespace Cashier.Data.Sql;

/// <summary>
/// Const values are copied into callers, so other assemblies need recompiling after a change.
/// </summary>
public static class DbFields
{
    /// <summary>
    /// 店铺逻辑ID
    /// </summary>
    public const string StoreId = "storeId";

    /// <summary>
    /// 租户逻辑ID
    /// </summary>
    public const string TenantId = "tenantId";
}
