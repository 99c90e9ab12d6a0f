using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Cashier.UIPro.Http;

/// <summary>
/// 图片下载
/// </summary>
public static class ImageDownLoadClient
{
    private static readonly HttpClient httpClient = new HttpClient();

    /// <summary>
    /// 下载图片到本地文件。先读完整个图片再写入文件，
    /// 下载失败时不会留下不完整的文件
    /// </summary>
    public static async Task DownloadAsync(string url, string fileName)
    {
        var bytes = await httpClient.GetByteArrayAsync(url);
        var dir = Path.GetDirectoryName(fileName);
        if (!string.IsNullOrEmpty(dir))
        {
            Directory.CreateDirectory(dir);
        }
        await File.WriteAllBytesAsync(fileName, bytes);
    }
}
