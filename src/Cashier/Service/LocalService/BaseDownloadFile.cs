/*
 * Downloads files over HTTP for local services. The base class declares DownLoadFile and offers
 * helpers that create a folder if it is missing and delete a folder with all its contents.
 * HttpDownLoadFile streams a response body to a file in 1 KB reads and reports percentage progress
 * through the DownProgress callback. Results come back as a success flag and error text, and
 * nothing is attempted while GlobalData reports the app as offline.
 */
using Cashier.Common.Global;
using Cashier.Common.Share;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Model;
using System;
using System.IO;
using System.IO.Compression;
using System.Net;

namespace Cashier.Service.LocalService
{
    /// <summary>
    /// 文件下载基类
    /// </summary>
    public abstract class BaseDownloadFile
    {
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="url">url地址</param>
        /// <param name="path">保存文件路径</param>
        /// <returns></returns>
        public abstract Tuple<bool, string> DownLoadFile(string url, string path);

        /// <summary>
        /// 创建临时文件
        /// </summary>
        /// <param name="directory">目录</param>
        public void CreatTempFolder(string directory)
        {
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        /// <summary>
        /// 删除临时文件
        /// </summary>
        /// <param name="directory">目录</param>
        public void DeleteTempFolder(string directory)
        {
            if (Directory.Exists(directory))
            {
                // Deletion is recursive, so every file and subfolder inside is removed as well.
                Directory.Delete(directory, true);
            }
        }
    }

    /// <summary>
    /// HttpDownload文件
    /// </summary>
    public class HttpDownLoadFile : BaseDownloadFile
    {

        /// <summary>
        /// Called with text such as "25.00%" after each chunk is written, on the thread that runs
        /// DownLoadFile.
        /// </summary>
        public Action<string> DownProgress;
        /// <summary>
        ///下载文件
        /// </summary>
        /// <param name="url">url地址</param>
        /// <param name="saveFileName">保存文件路径</param>
        /// <returns></returns>
        public override Tuple<bool, string> DownLoadFile(string url, string saveFileName)
        {
            // When offline, this returns failure with no error text and creates no file.
            if (!GlobalData.Instance.IsOnline) return Tuple.Create(false, "");
            
            Stream fileStream = null;
            Stream httpStream = null;
            HttpWebRequest request = null;
            try
            {
                request = WebRequest.Create(url) as HttpWebRequest;
                // The request is passed by reference so UrlHelper can adjust or replace it before
                // the timeout is set.
                url = UrlHelper.SetRequestUrl(ref request, url);
                // Allows 60 seconds to obtain the response.
                request.Timeout = 60 * 1000;
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                // 获取请求的流
                httpStream = response.GetResponseStream();
                // 写入保存流（创建文件）
                fileStream = new FileStream(saveFileName, FileMode.Create);
                // 获取文件的长度
                long fileLength = response.ContentLength;
                int writedBufferLen = 1024;
                // 读取写入内容（httpStream中读取1K写入filestream中，当没有读取到数据时缓冲长度为0，退出）
                byte[] buffer = new byte[writedBufferLen];
                // sumBufferLen already counts the chunk about to be written. When every read
                // returns a full 1 KB, a 4096-byte file reports 25.00%, 50.00%, 75.00% and
                // 100.00%.
                int bufferLen = httpStream.Read(buffer, 0, buffer.Length);
                long sumBufferLen = bufferLen;
                while (bufferLen > 0)
                {
                    fileStream.Write(buffer, 0, bufferLen);
                    var progress = Math.Round((double)sumBufferLen / fileLength * 100, 2); // 当前批进度
                    DownProgress?.Invoke($"{progress:f2}%");
                    bufferLen = httpStream.Read(buffer, 0, buffer.Length);
                    sumBufferLen += bufferLen;
                }
                // On success the streams are closed here; the catch blocks close whichever were
                // opened, and a partly written file is left in place.
                fileStream.Close();
                httpStream.Close();

                return Tuple.Create(true, "");
            }
            catch (WebException ex)
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                if (httpStream != null)
                {
                    httpStream.Close();
                }
                return Tuple.Create<bool, string>(false, ex.ToString());
            }
            catch (Exception ex)
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                if (httpStream != null)
                {
                    httpStream.Close();
                }
                return Tuple.Create<bool, string>(false, ex.ToString());
            }
        }
    }
}
