/*
 * Handles three IoT take-order messages: new order, update notice and refund. Each call takes an
 * expired-message flag and returns a bool.
 */
using Order.Core.Models.TakeOrder;

namespace Order.Core.Interfaces;
/// <summary>
/// 处理iot接收,存入数据库,提供给前端获取订单列表
/// </summary>
public interface ITakeOrderIotService
{
    Task<bool> OrderComing(IotTakeOrderEventGet iot, bool isMessageExpired);
    Task<bool> OrderComingUpdate(IotThirdOrderEventNotice notice, bool isMessageExpired);
    Task<bool> OrderComingRefund(IotThirdOrderEventRefund notice, bool isMessageExpired);
}
