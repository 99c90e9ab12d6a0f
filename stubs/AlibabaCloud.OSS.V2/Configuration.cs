// Stand-in for AlibabaCloud.OSS.V2 (Alibaba Cloud object storage SDK): only the members this program uses; no request reaches any cloud.
using AlibabaCloud.OSS.V2.Credentials;

namespace AlibabaCloud.OSS.V2
{
    /// <summary>Client settings: where to send requests and with which credentials.</summary>
    public class Configuration
    {
        public ICredentialsProvider CredentialsProvider { get; set; }
        public string Endpoint { get; set; }
        public string Region { get; set; }

        public static Configuration LoadDefault()
        {
            return new Configuration();
        }
    }
}
