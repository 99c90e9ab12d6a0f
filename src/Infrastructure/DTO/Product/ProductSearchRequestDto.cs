using System.Collections.Generic;

namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 标签打印选择商品的查询条件；未设置的成员不参与筛选
    /// </summary>
    public class ProductSearchRequestDto
    {
        /// <summary>
        /// 修改时间起（含），yyyy/MM/dd HH:mm:ss
        /// </summary>
        public string GreaterTime { get; set; }

        /// <summary>
        /// 修改时间止（含），yyyy/MM/dd HH:mm:ss
        /// </summary>
        public string LessTime { get; set; }

        /// <summary>
        /// 搜索的商品编码：条码、名称、助记码或拼音码中含有它的商品
        /// </summary>
        public string Keyword { get; set; }

        /// <summary>
        /// 分类Id，含其下级分类；0 为全部
        /// </summary>
        public List<long> ProductCategoryIds { get; set; }

        /// <summary>
        /// 页码，从1开始
        /// </summary>
        public int PageIndex { get; set; } = 1;

        /// <summary>
        /// 页大小，0 或以下不分页
        /// </summary>
        public int PageSize { get; set; }
    }
}
