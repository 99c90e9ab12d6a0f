/*
 * Sends a batch of log entries, each a key-value dictionary. Topic, source, tags and entries are
 * all optional, and success comes back as a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Infrastructure.Interfaces
{
    /// <summary>
    /// 阿里云日志服务
    /// </summary>
    public interface ISlsPutLogsClient
    {
        Task<bool> PutLogsAsync(string topic = null,
            string source = null,
            Dictionary<string, string> logTags = null,
            List<Dictionary<string, string>> logs = null);
    }
}
