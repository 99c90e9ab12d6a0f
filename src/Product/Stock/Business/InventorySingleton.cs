/*
 * Keeps one lazily created, process-wide instance whose settable IsChangeInventory flag lets
 * separate code note and check that inventory data has changed.
 */
namespace Product.Stock.Business
{
    public class InventorySingleton
    {
        // 私有构造函数，防止实例化
        private InventorySingleton()
        {
        }

        // 使用 Lazy 实现线程安全的延迟初始化单例
        private static readonly Lazy<InventorySingleton> _instance = new Lazy<InventorySingleton>(() => new InventorySingleton());

        // 提供单例实例的静态属性
        public static InventorySingleton Instance => _instance.Value;

        // 表示是否有数据发生变化
        public bool IsChangeInventory { get; set; }
    }
}
