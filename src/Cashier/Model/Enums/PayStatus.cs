/*
 * Payment states with implicit values: NotPaid 0, Paid 1 and Closed 2.
 */
namespace Cashier.Model.Enums;

public enum PayStatus
{
    NotPaid,
    Paid,
    Closed
}
