using Infrastructure.Enums;

namespace Infrastructure.DTO.Product
{
    #region 订单分类的枚举对象
    /// <summary>
    /// 商品查询筛选条件
    /// </summary>
    public class ProductOrderDto
    {
        /// <summary>
        /// 编号
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// 排序方式
        /// </summary>
        public OrderEnum orderEnum { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public string CreateDate { get; set; }
    }
    #endregion
}
