using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 分类（pos_product_category）
    /// </summary>
    public class PosProductCategory
    {
        [Name("id")] public long Id { get; set; }

        /// <summary>
        ///分类编码
        /// </summary>
        [Name("pcNo")] public string PcNo { get; set; }

        /// <summary>
        ///分类名称
        /// </summary>
        [Name("pcName")] public string PcName { get; set; }

        /// <summary>
        ///分类级别
        /// </summary>
        [Name("pcLevel")] public int PcLevel { get; set; }

        /// <summary>
        ///分类类型 0分类
        /// </summary>
        [Name("pcType")] public int PcType { get; set; }
    }
}
