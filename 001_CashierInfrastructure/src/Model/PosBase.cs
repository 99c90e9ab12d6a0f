namespace Cashier.Infrastructure.Model
{
    /// <summary>
    /// Base for rows kept in the pos_* tables. modifydate is a string, so ordering by it needs
    /// parsing.
    /// </summary>
    public class PosBase
    {
        /// <summary>
        /// 修改时间
        /// </summary>
        public string modifydate { get; set; }
    }
}
