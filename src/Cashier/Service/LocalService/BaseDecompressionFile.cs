/*
 * Unpacks archives to disk. The static DecompressionAllFormatFile reads any format the
 * SharpCompress reader detects, extracts each entry under a destination folder, and rejects
 * entries whose path resolves outside that folder. DecompressionZIPFile reads its source through
 * GZipStream and writes one output file. Both report a success flag and error text instead of
 * throwing.
 */
using Cashier.Infrastructure.ExceptionHandling;
using SharpCompress.Archives;
using SharpCompress.Common;
using SharpCompress.Readers;
using System;
using System.IO;
using System.IO.Compression;

namespace Cashier.Service.LocalService
{
    /// <summary>
    /// 文件解压基类
    /// </summary>
    public abstract class BaseDecompressionFile
    {
        /// <summary>
        /// 解压核心方法
        /// </summary>
        /// <param name="sourcePath">解压缩路径</param>
        /// <param name="destinitionPath">存放路径</param>
        /// <returns></returns>
        public abstract Tuple<bool, string> Decompression(string sourcePath, string destinitionPath);

        /// <summary>
        /// 解压所有格式文件(win平台：ZIP，GZIP，RAR，TAR)
        /// </summary>
        /// <param name="sourcePath">解压缩路径</param>
        /// <param name="destinitionPath">存放路径</param>
        /// <returns></returns>
        public static Tuple<bool, string> DecompressionAllFormatFile(string sourcePath, string destinitionPath)
        {
            try
            {
                // The source is opened before the destination is created, so a missing source
                // fails without creating the folder.
                using (var st = System.IO.File.OpenRead(sourcePath))
                {
                    if (!Directory.Exists(destinitionPath))
                    {
                        Directory.CreateDirectory(destinitionPath);
                    }
                    // A trailing separator is added so the prefix check in ResolveEntryPath cannot
                    // accept a sibling folder. For example, root D:\out\ does not match
                    // D:\out2\a.txt.
                    var destRoot = Path.GetFullPath(destinitionPath);
                    if (!destRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        destRoot += Path.DirectorySeparatorChar;
                    }
                    // The reader detects the format from the stream and moves through entries
                    // forward only, so each entry is written as it is reached.
                    var archive = ReaderFactory.OpenReader(st);
                    while (archive.MoveToNextEntry())
                    {
                        var destPath = ResolveEntryPath(destRoot, archive.Entry.Key);
                        if (archive.Entry.IsDirectory)
                        {
                            CreateDirectoryIfNotExists(destPath);
                        }
                        else
                        {
                            CreateDirectoryIfNotExists(Path.GetDirectoryName(destPath));
                            // Parent folders are created first, and existing files are overwritten
                            // because ExtractionOptions sets Overwrite.
                            archive.WriteEntryToFile(destPath, ExtractionOptions);
                        }
                    }
                }
                return Tuple.Create<bool, string>(true, "");
            }
            catch (Exception ex)
            {
                // Any failure, including a rejected entry, returns false with the exception text;
                // entries extracted before the failure stay on disk.
                return Tuple.Create<bool, string>(false, ex.ToString());
            }
        }

        private static readonly ExtractionOptions ExtractionOptions = new ExtractionOptions { Overwrite = true };

        /// <summary>
        /// 解析压缩包条目在存放目录下的完整路径
        /// </summary>
        /// <param name="destRoot">存放目录完整路径（以分隔符结尾）</param>
        /// <param name="entryKey">条目名</param>
        /// <returns></returns>
        private static string ResolveEntryPath(string destRoot, string entryKey)
        {
            // GetFullPath resolves ".." segments, so root D:\out\ with key ..\x.txt yields
            // D:\x.txt, which fails the prefix check. The second condition accepts an entry that
            // resolves to the root itself, whose full path lacks the trailing separator.
            var fullPath = Path.GetFullPath(Path.Combine(destRoot, entryKey));
            if (!fullPath.StartsWith(destRoot, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(fullPath + Path.DirectorySeparatorChar, destRoot, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException("压缩包条目路径超出存放目录：" + entryKey);
            }
            return fullPath;
        }

        /// <summary>
        /// 创建文件夹目录
        /// </summary>
        /// <param name="fileOrDir">文件或目录</param>
        private static void CreateDirectoryIfNotExists(string fileOrDir)
        {
            if (!Directory.Exists(fileOrDir))
            {
                Directory.CreateDirectory(fileOrDir);
            }
        }
    }

    /// <summary>
    /// ZIP解压缩
    /// </summary>
    public class DecompressionZIPFile : BaseDecompressionFile
    {
        /// <summary>
        /// 解压缩zip文件
        /// </summary>
        /// <param name="sourcePath">压缩路径</param>
        /// <param name="destinitionPath">解压目标路径</param>
        public override Tuple<bool, string> Decompression(string sourcePath, string destinitionPath)
        {
            if (!File.Exists(sourcePath))
            {
                return Tuple.Create<bool, string>(false, "源文件已损坏或不存在");
            }
            FileStream inFile = null;
            FileStream outFile = null;
            GZipStream Decompre = null;
            byte[] lenthByte = null;
            try
            {
                // The last four bytes are read as the uncompressed length, which the GZip trailer
                // stores modulo 2^32. The output buffer is sized to that length plus 100 bytes,
                // and the whole result is held in memory.
                inFile = new FileStream(sourcePath, FileMode.Open);
                // leaveOpen is true, so closing the GZipStream does not close inFile; the finally
                // block closes both.
                Decompre = new GZipStream(inFile, CompressionMode.Decompress, true);
                lenthByte = new byte[4];
                int iSumLen = (int)inFile.Length - 4;
                inFile.Position = iSumLen;
                inFile.Read(lenthByte, 0, 4);
                inFile.Position = 0;
                var tempBytes = new byte[BitConverter.ToInt32(lenthByte, 0) + 100];
                int offset = 0;
                int sumBufferLen = 0;
                while (true)
                {
                    // Reads chunks of up to 100 bytes until the stream ends; offset and
                    // sumBufferLen both track the total bytes read.
                    int bufferLen = Decompre.Read(tempBytes, offset, 100);
                    if (bufferLen == 0)
                    {
                        break;
                    }
                    offset += bufferLen;
                    sumBufferLen += bufferLen;
                }
                // Here destinitionPath names the output file, not a folder.
                outFile = new FileStream(destinitionPath, FileMode.Create);
                outFile.Write(tempBytes, 0, sumBufferLen);
                outFile.Flush();
                return Tuple.Create<bool, string>(true, "");
            }
            catch (Exception ex)
            {
                return Tuple.Create<bool, string>(false, ex.ToString());
            }
            finally
            {
                // Runs on both success and failure, closing whichever streams were opened.
                if (inFile != null)
                {
                    inFile.Close();
                }
                if (Decompre != null)
                {
                    Decompre.Close();
                }
                if (outFile != null)
                {
                    outFile.Close();
                }
            }
        }
    }
}
