// Stand-in for AlibabaCloud.OSS.V2 (Alibaba Cloud object storage SDK): only the members this program uses; no request reaches any cloud.
namespace AlibabaCloud.OSS.V2.Credentials
{
    /// <summary>Supplies the credentials that sign requests.</summary>
    public interface ICredentialsProvider
    {
    }
}
