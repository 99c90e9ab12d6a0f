/*
 * Approval states numbered 1 to 4; no member has value 0, so a default-initialized value matches
 * no name.
 */
namespace Cashier.Model
{
    public enum EnumApprovalStatus
    {
        APPROVED = 1,
        TURN_DOWN = 2,
        APPROVAL_PENDING = 3,
        WITHOUT_THE_APPROVAL = 4
    }
}
