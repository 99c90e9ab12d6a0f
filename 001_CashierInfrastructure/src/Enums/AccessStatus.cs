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
        AccessFail,
        AccessSuccess,
        AccessWait,
        CheckSuccess,
        NoAccess,
        NotAccess,
        NotAccessed,
        OFFLINE,
        Passed,
        SubmissionRejected,
        Success,
        UnCheck,
        Unuse,
        授权通过,
        离线模式
    }
}
