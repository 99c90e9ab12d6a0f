// Stand-in for AlibabaCloud.OSS.V2 (Alibaba Cloud object storage SDK): only the members this program uses; no request reaches any cloud.
namespace AlibabaCloud.OSS.V2.Credentials
{
    /// <summary>Fixed access key, secret and security token.</summary>
    public class StaticCredentialsProvider : ICredentialsProvider
    {
        public StaticCredentialsProvider(string accessKeyId, string accessKeySecret, string securityToken)
        {
        }
    }
}
