// Stand-in for AlibabaCloud.OSS.V2 (Alibaba Cloud object storage SDK): only the members this program uses; no request reaches any cloud.
namespace AlibabaCloud.OSS.V2.Models
{
    public class InitiateMultipartUploadResult : ResultModel
    {
        public string UploadId { get; set; }
    }
}
