namespace ServiceMark.Share.Model.Request
{
    /// <summary>
    /// type takes 1 for this store or 2 for head office. No other values are listed.
    /// </summary>
    public class MerchantConfigQueryReq
    {
        /// <summary>
        /// 按本地门店或总店查询  1：本店  2：总店
        /// </summary>
        public int type { get; set; }
    }
}
