/*
 * Starts a background download of a URL into a local file through WebClient, first deleting any
 * file already at that path. Optional handlers report progress and completion.
 */
using System;
using System.ComponentModel;
using System.Net;
using Cashier.Common.Util;

namespace Cashier.Service.Http
{
    /// <summary>
    /// 文件下载
    /// </summary>
    public class FileDownloadHelper
    {
        /// <summary>
        /// 文件下载到本地
        /// </summary>
        /// <param name="fileUrl"></param>
        /// <param name="filePath"></param>
        /// <param name="downProgressEvent"></param>
        /// <param name="downCompletedEvent"></param>
        public static void FileDownloadToLocal(string fileUrl, string filePath,
            DownloadProgressChangedEventHandler downProgressEvent = null,
            AsyncCompletedEventHandler downCompletedEvent = null)
        {
            // With an empty URL or path it returns without downloading, and neither handler is
            // ever called.
            if (string.IsNullOrEmpty(fileUrl) || string.IsNullOrEmpty(filePath)) { return; }

            //重复使用文件名时删除已存在文件
            FileHelper.DeleteFile(filePath);

            var client = new WebClient();

            if (downProgressEvent != null)
            {
                client.DownloadProgressChanged += downProgressEvent;
            }

            if (downCompletedEvent != null)
            {
                client.DownloadFileCompleted += downCompletedEvent;
            }

            // DownloadFileAsync returns at once, so the outcome, including any error, reaches the
            // caller only through the completed handler.
            client.DownloadFileAsync(new Uri(fileUrl), filePath);
        }
    }
}
