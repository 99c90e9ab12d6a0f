namespace Product.Model
{
    /// <summary>
    /// Tag reference sent in the product payload.
    /// </summary>
    public class ProductTagVo
    {
        /// <summary>
        ///标签Id
        /// </summary>
        public long? tagId { get; set; }

        /// <summary>
        /// 标签名
        /// </summary>
        public string tagName { get; set; }
    }
}
