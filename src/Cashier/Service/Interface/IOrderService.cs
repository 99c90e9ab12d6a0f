namespace Cashier.Service.Interface
{
    /// <summary>
    /// 订单服务
    /// </summary>
    public interface IOrderService
    {
    }
}
