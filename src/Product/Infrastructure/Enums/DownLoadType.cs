namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 商品数据下载类型
    /// </summary>
    public enum DownLoadType
    {
        /// <summary>
        /// 全量文件（表名.csv）：写入前清空原表
        /// </summary>
        All,
        NewAll,
        Incr,
        Csv = All,
        IncrCsv = Incr + 1,
        IncrDataCsv
    }
}
