/*
 * Validates a request context, obtains temporary storage credentials for its bucket, and uploads a
 * local file to object storage with them. GetOssResultAsync serves credentials from the shared
 * static cache while they have more than a minute left. Otherwise it sends up to three signed
 * POSTs to the backend and caches the result. UploadImageAsync stores an image under "product/"
 * with a random hashed name. UploadFileToOssAsync stores any file under a dated "windows/log/"
 * folder, choosing a single PUT or a multipart upload by size. Each public upload call runs
 * Validate first, then fetches credentials, then uploads, and returns an empty string when
 * credentials or the upload fail.
 */
using Shared.Services.Interface;
using Shared.Services.Model.OSS;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System;
using System.Globalization;
using Shared.Services.Assistant;
using System.Web;
using System.Net;
using System.Linq;
using Shared.Util.Security;
using Infrastructure.Interfaces;
using Infrastructure.DTO.OSS;
using System.Collections.Concurrent;
using static System.Net.Mime.MediaTypeNames;
using AlibabaCloud.OSS.V2;
using AlibabaCloud.OSS.V2.Credentials;
using AlibabaCloud.OSS.V2.Models;
using AlibabaCloud.OSS.V2.IO;

namespace Shared.Services.Service
{
    /// <summary>
    /// Fetches temporary storage credentials from the backend, caches them per bucket, and uploads
    /// product images and log files with them.
    /// </summary>
    public class OssService : IOssService
    {
        /// <summary>
        /// Static and keyed by bucket name only, so contexts that share a bucket but differ in Code
        /// or UserId share one cached entry. A null value counts as a miss.
        /// </summary>
        private static readonly ConcurrentDictionary<string, OSSResult?> _ossCredentialCache = new ConcurrentDictionary<string, OSSResult?>();
        private readonly ILsLogger _logger;
        private readonly IHttpClient _httpClient;
        /// <summary>
        /// Serializes both the credential request body and the SDK results written to the log.
        /// </summary>
        private readonly IJsonConvert JsonConvert;

        #region 常定义
        /// <summary>
        /// Set as the region on every SDK client configuration, alongside the endpoint that comes
        /// from the context.
        /// </summary>
        const string Region = "cn-hangzhou";

        /// <summary>
        /// Joined to context.OssHost by UrlHelper.CreateUrl to form the address the credential POST
        /// is sent to.
        /// </summary>
        const string OssSdkTempPermission = "/open/sts/ossSdkTempPermission";

        /// <summary>
        /// Counts total attempts, not extra retries: the request is sent at most three times.
        /// </summary>
        private const int maxRetries = 3;

        /// <summary>
        /// 512,000-byte parts. For example, a 150 MB file (157,286,400 bytes) is sent as 308 parts,
        /// the last holding 102,400 bytes.
        /// </summary>
        private int partSize = 500 * 1024;
        #endregion
        public OssService(ILsLogger appLogger, IHttpClient httpClient, IJsonConvert jsonConvert)
        {
            _logger = appLogger;
            _httpClient = httpClient;
            JsonConvert = jsonConvert;
        }

        /// <summary>
        /// Callers must check for null: when fetching fails, the result of GetCredentialsAndCache
        /// is passed through unchanged. For example, with a cached expiration of 10:05:00, a call
        /// at 10:03:30 compares 10:04:30 against 10:05:00 and returns the cache, but a call at
        /// 10:04:00 compares 10:05:00, which is not earlier, so new credentials are fetched.
        /// </summary>
        public async Task<OSSResult> GetOssResultAsync(OssRequestContext context)
        {
            // Runs before the cache lookup, so an incomplete context throws even when valid
            // credentials for its bucket are cached.
            Validate(context);

            //先读取缓存
            if (_ossCredentialCache.TryGetValue(context.Bucket, out OSSResult? ossResult) && ossResult != null)
            {
                // An expiration that cannot be parsed is treated like an expired one and triggers
                // a new fetch.
                if (DateTime.TryParse(ossResult.expiration, out DateTime expirationTime))
                {
                    // 检查当前时间是否离过期时间只剩 不到1分钟（包含1分钟）
                    if (DateTime.Now.AddMinutes(1) < expirationTime)
                    {
                        _logger.Info("OSS凭证未过期，返回缓存 Bucket：" + context.Bucket);
                        return ossResult;
                    }
                    else
                    {
                        _logger.Info("OSS凭证时间临近过期, Bucket：" + context.Bucket + "，开始请求获取");
                    }
                }
                else
                {
                    _logger.Info("OSS凭证时间解析失败, Bucket：" + context.Bucket + "，开始请求获取");
                }
            }
            else
            {
                _logger.Info("缓存中没有OSS凭证，Bucket：" + context.Bucket + "，开始请求获取");
            }

            // 缓存无效，重新获取
            return await GetCredentialsAndCache(context);
        }

