namespace Product.Model
{
    /// <summary>
    /// Component line of a combined product.
    /// </summary>
    public class ProductSlaveVo
    {
        /// <summary>
        /// 商品slaveid
        /// </summary>
        public long slaveId { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal slaveNum { get; set; }

        /// <summary>
        /// slave商品规格
        /// </summary>
        public long slaveSpecId { get; set; }
        /// <summary>
        /// 分组规则
        /// </summary>
        public string groupRule { get; set; }

    }
}
