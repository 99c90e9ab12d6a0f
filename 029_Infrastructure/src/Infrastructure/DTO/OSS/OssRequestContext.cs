namespace Infrastructure.DTO.OSS
{
    /// <summary>
    /// Oss请求上下文
    /// </summary>
    public class OssRequestContext
    {
        /// <summary>
        /// HOST;
        /// </summary>
        public string OssHost { get; set; }

        /// <summary>
        /// EndPoint
        /// </summary>
        public string Endpoint { get; set; }

        /// <summary>
        /// Bucket
        /// </summary>
        public string Bucket { get; set; }
        
        /// <summary>
        /// Code travels with host, endpoint and bucket in the one context both IOssService uploads
        /// take. The context also holds Authorization and PosToken, so logging it whole writes
        /// those out.
        /// </summary>
        public string Code { get; set; }


        #region  推送小程序必要参数

        /// <summary>
        /// 用户id
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// pos机号
        /// </summary>
        public string PosNo { get; set; }

        /// <summary>
        /// 请求授权信息
        /// </summary>
        public string Authorization { get; set; }

        /// <summary>
        /// 请求Cookie中的loginToken
        /// </summary>
        public string PosToken { get; set; }

        #endregion
    }
}
