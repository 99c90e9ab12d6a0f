/*
 * Joins a host and a path with exactly one slash between them, returning an empty string when
 * either part is blank.
 */
namespace Shared.Services.Assistant
{
    internal class UrlHelper
    {
        /// <summary>
        /// URL拼接,斜杠处理工具
        /// </summary>
        /// <param name="host"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string CreateUrl(string host, string name)
        {
            if (string.IsNullOrWhiteSpace(host) || string.IsNullOrWhiteSpace(name))
            {
                return string.Empty;
            }

            // All trailing and leading slashes are trimmed first, so "h//" and "//a" give "h/a".
            return host.TrimEnd('/') + "/" + name.TrimStart('/');
        }
    }
}
