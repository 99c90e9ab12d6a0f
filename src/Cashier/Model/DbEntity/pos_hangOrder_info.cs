using System;

namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// One held order for a user in a store. HangOrderInfo keeps the whole order as text, and
    /// hangOrderTime is also a string.
    /// </summary>
    public class pos_hangOrder_info
    {
        /// <summary>
        /// 主键
        /// </summary>
        public long id { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public String userId { get; set; }

        /// <summary>
        /// 门店ID
        /// </summary>
        public String storeId { get; set; }

        /// <summary>
        /// 挂单信息
        /// </summary>
        public String HangOrderInfo { get; set; }

        /// <summary>
        /// 挂单时间
        /// </summary>
        public String hangOrderTime { get; set; }
    }
}
