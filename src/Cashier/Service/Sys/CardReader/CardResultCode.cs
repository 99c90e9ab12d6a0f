namespace Cashier.Service.Sys.CardReader
{
    /// <summary>
    /// Return codes of the HW300 magnetic-stripe reader's ReadCard and WriteCard.
    /// </summary>
    public enum CardResultCode
    {
        Success = 0,
        串口无法使用 = 1,
        操作超时 = 2,
        读卡失败 = 3,
    }
}
