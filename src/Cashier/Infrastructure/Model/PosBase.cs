namespace Cashier.Infrastructure.Model
{
    /// <summary>
    /// Base for rows kept in the pos_* tables. The dates are strings, so ordering by them needs
    /// parsing.
    /// </summary>
    public class PosBase
    {
        /// <summary>
        /// 创建时间
        /// </summary>
        public string createDate { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string createuser { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public string modifydate { get; set; }
    }
}
