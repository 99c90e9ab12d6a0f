namespace Printer.Model.Enums
{
    /// <summary>
    /// 打印方向模式
    /// </summary>
    public enum PrintDirectionType
    {
        /// <summary>
        /// Forward is 0, so an unset direction defaults to Forward.
        /// </summary>
        Forward,
        Reverse
    }
}
