namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 商品数据下载类型
    /// </summary>
    public enum DownLoadType
    {
        All,
        NewAll,
        Incr,
        Csv,
        IncrCsv,
        IncrDataCsv
    }
}
