using Cashier.Common.Config;
using Cashier.Infrastructure.Http;
using Cashier.Infrastructure.Http.Request;
using Cashier.Infrastructure.Security;
using Cashier.Model.Data;
using Cashier.Model.RequestParam;
using Cashier.Model.Response.QueryOrder;
using Cashier.Service.Interface;
using NLog;

namespace Cashier.Service
{
    public class OrderService : BaseService, IOrderService
    {
    }
}
