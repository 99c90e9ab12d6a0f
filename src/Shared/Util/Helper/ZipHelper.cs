/*
 * Extracts a ZIP archive into a destination folder while keeping every entry inside it. Extract
 * validates its arguments, creates and normalises the destination root, then walks the entries in
 * order. Directory entries create folders. File entries get their parent folder created and are
 * copied out, and existing files are skipped or replaced depending on overwrite. Each target path
 * comes from GetEntryPath, which throws for paths that leave the root, so a bad entry stops
 * extraction after the earlier entries are already written.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Shared.Util.Helper
{
    public static class ZipHelper
    {
        /// <summary>
        /// 解压 ZIP 文件到指定目录
        /// </summary>
        /// <param name="zipFilePath">ZIP 文件的完整路径</param>
        /// <param name="destinationDirectory">目标解压目录的路径</param>
        /// <param name="overwrite">是否覆盖已存在的文件</param>
        /// <param name="entryNameEncoding">条目名编码，默认 UTF-8，处理中文等多字节文件名时建议显式指定</param>
        /// <exception cref="ArgumentException">路径为空时抛出</exception>
        /// <exception cref="FileNotFoundException">ZIP 文件不存在时抛出</exception>
        /// <exception cref="InvalidDataException">ZIP 文件损坏或格式错误时抛出</exception>
        /// <exception cref="PathTooLongException">路径超过系统限制时抛出</exception>
        public static void Extract(
            string zipFilePath,
            string destinationDirectory,
            bool overwrite,
            Encoding entryNameEncoding = null)
        {
            // 1. 参数校验
            if (string.IsNullOrWhiteSpace(zipFilePath))
                throw new ArgumentException("ZIP 文件路径不能为空", nameof(zipFilePath));
            if (!File.Exists(zipFilePath))
                throw new FileNotFoundException("指定的 ZIP 文件不存在", zipFilePath);
            if (string.IsNullOrWhiteSpace(destinationDirectory))
                throw new ArgumentException("目标解压目录不能为空", nameof(destinationDirectory));

            entryNameEncoding ??= Encoding.UTF8; // 统一编码默认值

            // 2. 确保目标目录存在
            Directory.CreateDirectory(destinationDirectory);
            // GetFullPath resolves a relative destination against the current directory.
            string destinationRoot = Path.GetFullPath(destinationDirectory);
            // The trailing separator makes the prefix test in GetEntryPath exact, so a sibling
            // such as C:\out2 does not pass for the root C:\out.
            if (!Path.EndsInDirectorySeparator(destinationRoot))
                destinationRoot += Path.DirectorySeparatorChar;

            // 3. 打开 ZIP 文件并遍历解压
            using (var zipStream = File.OpenRead(zipFilePath))
            using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Read, leaveOpen: false, entryNameEncoding))
            {
                foreach (var entry in archive.Entries)
                {
                    // 将 ZIP 条目路径中的正斜杠统一替换为当前系统的目录分隔符
                    string entryFullPath = entry.FullName.Replace('/', Path.DirectorySeparatorChar);

                    // 目录条目（如 "folder/"）FullName 以分隔符结尾，Name 为空
                    if (string.IsNullOrEmpty(entry.Name))
                    {
                        // 创建对应的子目录（可能已存在）
                        Directory.CreateDirectory(GetEntryPath(destinationRoot, entryFullPath));
                        continue;
                    }

                    // 构建完整的解压后文件路径
                    string extractPath = GetEntryPath(destinationRoot, entryFullPath);

                    // 获取文件所在目录，并确保其存在
                    string directoryPath = Path.GetDirectoryName(extractPath);
                    // Archives can list files without separate folder entries, so the parent
                    // folder is created here as well.
                    if (!string.IsNullOrEmpty(directoryPath) && !Directory.Exists(directoryPath))
                    {
                        Directory.CreateDirectory(directoryPath);
                    }

                    // 检查目标文件是否已存在，并根据 overwrite 决定行为
                    if (File.Exists(extractPath))
                    {
                        if (!overwrite)
                        {
                            continue; // 文件已存在且不允许覆盖，跳过
                        }
                        // 否则删除旧文件，准备覆盖
                        File.Delete(extractPath);
                    }

                    // 解压条目内容到目标文件
                    using (var entryStream = entry.Open())
                    using (var fileStream = new FileStream(extractPath, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        // FileMode.Create truncates any file left over, and FileShare.None keeps
                        // others from opening it during the copy.
                        entryStream.CopyTo(fileStream);
                    }
                }
            }
        }

        /// <summary>
        /// 计算条目在目标目录下的完整路径，路径必须位于目标目录之内
        /// </summary>
        private static string GetEntryPath(string destinationRoot, string entryFullPath)
        {
            // Path.Combine ignores the root when the entry path is absolute, and GetFullPath
            // collapses ".." segments, so the case-insensitive prefix test catches both;
            // "../x.txt" resolves above the root and throws.
            string path = Path.GetFullPath(Path.Combine(destinationRoot, entryFullPath));
            if (!path.StartsWith(destinationRoot, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("ZIP 条目路径位于目标目录之外");
            return path;
        }
    }
}
