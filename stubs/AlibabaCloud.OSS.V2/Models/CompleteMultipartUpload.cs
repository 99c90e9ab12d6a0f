// Stand-in for AlibabaCloud.OSS.V2 (Alibaba Cloud object storage SDK): only the members this program uses; no request reaches any cloud.
namespace AlibabaCloud.OSS.V2.Models
{
    /// <summary>The parts that make up the object, in ascending part number.</summary>
    public class CompleteMultipartUpload
    {
        public List<UploadPart> Parts { get; set; }
    }
}
