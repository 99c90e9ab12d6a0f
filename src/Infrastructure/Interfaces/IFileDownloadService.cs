/*
 * Downloads a URL to a save path, with optional progress reporting and cancellation, and yields a
 * string.
 */
using System;
using System.Threading.Tasks;

namespace Infrastructure.Interfaces;

public interface IFileDownloadService
{
    Task<string> DownloadAsync(string url, string savePath, IProgress<double> progress = null, System.Threading.CancellationToken cancellationToken = default);
}
