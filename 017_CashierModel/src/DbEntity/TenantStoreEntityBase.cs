namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// Base for rows that belong to one tenant's store.
    /// </summary>
    public class TenantStoreEntityBase
    {
        public long Id { get; set; }
    }
}
