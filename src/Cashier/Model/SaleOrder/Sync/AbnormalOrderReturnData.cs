/*
 * Holds a tenant id and a list of client-side abnormal order ids.
 */
using System.Collections.Generic;

namespace Cashier.Model.SaleOrder.Sync
{
    public class AbnormalOrderReturnData
    {
        public string tenantId { get; set; }

        public List<string> clientAbnormalId { get; set; }

    }
}
