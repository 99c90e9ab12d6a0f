/*
 * Holds the host, endpoint, bucket, business code and the caller's user, POS number and tokens
 * that IOssService upload methods take. Build fills every one of these properties from global
 * login and configuration state. It then returns the same instance, so it can be chained straight
 * after construction.
 */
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

        /// <summary>
        /// 以当前登录的用户、机号和令牌填充上下文，bucket 为存储桶，code 为业务识别码
        /// </summary>
        public OssRequestContext Build(string bucket, string code)
        {
            // The global user is read once, so UserId, PosNo and Authorization all come from the
            // same snapshot.
            var userInfo = global::Cashier.Common.Global.Global.UserInfo;
            OssHost = global::Cashier.Common.Config.ApplicationConfig.CoreAddress;
            Endpoint = global::Cashier.Common.OemParameters.Endpoint;
            Bucket = bucket;
            Code = code;
            // If UserInfo or its user_info is null, the null-conditional reads leave these fields
            // null instead of throwing.
            UserId = userInfo?.userId;
            PosNo = userInfo?.user_info?.posNo;
            // Authorization takes the login token, while PosToken below comes from the POS
            // configuration, a separate source.
            Authorization = userInfo?.loginToken;
            PosToken = global::Cashier.Common.Config.PosInfo.PosToken;
            return this;
        }
    }
}
