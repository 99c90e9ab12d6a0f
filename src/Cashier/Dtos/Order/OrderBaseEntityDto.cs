/*
 * Identity fields inherited by order line, discount, flow, points and header records: record id,
 * brand group, tenant, store, cashier and till.
 */
namespace Cashier.Dtos.Order
{
    public class OrderBaseEntityDto
    {
        public long Id { get; set; }
        public long BrandGroupId { get; set; }

        public long TenantId { get; set; }
        public string StoreId { get; set; }

        public string StoreName { get; set; }

        public string StoreCode { get; set; }
        public long CashierId { get; set; }
        public string CashierName { get; set; }
        public string PosNo { get; set; }
    }
}
