using Infrastructure.DTO.OSS;
using System.Threading.Tasks;

namespace Infrastructure.Interfaces
{
    /// <summary>
    /// Both uploads take the same OssRequestContext and a file name shaped like the example in the
    /// parameter comments. Each returns its string result asynchronously.
    /// </summary>
    public interface IOssService
    {
        /// <summary>
        /// 上传图片到OSS
        /// </summary>
        /// <param name="ossRequestContext">OSS请求上下文</param>
        /// <param name="fileName">文件名 比如：ch_5a5dsf1521_20120533_qd.jpg</param>
        /// <returns></returns>
        Task<string> UploadImageAsync(OssRequestContext ossRequestContext, string fileName);

        /// <summary>
        /// 上传文件到oss
        /// </summary>
        /// <param name="ossRequestContext">OSS请求上下文</param>
        /// <param name="fileName">文件名 比如：ch_5a5dsf1521_20120533_qd.jpg</param>
        /// <returns></returns>
        Task<string> UploadFileToOssAsync(OssRequestContext ossRequestContext, string fileName);

    }
}
