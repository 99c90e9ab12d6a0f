namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 商品组合关系
    /// </summary>
    public class PosProductContactDto
    {
        /// <summary>
        /// 关系ID
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// 商家ID
        /// </summary>
        public long StoreId { get; set; }

        /// <summary>
        /// 父商品ID
        /// </summary>
        public long MasterId { get; set; }

        /// <summary>
        /// 父商品规格ID
        /// </summary>
        public long MasterSpecId { get; set; }
       
        /// <summary>
        /// 父商品类型
        /// </summary>
        public int MasterType { get; set; }

        /// <summary>
        /// 子商品ID
        /// </summary>
        public long SlaveId { get; set; }

        /// <summary>
        /// 子商品规格ID
        /// </summary>
        public long SlaveSpecId { get; set; }

        /// <summary>
        /// 子商品类型
        /// </summary>
        public long SlaveType { get; set; }

        /// <summary>
        /// 关系数量
        /// </summary>
        public decimal SlaveNum { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string? Memo { get; set; }

        /// <summary>
        /// 数据状态
        /// </summary>
        public int DataStatus { get; set; }
        
        /// <summary>
        /// 商品关联类型
        /// </summary>
        public int? Type { get; set; }
        
        /// <summary>
        /// 分组规则
        /// </summary>
        public string? GroupRule { get; set; }
    }
}
