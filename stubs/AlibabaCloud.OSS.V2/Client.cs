// Stand-in for AlibabaCloud.OSS.V2 (Alibaba Cloud object storage SDK): only the members this program uses; no request reaches any cloud.
using AlibabaCloud.OSS.V2.Models;

namespace AlibabaCloud.OSS.V2
{
    /// <summary>
    /// Object storage client. This build has no cloud connection: every request fails with an
    /// <see cref="InvalidOperationException"/>, so uploads report failure the way a refused request would.
    /// </summary>
    public class Client : IDisposable
    {
        private readonly Configuration _config;

        public Client(Configuration config)
        {
            _config = config ?? throw new ArgumentNullException(nameof(config));
        }

        public Task<PutObjectResult> PutObjectFromFileAsync(PutObjectRequest request, string filePath)
        {
            return Task.FromException<PutObjectResult>(NoCloud(request.Bucket, request.Key));
        }

        public Task<InitiateMultipartUploadResult> InitiateMultipartUploadAsync(InitiateMultipartUploadRequest request)
        {
            return Task.FromException<InitiateMultipartUploadResult>(NoCloud(request.Bucket, request.Key));
        }

        public Task<UploadPartResult> UploadPartAsync(UploadPartRequest request)
        {
            return Task.FromException<UploadPartResult>(NoCloud(request.Bucket, request.Key));
        }

        public Task<CompleteMultipartUploadResult> CompleteMultipartUploadAsync(CompleteMultipartUploadRequest request)
        {
            return Task.FromException<CompleteMultipartUploadResult>(NoCloud(request.Bucket, request.Key));
        }

        public void Dispose()
        {
        }

        private Exception NoCloud(string bucket, string key)
        {
            return new InvalidOperationException($"Object storage is not available in this build: {bucket}/{key} was not sent to {_config.Endpoint}.");
        }
    }
}
