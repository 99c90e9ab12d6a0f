namespace Product.Model
{
    /// <summary>
    /// Packaging or accessory line that belongs to a combined product.
    /// </summary>
    public class ProductPackageVo
    {
        ///  <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// 打包时重量固定：0-不固定 1-固定。用于打包时码上秤后将对应的重量传递给组合商品。（针对商品系统）
        /// </summary>
        public int packageType { get; set; }

        /// <summary>
        /// 商品slaveid
        /// </summary>
        public long slaveId { get; set; }

        /// <summary>
        /// slave名称  (slaveId)
        /// </summary>
        public string slaveName { get; set; }

        /// <summary>
        /// 数量，单位数量
        /// </summary>
        public int slaveNum { get; set; }

        /// <summary>
        /// slave商品规格id
        /// </summary>
        public long slaveSpecId { get; set; }

        /// <summary>
        /// 附料类型：1-辅料 2-包装
        /// </summary>
        public long slaveType { get; set; }


    }
}
