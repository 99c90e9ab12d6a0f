/*
 * Lists access states as an enum whose members take implicit values in declaration order, counting
 * up from None.
 */
namespace Cashier.Infrastructure.Enums
{
    public enum AccessStatus
    {
        /// <summary>
        /// None is 0; ShareData.AccessStatus starts here.
        /// </summary>
        None,
        Normal,
        Review,
        Reject,
        Access,
        AccessSuccess,
        CheckSuccess,
        NoAccess,
        NotAccess,
        NotAccessed,
        OFFLINE,
        Passed,
        Success,
        UnCheck,
        Unuse,
        /// <summary>
        /// This last member is 15, so new members appended after it leave every earlier value
        /// unchanged.
        /// </summary>
        授权通过
    }
}
