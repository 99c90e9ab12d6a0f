namespace Order.Core.Enums
{
    /// <summary>
    /// Numbered 1 to 5, so 0 matches no member.
    /// </summary>
    public enum ThirdOrderStatus
    {
        WaitPrep = 1,
        WaitReceive = 2,
        Delivering = 3,
        Delivered = 4,
        Canceled = 5,
    }
}
