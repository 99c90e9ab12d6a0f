// Stand-in for AlibabaCloud.OSS.V2 (Alibaba Cloud object storage SDK): only the members this program uses; no request reaches any cloud.
namespace AlibabaCloud.OSS.V2.Models
{
    /// <summary>One uploaded part, named when the upload is completed.</summary>
    public class UploadPart
    {
        public long PartNumber { get; set; }
        public string ETag { get; set; }
    }
}
