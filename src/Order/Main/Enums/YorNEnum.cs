namespace Order.Main.Enums
{
    /// <summary>
    /// 是否：0 否，1 是
    /// </summary>
    public enum YorNEnum
    {
        NO = 0,
        YES = 1,
    }
}
