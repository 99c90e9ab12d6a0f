/*
 * Describes an order working set. It gives read-only views of one order's header, ext info, pay
 * flows, discounts and product lines. Other members load an order by number, create, snapshot,
 * clear and save it, or add and remove lines, flows and discounts. DeleteOrder is the only
 * asynchronous member.
 */
using Cashier.Dtos.Pay;
using Order.Core.Models.OrderEntitys;

namespace Order.Core.Interfaces;

public interface IOrderService
{
    SymeDorOrderExt SymeDorOrderExt { get; }
    IReadOnlyList<SymeDorOrderFlow> OrderFlows { get; }
    IReadOnlyList<SymeDorOrderDiscount> OrderDiscounts { get; }
    IReadOnlyList<SymeDorOrderDetail> OrderProducts { get; }
    SymeDorOrder OrderInfo { get; }
    bool IsEmpty { get; }
    OrderEntity GetOrder(string orderNo, bool forceChangeCurOrder = false);
    OrderEntity GetOrderEntity(string orderNo);
    void CreateOrder();
    bool Save();
    Task<bool> DeleteOrder(string orderNo);
    void ClearAll();
    OrderEntity GetSnapshot();
    void AddProduct(SymeDorOrderDetail product);
    void ClearProduct();
    void RemoveDbProduct(string orderNo);
    void AddPayFlow(SymeDorOrderFlow orderFlow);
    void RemovePayFlow(string payFlowNo);
    void AddDiscount(SymeDorOrderDiscount orderDiscount);
    void ClearDiscounts();
    void SaveInfo(SymeDorOrder order);
    void SetMobilePaySuccess(PayResultDataDto data);
    void SetMobilePayFail(PayResultDataDto data);
    bool SetOrderInfoDiscAmt(string orderNo);
    void SetOrderSuccess(bool isOffLineOrder = false);
    void SaveOrderExtInfo(SymeDorOrderExt ext);
}
