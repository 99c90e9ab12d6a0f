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
    }
}
