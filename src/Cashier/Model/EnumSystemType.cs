namespace Cashier.Model
{
    /// <summary>
    /// 系统类型
    /// </summary>
    public enum EnumSystemType
    {
        ALL = -1,//9.5后不区分渠道了
        /// <summary>
        /// 不区分渠道了
        /// </summary>
        WindowsPOSPRO = 13,//9.5后不区分渠道了
        /// <summary>
        /// Values are not in declaration order: WindowsPOS is 4, below WindowsPOSPRO.
        /// </summary>
        WindowsPOS = 4
    }
}
