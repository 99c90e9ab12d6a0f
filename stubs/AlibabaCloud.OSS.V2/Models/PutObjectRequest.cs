// Stand-in for AlibabaCloud.OSS.V2 (Alibaba Cloud object storage SDK): only the members this program uses; no request reaches any cloud.
namespace AlibabaCloud.OSS.V2.Models
{
    public class PutObjectRequest
    {
        public string Bucket { get; set; }
        public string Key { get; set; }
        /// <summary>Object tags as URL query pairs, e.g. "a=1&amp;b=2".</summary>
        public string Tagging { get; set; }
    }
}
