/*
 * Payment ways declared on one line: SCAN 0, QRCODE 1, CASH 2, BOOKKEEPING 3 and MEMBER_CARD 4.
 */
namespace Cashier.Model.Enums
{
    public enum PayWayEnum
    {
        SCAN = 0, QRCODE, CASH, BOOKKEEPING, MEMBER_CARD
    }
}
