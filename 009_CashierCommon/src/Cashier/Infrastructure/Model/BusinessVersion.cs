namespace Cashier.Infrastructure.Model
{
    /// <summary>
    /// 业务版本
    /// </summary>
    public enum BusinessVersion
    {
        /// <summary>
        /// 零售版
        /// </summary>
        Retail
    }
}
