/*
 * Downloads product images into an "Images" folder under the application base directory, which the
 * constructor creates if absent. ConvertorImage builds a local path from the URL's file name and
 * hands the URL and path to the file downloader. DownloadImage starts one download per dictionary
 * entry and awaits them together.
 */
using Infrastructure.Interfaces;
using Product.Core.Interfaces;
using Product.Service.Http;
using Mapster;
using Product.Data.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using static System.Net.WebRequestMethods;

namespace Product.Service
{
    public class ProductDownloadImageService : IProductDownloadImageService
    {
        private readonly FileDownloader _fileDownloader;
        private readonly DBHelper _db;
        private readonly ILsLogger _logger;
        private readonly HttpRequest _httpRequest;
        private readonly string DownLoadPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images");

        public ProductDownloadImageService(ILsLogger logger, DBHelper db, FileDownloader fileDownloader, HttpRequest httpRequest)
        {
            _db = db;
            _logger = logger;
            _fileDownloader = fileDownloader;
            _httpRequest = httpRequest;
            if (!System.IO.Directory.Exists(DownLoadPath))
            {
                System.IO.Directory.CreateDirectory(DownLoadPath);
            }
        }

        public async Task<string> ConvertorImage(string productId, string originUrl)
        {
            await _fileDownloader.DownloadFileAsync(originUrl,GetLocalPath(originUrl));
            return null;
        }

        /// <summary>
        /// Keys are source URLs and values are destination paths, matching the argument order
        /// ConvertorImage uses. Downloads run concurrently, an empty dictionary completes at once,
        /// and Task.WhenAll faults if any download fails.
        /// </summary>
        public async Task DownloadImage(Dictionary<string,string> dic)
        {
            List<Task<string>> DownloadFiles = new List<Task<string>>();
            foreach (var item in dic)
            {
                DownloadFiles.Add(_fileDownloader.DownloadFileAsync(item.Key, item.Value));
            }                 
            await Task.WhenAll(DownloadFiles);
        }


        private string GetLocalPath(string url)
        {
            // Only the text after the last slash is kept, so "img/p1.jpg" becomes "p1.jpg", and
            // different URLs with equal names share one local file.
            var filename = System.IO.Path.GetFileName(url);
            var LocalPath = System.IO.Path.Combine(DownLoadPath,filename);
            // The parent is the download folder itself, so this recreates it if it was deleted
            // after construction.
            if (!Directory.Exists(Path.GetDirectoryName(LocalPath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LocalPath));
            }
            return LocalPath;
        }

    }
}
