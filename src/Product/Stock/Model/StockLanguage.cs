namespace Product.Stock.Model
{
    /// <summary>
    /// 库存页面提示文字
    /// </summary>
    public class StockLanguage
    {
        /// <summary>
        /// 提示前缀
        /// </summary>
        public string Tips => "提示：";
    }
}