        /// <summary>
        /// Writes the cache only on success. After a failed fetch, any older entry for the bucket
        /// stays in place, and the next call sees it as stale and fetches again.
        /// </summary>
        private async Task<OSSResult?> GetCredentialsAndCache(OssRequestContext context)
        {
            var result = await GetCredentials(context);
            if (result == null)
                return null;
            // The cache holds a copy with the same four fields, while the caller receives the
            // fetched instance.
            OSSResult ossResult = new OSSResult()
            {
                expiration = result.expiration,
                accessKeySecret = result.accessKeySecret,
                accessKeyId = result.accessKeyId,
                securityToken = result.securityToken
            };
            // Replaces any existing entry for the bucket. The stored expiration is the server's
            // original value, not the one shortened by a minute.
            _ossCredentialCache[context.Bucket] = ossResult;
            return result;
        }

        private async Task<OSSResult?> GetCredentials(OssRequestContext context)
        {
            OSSResult? result = null;
            // 最多重试3次
            for (int i = 0; i < maxRetries; i++)
            {
                result = await GetOssCredentials(context);
                if (result != null)
                {
                    break;
                }
                // The pause also follows the third failed attempt, so three failures take at least
                // three seconds before null is returned.
                await Task.Delay(1000);
            }

            if (result == null)
                return null;

            // 过期时间缩短1分钟
            var expireTime = DateTime.Parse(result.expiration).AddMinutes(-1);
            // Example: the server says 12:00:00 and now is 11:30:00, so expireTime is 11:59:00 and
            // 29 minutes remain, and the credentials are returned. The shortened time appears only
            // in the log. An expiration that DateTime.Parse cannot read throws instead of
            // returning null.
            TimeSpan timeSpan = expireTime - DateTime.Now;

            // Credentials with a minute or less remaining are dropped and return null, so they are
            // neither cached nor used.
            if (timeSpan.TotalSeconds > 0)
            {
                _logger.Info($"将oss凭证缓存，Bucket：{context.Bucket}，过期时间：{expireTime}");
                return result;
            }
            else
            {
                _logger.Info($"获取的oss凭证已经过期，Bucket：{context.Bucket}，过期时间：{expireTime}");
            }
            return null;
        }

