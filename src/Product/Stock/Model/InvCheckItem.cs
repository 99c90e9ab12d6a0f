using Prism.Mvvm;

namespace Product.Stock.Model
{
    /// <summary>
    /// 记录中的商品预览行
    /// </summary>
    public class InvCheckItem : BindableBase
    {
        public string ProductName { get; set; }

        /// <summary>
        /// 数量文本，如 "x2"
        /// </summary>
        public string CheckAfterQuantity { get; set; }
    }
}
