namespace Product.Stock
{
    /// <summary>
    /// 业务事件类型
    /// </summary>
    public enum BusEventType
    {
        /// <summary>
        /// 打印
        /// </summary>
        PrintEvent
    }
}
