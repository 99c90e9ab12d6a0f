using System.Collections.Generic;

namespace Infrastructure.Interfaces
{
    /// <summary>
    /// Lookups are scoped by module name. GetFileList takes a directory relative to that module's
    /// local folder and returns a list of file names.
    /// </summary>
    public interface IResourceService
    {
        /// <summary>
        /// 读取文本资源
        /// </summary>
        /// <param name="moduleName">模块名</param>
        /// <param name="resourceName">资源名称</param>
        /// <returns>从资源中读取出来的文本</returns>
        string ReadTextResource(string moduleName, string resourceName);

        /// <summary>
        /// 获取本地目录资源
        /// </summary>
        /// <param name="moduleName">模块名</param>
        /// <param name="catalogue">相对于本地目录</param>
        /// <returns>目录下文件列表</returns>
        List<string> GetFileList(string moduleName, string catalogue);
    }
}
