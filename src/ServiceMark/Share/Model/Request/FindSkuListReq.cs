namespace ServiceMark.Share.Model.Request
{
    /// <summary>
    /// Asks for the price tiers of one service, identified by its ID and code.
    /// </summary>
    public class FindSkuListReq
    {
        /// <summary>
        /// 服务标记ID
        /// </summary>
        public long productSpuId { get; set; }

        /// <summary>
        /// 服务标记code
        /// </summary>
        public string productSpuCode { get; set; }
    }
}
