/*
 * Declares an order service with no members of its own; it meets IOrderService, which declares
 * none, and takes everything else from BaseService.
 */
using Cashier.Common.Config;
using Cashier.Infrastructure.Http;
using Cashier.Infrastructure.Http.Request;
using Cashier.Infrastructure.Security;
using Cashier.Model.RequestParam;
using Cashier.Service.Interface;
using NLog;

namespace Cashier.Service
{
    public class OrderService : BaseService, IOrderService
    {
    }
}
