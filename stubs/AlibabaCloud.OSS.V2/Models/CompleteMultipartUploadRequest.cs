// Stand-in for AlibabaCloud.OSS.V2 (Alibaba Cloud object storage SDK): only the members this program uses; no request reaches any cloud.
namespace AlibabaCloud.OSS.V2.Models
{
    public class CompleteMultipartUploadRequest
    {
        public string Bucket { get; set; }
        public string Key { get; set; }
        public string UploadId { get; set; }
        public CompleteMultipartUpload CompleteMultipartUpload { get; set; }
    }
}
