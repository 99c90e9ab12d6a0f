namespace Infrastructure.DTO.Promotion
{
    /// <summary>
    /// 活动折扣item
    /// </summary>
    public class DiscountShowItem
    {
        /// <summary>
        /// Name is a plain pass-through over _name. Name and ActivityName are separate values, both
        /// documented as the activity name, and neither sets the other.
        /// </summary>
        private string? _name;
       
        /// <summary>
        /// 活动名称
        /// </summary>
        public string? ActivityName { get; set; }

        /// <summary>
        /// 折扣标签类型
        /// </summary>
        public int? LabelType { get; set; }

        /// <summary>
        /// 活动类型
        /// </summary>
        public int ActivityType { get; set; }

        /// <summary>
        /// 折扣比例
        /// </summary>
        public decimal DiscountRatio { get; set; }

        /// <summary>
        /// 活动名称
        /// </summary>
        public string? Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
    }
}
