/*
 * Turns advertisement material URLs into allowed image URLs and maps them to local cache files.
 * TryResolveTrustedUrl accepts either an absolute http or https URL on the imageOssUrl host or the
 * legacy host, or a relative path joined onto the imageOssUrl base. It then switches the legacy
 * host to plain http and requires a supported image extension. GetCacheFilePath hashes the full
 * URL into a file name under the application's cache folder, so a URL with a different v= query
 * from AddVersion maps to a different cache file.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Shared.Util.Security;

namespace Shared.Util.Image
{
    public static class AdvertisementImageHelper
    {
        public const string CacheDirectory = @"cache\media\advertisement";
        private const string LegacyHttpHost = "img-lib.legacy.example";
        private static readonly HashSet<string> SupportedExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            ".png",
            ".jpg",
            ".jpeg",
            ".bmp"
        };

        public static bool TryResolveTrustedUrl(string materialUrl, string imageOssUrl, out string resolvedUrl)
        {
            resolvedUrl = string.Empty;
            if (string.IsNullOrWhiteSpace(materialUrl)) return false;
            var material = materialUrl.Trim();
            // The imageOssUrl base must itself be an absolute http or https URL; otherwise nothing
            // resolves, not even an absolute material URL.
            if (!TryGetHttpUri(imageOssUrl, out var imageOss)) return false;
            if (Uri.TryCreate(material, UriKind.Absolute, out var uri))
            {
                if (!IsTrustedHost(uri, imageOss)) return false;
                resolvedUrl = NormalizeLegacyHost(uri.AbsoluteUri);
                return IsSupportedImage(resolvedUrl);
            }
            // Relative material is refused if it starts with "//", contains a backslash or has a
            // ".." segment, including a percent-encoded one.
            if (material.StartsWith("//", StringComparison.Ordinal) ||
                material.IndexOf('\\') >= 0 || ContainsParentSegment(material)) return false;
            if (!TryGetHttpUri(imageOss.AbsoluteUri.TrimEnd('/') + "/" + material.TrimStart('/'), out uri)) return false;
            resolvedUrl = NormalizeLegacyHost(uri.AbsoluteUri);
            return IsSupportedImage(resolvedUrl);
        }

        public static string AddVersion(string url, string version)
        {
            if (string.IsNullOrWhiteSpace(url) || string.IsNullOrWhiteSpace(version)) return url;
            // "a.png" with version 3 becomes "a.png?v=3"; a URL that already has a query gets
            // "&v=3" instead.
            return url + (url.IndexOf('?') >= 0 ? "&" : "?") + "v=" + Uri.EscapeDataString(version);
        }

        public static string GetCacheFilePath(string remoteUrl)
        {
            if (string.IsNullOrWhiteSpace(remoteUrl)) return string.Empty;
            // The hash covers the whole URL, including the query, so the file name is 32 hex
            // digits plus the lowercased extension of the last path segment.
            var fileName = Md5Helper.Md5(remoteUrl);
            var extension = Path.GetExtension(GetFileNameWithoutQuery(remoteUrl));
            if (!string.IsNullOrEmpty(extension)) fileName += extension.ToLowerInvariant();
            var baseDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CacheDirectory));
            var path = Path.GetFullPath(Path.Combine(baseDir, fileName));
            // The resolved path must lie inside the cache folder, or an exception is thrown.
            if (!path.StartsWith(baseDir + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("广告图片缓存路径越界");
            return path;
        }

        public static bool IsSupportedImage(string url)
        {
            var extension = Path.GetExtension(GetFileNameWithoutQuery(url));
            return SupportedExtensions.Contains(extension);
        }

        private static bool IsTrustedHost(Uri materialUri, Uri imageOssUri)
        {
            if (materialUri.Scheme != Uri.UriSchemeHttp && materialUri.Scheme != Uri.UriSchemeHttps) return false;
            return string.Equals(materialUri.Host, imageOssUri.Host, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(materialUri.Host, LegacyHttpHost, StringComparison.OrdinalIgnoreCase);
        }

        private static bool ContainsParentSegment(string value)
        {
            try
            {
                return Uri.UnescapeDataString(value).Split('/').Any(segment =>
                    string.Equals(segment, "..", StringComparison.Ordinal));
            }
            catch (UriFormatException)
            {
                // A string that fails to unescape is treated as containing a parent segment, so it
                // is rejected.
                return true;
            }
        }

        private static string NormalizeLegacyHost(string url)
        {
            if (Uri.TryCreate(url, UriKind.Absolute, out var uri) &&
                uri.Scheme == Uri.UriSchemeHttps && string.Equals(uri.Host, LegacyHttpHost, StringComparison.OrdinalIgnoreCase))
            {
                return "http://" + url.Substring("https://".Length);
            }
            return url;
        }

        private static string GetFileNameWithoutQuery(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) return string.Empty;
            var queryIndex = url.IndexOf('?');
            var path = queryIndex < 0 ? url : url.Substring(0, queryIndex);
            var lastSlash = path.LastIndexOf('/');
            return lastSlash < 0 ? path : path.Substring(lastSlash + 1);
        }

        private static bool TryGetHttpUri(string value, out Uri uri)
        {
            return Uri.TryCreate(value, UriKind.Absolute, out uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
    }
}
