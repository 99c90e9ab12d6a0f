/*
 * Implements IProductLibService with only the members inherited from BaseService.
 */
using Cashier.Service.Interface;

namespace Cashier.Service
{
    public class ProductLibService : BaseService, IProductLibService
    {
    }
}
