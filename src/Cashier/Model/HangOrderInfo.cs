using System.Collections.Generic;

namespace Cashier.Model
{
    /// <summary>
    /// 挂单信息
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class HangOrderInfo<T>
    {
        /// <summary>
        /// 店铺Id
        /// </summary>
        public string StoreId { get; set; }

        /// <summary>
        /// 职工Id
        /// </summary>
        public string WorkerId { get; set; }

        /// <summary>
        /// 需要挂单的信息
        /// </summary>
        public List<T> Body { get; set; }
    }
}
