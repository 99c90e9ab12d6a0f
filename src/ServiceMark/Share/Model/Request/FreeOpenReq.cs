namespace ServiceMark.Share.Model.Request
{
    /// <summary>
    /// 免费功能开与关
    /// </summary>
    public class FreeOpenReq
    {
        /// <summary>
        /// 服务标记ID
        /// </summary>
        public long productSpuId { get; set; }

        /// <summary>
        /// 使用开关 0 关 1 开
        /// </summary>
        public int usage { get; set; }
    }
}