        /// <summary>
        /// Every field must be non-blank. This throws before any network call is made.
        /// </summary>
        public void Validate(OssRequestContext context)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context), "OssRequestContext不能为空");

            if (string.IsNullOrWhiteSpace(context.OssHost))
                throw new ArgumentException("OSS服务端点(OssHost)不能为空", nameof(context.OssHost));

            if (string.IsNullOrWhiteSpace(context.Endpoint))
                throw new ArgumentException("OSS访问的Endpoint地址(Endpoint)不能为空", nameof(context.Endpoint));

            if (string.IsNullOrWhiteSpace(context.Bucket))
                throw new ArgumentException("OSS存储桶(Bucket)不能为空", nameof(context.Bucket));

            if (string.IsNullOrWhiteSpace(context.Code))
                throw new ArgumentException("业务识别码(Code)不能为空", nameof(context.Code));

            if (string.IsNullOrWhiteSpace(context.UserId))
                throw new ArgumentException("用户ID(UserId)不能为空", nameof(context.UserId));

            if (string.IsNullOrWhiteSpace(context.Authorization))
                throw new ArgumentException("身份认证凭证(Authorization)不能为空", nameof(context.Authorization));

            if (string.IsNullOrWhiteSpace(context.PosToken))
                throw new ArgumentException("POS令牌(PosToken)不能为空", nameof(context.PosToken));

            if (string.IsNullOrWhiteSpace(context.PosNo))
                throw new ArgumentException("POS机编号(PosNo)不能为空", nameof(context.PosNo));
        }

        /// <summary>
        /// Sends one signed credential request and unwraps two layers of JSON: an envelope with
        /// success, message and Data, where Data is itself a JSON string holding the key pair,
        /// token and expiration. An empty response, an unreadable envelope, success false or a null
        /// Data each return null, and GetCredentials then tries again.
        /// </summary>
        private async Task<OSSResult?> GetOssCredentials(OssRequestContext context)
        {
            // Serialized to a string and nested as the "data" value, so the request carries JSON
            // text inside JSON.
            var inputData = new Dictionary<string, string>
            {
                { "businessCode", context.Code }
            };

            // trace_no is a fresh GUID in "N" format, 32 hex digits without hyphens, so each
            // attempt carries a different trace number.
            var request = new Dictionary<string, string>
            {
                { "api_ver", "100" },
                { "sign_type", "4" },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", context.UserId },
                { "pos_no", context.PosNo },
                { "data", JsonConvert.SerializeObject(inputData) }
            };
            // The signature covers the six entries above, so it must be added last. Any change to
            // those entries has to happen before this line.
            request.Add("key_sign", KeySignUtil.KeySign(request, context.PosToken));

            string requestBody = JsonConvert.SerializeObject(request);

            // Only Authorization travels as a header. PosToken is used solely as the key for the
            // signature and is not sent itself.
            Dictionary<string, string> OssHeaders = new Dictionary<string, string>
            {
                { "Authorization", context.Authorization}
            };

            string ossUrl = UrlHelper.CreateUrl(context.OssHost, OssSdkTempPermission);
            string responseStr = await _httpClient.SendAsync(HttpMethod.Post, ossUrl, requestBody, OssHeaders, "");
            if (string.IsNullOrWhiteSpace(responseStr))
            {
                _logger.Info("获取oss签名为空");
                return null;
            }

            OssSign? ossSign = null;
            try
            {
                ossSign = JsonConvert.DeserializeObject<OssSign>(responseStr);
            }
            catch (Exception ex)
            {
                // A parse exception is logged and handled like a null envelope, so it ends in a
                // null return rather than an exception.
                _logger.Error("oss签名解析异常", ex);
                ossSign = null;
            }

            if (ossSign == null)
            {
                _logger.Info("oss签名解析为空");
                return null;
            }

            if (!ossSign.success)
            {
                // The backend's message is logged so the reason for a refusal can be seen.
                _logger.Info("获取oss签名失败,原因：" + ossSign.message);
                return null;
            }

            if (ossSign.Data == null)
            {
                _logger.Info("获取oss签名失败,原因：Data为null");
                return null;
            }

            try
            {
                // If Data does not parse, the error is logged and whatever DataObject already
                // holds is returned.
                ossSign.DataObject = JsonConvert.DeserializeObject<OSSResult>(ossSign.Data);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "oss签名Data解析异常");
            }

            return ossSign.DataObject;
        }

        /// <summary>
        /// Bad input throws ArgumentException in a fixed order: context fields, a blank name, the
        /// extension, then a missing file. Problems after those checks, with credentials or with
        /// the upload, return an empty string instead of throwing. On success the result is the
        /// object key "product/" plus the hashed name and the original extension.
        /// </summary>
        public async Task<string> UploadImageAsync(OssRequestContext ossRequestContext, string fileName)
        {
            Validate(ossRequestContext);

            if (string.IsNullOrWhiteSpace(fileName))
                throw new ArgumentException("fileName不能为空", nameof(fileName));
            // Lower-cased only for this check, so ".JPG" is accepted.
            var fileExtension = Path.GetExtension(fileName).ToLower();
            // Matching is exact on the last extension: "a.png" passes, while "a", whose extension
            // is empty, and "a.png.txt" are both rejected.
            var allowedExtensions = new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".tiff", ".webp" };
            if (!allowedExtensions.Contains(fileExtension))
                throw new ArgumentException("fileName必须是图片格式", nameof(fileName));
            if (!File.Exists(fileName))
                throw new ArgumentException("fileName对应的文件不存在", nameof(fileName));

            var ossResult = await GetOssResultAsync(ossRequestContext);
            if (ossResult == null)
            {
                _logger.Info("临时凭证获取失败");
                return string.Empty;
            }

            var timestamp = GetTimeStamp();
            // A GUID plus a seconds timestamp is hashed into a fixed-length name. The extension is
            // appended as given, so "photo.JPG" keeps ".JPG".
            var newFileName = $"{Guid.NewGuid().ToString("N")}{timestamp}";
            var hashedFileName = Md5Helper.Md5(newFileName) + Path.GetExtension(fileName);
            // The local file name contributes only its extension, so uploading the same image
            // twice produces two different keys.
            var objectName = $"product/{hashedFileName}";

            // Images are uploaded without the tag; log uploads pass true.
            if (await NormalUpload(ossRequestContext, ossResult, fileName, objectName, false))
                return objectName;

            return string.Empty;
        }

        /// <summary>
        /// Builds a new SDK configuration and client on each call from the temporary key pair and
        /// token, then sends the whole file in one put request. Success means the response status
        /// is exactly 200. Any exception is logged and turned into false, so callers never see SDK
        /// errors. IsExpired only decides whether the object is tagged.
        /// </summary>
        private async Task<bool> NormalUpload(OssRequestContext ossRequestContext, OSSResult ossResult, string fileName, string objectName, bool IsExpired)
        {
            try
            {
                var accessKeyId = ossResult.accessKeyId;
                var accessKeySecret = ossResult.accessKeySecret;
                var securityToken = ossResult.securityToken;
                var config = AlibabaCloud.OSS.V2.Configuration.LoadDefault();
                var credentialsProvider = new StaticCredentialsProvider(accessKeyId, accessKeySecret, securityToken);
                config.CredentialsProvider = credentialsProvider;
                config.Endpoint = ossRequestContext.Endpoint;
                config.Region = Region;

                string tagging = string.Empty;
                // When the flag is false, an empty Tagging string is sent.
                if (IsExpired)
                {
                    // An object tag in key=value form that marks the object as a temporary file.
                    tagging = "file_type=data_oss_temp_file_7days";
                }
                // Disposed when the method returns, so each client serves exactly one upload.
                using var client = new AlibabaCloud.OSS.V2.Client(config);
                var request = new PutObjectRequest()
                {
                    Bucket = ossRequestContext.Bucket,
                    Key = objectName,
                    Tagging = tagging
                };
                var result = await client.PutObjectFromFileAsync(request, fileName);
                _logger.Info("OSS上传" + fileName + "返回结果=" + JsonConvert.SerializeObject(result));
                // A null result or any status other than 200 counts as a failure.
                return result?.StatusCode == 200;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "OSS上传" + fileName + "异常");
                return false;
            }
        }

        /// <summary>
        /// Uses the three-step multipart protocol: initiate to get an UploadId, upload the parts
        /// with that id, then complete by sending the list of part numbers and ETags. Parts are
        /// sent one after another, each awaited before the next. If any step throws, the catch
        /// returns false and completion is never requested.
        /// </summary>
        private async Task<bool> MultipartUpload(OssRequestContext ossRequestContext, OSSResult ossResult, string filePath, string objectName, bool IsExpired = true)
        {
            try
            {
                var accessKeyId = ossResult.accessKeyId;
                var accessKeySecret = ossResult.accessKeySecret;
                var securityToken = ossResult.securityToken;
                var config = AlibabaCloud.OSS.V2.Configuration.LoadDefault();
                var credentialsProvider = new StaticCredentialsProvider(accessKeyId, accessKeySecret, securityToken);
                config.CredentialsProvider = credentialsProvider;
                config.Endpoint = ossRequestContext.Endpoint;
                config.Region = Region;

                string tagging = string.Empty;
                if (IsExpired)
                {
                    tagging = "file_type=data_oss_temp_file_7days";
                }

                using var client = new AlibabaCloud.OSS.V2.Client(config);

                var initiateMultipartUploadRequest = new InitiateMultipartUploadRequest()
                {
                    Bucket = ossRequestContext.Bucket,
                    Key = objectName,
                    Tagging = tagging
                };

                // The UploadId returned here ties every part request and the completion request to
                // this one upload.
                var initResult = await client.InitiateMultipartUploadAsync(initiateMultipartUploadRequest);

                var uploadParts = new List<UploadPart>();
                // Opened once for all parts. Each part's body is a BoundedStream over this same
                // file, limited by an offset and a length.
                using (var file = File.OpenRead(filePath))
                {
                    var fileSize = file.Length;
                    // Part numbers start at 1 and go up by one for each part.
                    long partNumber = 1;
                    long offset = 0;
                    while (offset < fileSize)
                    {
                        // Example: for a 1,100,000-byte file the parts are 512,000, 512,000 and
                        // then min(512,000, 76,000) = 76,000 bytes.
                        long curPartSize = Math.Min(partSize, fileSize - offset);

                        var uploadPartRequest = new UploadPartRequest()
                        {
                            Bucket = ossRequestContext.Bucket,
                            Key = objectName,
                            PartNumber = partNumber,
                            UploadId = initResult.UploadId,
                            Body = new BoundedStream(file, offset, curPartSize)
                        };

                        // The ETag returned for each part is recorded with its part number, since
                        // completion needs both to assemble the object.
                        var uploadPart = await client.UploadPartAsync(uploadPartRequest);

                        uploadParts.Add(new UploadPart()
                        {
                            PartNumber = partNumber,
                            ETag = uploadPart.ETag
                        });

                        partNumber++;
                        // Advancing by the full partSize is correct because only the last part is
                        // shorter, and the loop ends after it.
                        offset += partSize;
                    }
                }

                // Parts are already added in ascending order; the sort keeps the completion list
                // ascending by PartNumber.
                uploadParts.Sort((left, right) => left.PartNumber > right.PartNumber ? 1 : -1);

                var completeMultipartUploadRequest = new CompleteMultipartUploadRequest()
                {
                    Bucket = ossRequestContext.Bucket,
                    Key = objectName,
                    UploadId = initResult.UploadId,
                    CompleteMultipartUpload = new CompleteMultipartUpload
                    {
                        Parts = uploadParts
                    }
                };

                // Only after this call does the object exist as a whole; until then it is a set of
                // uploaded parts.
                var result = await client.CompleteMultipartUploadAsync(completeMultipartUploadRequest);

                _logger.Info("分片上传完成result=" + JsonConvert.SerializeObject(result));

                return result?.StatusCode == 200;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "OSS上传" + filePath + "异常");
                return false;
            }
        }

        /// <summary>
        /// Requires a valid context and an existing file, otherwise it throws. Below the size
        /// threshold the file goes through NormalUpload, above it through MultipartUpload, and in
        /// both cases it carries the temporary-file tag.
        /// </summary>
        public async Task<string> UploadFileToOssAsync(OssRequestContext ossRequestContext, string filePath)
        {
            Validate(ossRequestContext);

            if (string.IsNullOrWhiteSpace(filePath))
                throw new ArgumentException("fileName不能为空", nameof(filePath));
            if (!File.Exists(filePath))
                throw new ArgumentException("fileName对应的文件不存在", nameof(filePath));

            var ossResult = await GetOssResultAsync(ossRequestContext);
            if (ossResult == null)
            {
                _logger.Info("上传文件临时凭证获取失败");
                return string.Empty;
            }

            // Only the last path segment is kept. For example, "C:\logs\app.log" becomes
            // "windows/log/<yyyyMMdd>/app.log", so files with the same name uploaded on the same
            // date map to the same key.
            var fileName = Path.GetFileName(filePath);
            // 生成 OSS 对象名称
            string objectName = string.Empty;
            // The date folder uses the local calendar date.
            string date = DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);

            if (!string.IsNullOrEmpty(ossRequestContext.PosNo))
            {
                objectName = $"windows/log/{date}/{fileName}";
            }
            else
            {
                objectName = $"windows/log/{date}/{fileName}";
            }

            bool uploadSuccess = false;

            // 获取文件大小
            FileInfo fileInfo = new FileInfo(filePath);
            // Only files over 104,857,600 bytes use multipart upload; a file of exactly 100 MB
            // goes through a single PUT.
            if (fileInfo.Length > 100 * 1024 * 1024)
            {
                _logger.Info("文件超过100M，使用分片上传: " + filePath);
                // true passes the temporary-file tag, matching the single-PUT branch below.
                uploadSuccess = await MultipartUpload(ossRequestContext, ossResult, filePath, objectName, true);
            }
            else
            {
                _logger.Info("文件小于100M，使用普通上传: " + filePath);
                uploadSuccess = await NormalUpload(ossRequestContext, ossResult, filePath, objectName, true);
            }


            if (uploadSuccess)
            {
                _logger.Info(" " + filePath + "文件上传成功");
                // Returns the object key, not a URL. An empty string means failure, including
                // failure to get credentials.
                return objectName;
            }
            else
            {
                _logger.Info(filePath + "文件上传失败");
                return string.Empty;
            }

        }

        private string GetTimeStamp()
        {
            // Seconds since 1970-01-01 measured from local time, so the value is shifted by the
            // time-zone offset (UTC+8 adds 28,800). It only feeds the generated file name.
            return Convert.ToInt64((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
        }
    }
}
