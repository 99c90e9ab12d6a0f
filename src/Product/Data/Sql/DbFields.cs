namespace Product.Data.Sql
{
    /// <summary>
    /// 存储常用的字段名  
    /// </summary>
    public static class DbFields
    {
        /// <summary>
        /// storeId
        /// </summary>
        public const string StoreId = "storeId";

        /// <summary>
        /// tenantId
        /// </summary>
        public const string TenantId = "tenantId";

    }
}
