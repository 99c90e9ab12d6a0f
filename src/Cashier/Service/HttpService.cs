/*
 * Implements IService with only the members inherited from BaseService.
 */
using Cashier.Service.Interface;

namespace Cashier.Service
{
    public class HttpService : BaseService, IService
    {

    }
}
