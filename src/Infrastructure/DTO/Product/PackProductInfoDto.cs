namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 捆绑销售返还信息
    /// </summary>
    public class PackProductInfoDto
    {
        /// <summary>
        /// 消息
        /// </summary>
        public string ServiceMsg { get; set; }

        /// <summary>
        /// 主商品ID
        /// </summary>
        public long MasterId { get; set; }

        /// <summary>
        /// 主商品减数量
        /// </summary>
        public decimal MasterReduceNum { get; set; }

        /// <summary>
        /// 主商品规格
        /// </summary>
        public long MasterSpecId { get; set; }

        /// <summary>
        /// 子商品返数量
        /// </summary>
        public decimal SlaveProductAddNum { get; set; }

        /// <summary>
        /// 子商品ID
        /// </summary>
        public long SlaveProductId { get; set; }

        /// <summary>
        /// 子商品规格
        /// </summary>
        public long SlaveProductSpecId { get; set; }
    }
}
