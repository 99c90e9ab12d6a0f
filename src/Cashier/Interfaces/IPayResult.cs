/*
 * Takes in a PayResultObject through its single setter method.
 */
using Cashier.Model.Pay;

namespace Cashier.Interfaces;

public interface IPayResult
{
    void SetPayResult(PayResultObject @object);
}
