namespace Infrastructure.Enums
{
    /// <summary>
    /// 跳转到外卖订单页的页签，取值为页签的 Index（JumpTakeoutOrderEvent 发送）
    /// </summary>
    public enum JumpTakeoutOrderEnum
    {
        /// <summary>
        /// 待接单
        /// </summary>
        TakeNew = 1
    }
}
