// Stand-in for AlibabaCloud.OSS.V2 (Alibaba Cloud object storage SDK): only the members this program uses; no request reaches any cloud.
namespace AlibabaCloud.OSS.V2.Models
{
    /// <summary>What every response carries.</summary>
    public abstract class ResultModel
    {
        /// <summary>HTTP status code of the response.</summary>
        public int StatusCode { get; set; }
    }
}
