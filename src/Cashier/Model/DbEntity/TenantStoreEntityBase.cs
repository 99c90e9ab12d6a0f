namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// Base for rows that belong to one tenant's store.
    /// </summary>
    public class TenantStoreEntityBase
    {
        public long Id { get; set; }

        /// <summary>
        /// 租户ID
        /// </summary>
        public long TenantId { get; set; }

        /// <summary>
        /// 门店ID
        /// </summary>
        public long StoreId { get; set; }
    }
}
