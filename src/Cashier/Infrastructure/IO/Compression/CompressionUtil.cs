/*
 * Extracts archive files into a folder, and converts strings to and from Base64-encoded gzip.
 * Decompress opens the archive with SharpCompress's ReaderFactory, which detects the format from
 * the stream. It walks the entries forward once and writes each file under targetPath, skipping
 * directories and files that already exist there. A failure on one entry goes to ExceptionHandler
 * and makes the result false, but extraction carries on with the next entry. GzipCompress and
 * GzipDecompress reverse each other when both are given the same Encoding.
 */
using Cashier.Common.Util;
using Cashier.Common.Validation;
using Cashier.Infrastructure.ExceptionHandling;
using NLog;
using SharpCompress.Archives;
using SharpCompress.Common;
using SharpCompress.Readers;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Cashier.Infrastructure.IO.Compression
{
    public static class CompressionUtil
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 解压文件
        /// </summary>
        /// <param name="archieveFile"></param>
        /// <param name="targetPath"></param>
        public static bool Decompress(string archieveFile, string targetPath)
        {
            // Both arguments are validated before the archive file is opened.
            Assert.NotNullAndEmpty(archieveFile, "压缩包文件参数不能为空");
            Assert.NotNullAndEmpty(targetPath, "解压位置不能为空");

            // Starts true and turns false only when writing an entry throws. Skipped entries do
            // not affect it, and it does not say how many entries were written.
            bool result = true;
            using (Stream stream = File.OpenRead(archieveFile))
            {
                // The target folder is ensured before any entry is read, so WriteEntryToDirectory
                // has a root to write into.
                FileUtil.EnsureDirectory(targetPath);

                // Entries already present under targetPath are skipped below, so Overwrite is left at
                // its default. ExtractFullPath keeps each entry's folder structure beneath it.
                var options = new ExtractionOptions()
                {
                    ExtractFullPath = true,
                };

                // The reader is forward-only: entries are visited in archive order, and an entry's
                // data can be written only while it is the current entry.
                using (var reader = ReaderFactory.OpenReader(stream, null))
                {
                    while (reader.MoveToNextEntry())
                    {
                        //存储的目标文件相对路径
                        var entryPath = reader.Entry.Key;
                        // Directory entries are not written on their own; with ExtractFullPath,
                        // the folders an entry needs are created when its file is written.
                        if (reader.Entry.IsDirectory)
                        {
                            continue;
                        }
                        //如果目标文件已经存在，不再导入
                        if (File.Exists(Path.Combine(targetPath, entryPath)))
                        {
                            // Example: with targetPath C:\data and entry key sub/a.txt, the check
                            // looks at C:\data\sub/a.txt. A second run over the same archive
                            // therefore writes nothing new.
                            continue;
                        }
                        try
                        {
                            // Writes the current entry's data. An exception here affects only this
                            // entry, because the loop then continues with MoveToNextEntry.
                            reader.WriteEntryToDirectory(targetPath, options);
                        }
                        catch (Exception ex)
                        {
                            result = false;
                            ExceptionHandler.Handle(ex, $"解压文件[{entryPath}]出错");
                        }
                    }
                }
            }
            return result;
        }

        #region Gzip压缩

        /// <summary>
        /// Gzip压缩
        /// </summary>
        /// <param name="source"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static string GzipCompress(string source, Encoding encoding)
        {
            // The string becomes bytes through the caller's encoding, so GzipDecompress must be
            // given the same encoding to get the text back.
            byte[] sourceBytes = encoding.GetBytes(source);

            using (MemoryStream toMemoryStream = new MemoryStream())
            {
                // The GZipStream must be disposed before ToArray is read, because disposal flushes
                // the last compressed block and the gzip trailer. MemoryStream.ToArray still works
                // after the gzip stream has closed it.
                using (GZipStream gZipStream = new GZipStream(toMemoryStream, CompressionMode.Compress))
                {
                    gZipStream.Write(sourceBytes, 0, sourceBytes.Length);
                }
                // Base64 turns the binary gzip output into plain text that can be stored or sent
                // as a string.
                return Convert.ToBase64String(toMemoryStream.ToArray());
            }
        }

        #endregion

        #region Gzip解压缩

        /// <summary>
        /// Gzip解压缩
        /// </summary>
        /// <param name="result"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static string GzipDecompress(string result, Encoding encoding)
        {
            // Undoes GzipCompress: Base64 text back to bytes, inflate, then decode with the given
            // encoding. Text that is not valid Base64 makes Convert.FromBase64String throw a
            // FormatException.
            using (MemoryStream fromMemoryStream = new MemoryStream(Convert.FromBase64String(result)))
            {
                using (GZipStream gZipStream = new GZipStream(fromMemoryStream, CompressionMode.Decompress))
                {
                    using (MemoryStream toMemoryStream = new MemoryStream())
                    {
                        // CopyTo reads the gzip stream to its end, so the whole decompressed text
                        // is held in memory before decoding.
                        gZipStream.CopyTo(toMemoryStream);

                        return encoding.GetString(toMemoryStream.ToArray());
                    }
                }
            }
        }

        #endregion 
    }
}
