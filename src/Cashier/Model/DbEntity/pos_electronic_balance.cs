namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// One electronic scale of a store. ipAddress and port give its network endpoint. Port is a
    /// long, so any 0–65535 range check is left to callers. storeId is a string while tenantId is a
    /// long.
    /// </summary>
    public class pos_electronic_balance
    {
        /// <summary>
        /// 主键
        /// </summary>
        public long id { get; set; }

        /// <summary>
        /// 电子秤ID
        /// </summary>
        public long balanceId { get; set; }

        /// <summary>
        /// 电子秤名称
        /// </summary>
        public string balanceName { get; set; }

        /// <summary>
        /// 电子秤品牌ID
        /// </summary>
        public long balanceBrandId { get; set; }
        /// <summary>
        /// 电子秤品牌名称
        /// </summary>
        public string balanceBrandName { get; set; }

        /// <summary>
        /// 连接状态
        /// </summary>
        public int connStatus { get; set; }

        /// <summary>
        /// 电子秤IP地址
        /// </summary>
        public string ipAddress { get; set; }

        /// <summary>
        /// 端口号
        /// </summary>
        public long port { get; set; }

        /// <summary>
        /// 推送状态
        /// </summary>
        public int sendStatus { get; set; }

        /// <summary>
        /// 租户id
        /// </summary>
        public long tenantId { get; set; }

        /// <summary>
        /// 门店id
        /// </summary>
        public string storeId { get; set; }
    }
}
