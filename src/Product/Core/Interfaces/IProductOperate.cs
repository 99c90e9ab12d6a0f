namespace Product.Core.Interfaces
{
    /// <summary>
    /// Parameterless UI actions; implementers gather any input themselves.
    /// </summary>
    public interface IProductOperate
    {
        /// <summary>
        /// 添加商品
        /// </summary>
        void AddProduct();
        /// <summary>
        /// 批量新增商品
        /// </summary>
        void AddBetchProduct();
        /// <summary>
        /// 打包
        /// </summary>
        void PackingMainView();
    }
}
