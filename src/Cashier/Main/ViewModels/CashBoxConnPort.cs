/*
 * Holds one cash-box connection choice: its id, the index of the connection method, a display
 * name, and the object it is connected to.
 */
namespace Cashier.Main.ViewModels
{
    public class CashBoxConnPort
    {
        public long id { get; set; }
        /// <summary>
        /// 连接方法索引
        /// </summary>
        public int ConnWayIndex { get; set; }

        public string ShowName { get; set; }
        /// <summary>
        /// 连接了哪个对象
        /// </summary>
        public object ConnObject { get; set; }

    }
}
