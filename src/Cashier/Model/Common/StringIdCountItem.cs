namespace Cashier.Model.Common
{
    /// <summary>
    /// Pairs a string id with the number of child items under it.
    /// </summary>
    public class StringIdCountItem
    {
        /// <summary>
        /// 字符串Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 子项数量
        /// </summary>
        public int ItemCount { get; set; }
    }
}
