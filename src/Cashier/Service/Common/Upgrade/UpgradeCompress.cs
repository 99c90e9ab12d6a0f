/*
 * Packs every file under a folder, subfolders included, into one package file using
 * System.IO.Packaging. Each file becomes a package part named by its path relative to the source
 * folder. CompressFile returns false when the source folder is missing, when the target exists and
 * IsOverride is off, or when any exception occurs; exceptions are passed to ExceptionHandler.
 */
using Cashier.Infrastructure.ExceptionHandling;
using System;
using System.IO;
using System.IO.Packaging;

namespace Cashier.Service.Common.Upgrade
{
    public class UpgradeCompress
    {
        /// <summary>
        /// 创建zip压缩文件
        /// </summary>
        /// <param name="SourceCompressFolder">源文件夹</param>
        /// <param name="CompressFileName">压缩后的文件呢</param>
        /// <param name="IsOverride">如果压缩之后的文件已存在是否覆盖之前的压缩文件</param>
        /// <returns></returns>
        public static bool CompressFile(string SourceCompressFolder, string CompressFileName, bool IsOverride)
        {
            bool result = false;
            if (!System.IO.Directory.Exists(SourceCompressFolder)) return result;
            // With IsOverride set, the FileMode.Create below replaces an existing target file.
            if (!IsOverride && File.Exists(CompressFileName)) return result;
            try
            {
                using (Package package = Package.Open(CompressFileName, FileMode.Create))
                {
                    //遍历目录中所有的文件  
                    foreach (string filePath in Directory.EnumerateFiles(SourceCompressFolder, "*", SearchOption.AllDirectories))
                    {
                        //将压缩包中的相对路径设为原路径去掉传进来的文件名,并去掉源文件夹传进来的文件夹
                        //  #1 Path.GetDirectoryName(filePath).Replace(SourceCompressFolder, string.Empty) - 获取路径的相对目录
                        //  #2 Path.GetFileName(filePath) - 获取文件名（加上方法#1返回的文件所在的相对目录即有相对目录+文件名的相对文件信息）
                        // ## 最后以相对文件信息再构造一个内部可用的`Uri`
                        Uri partUri = PackUriHelper.CreatePartUri(new Uri(Path.GetDirectoryName(filePath).Replace(SourceCompressFolder, string.Empty)
                                                         + "/" + Path.GetFileName(filePath), UriKind.Relative));
                        //添加文件  
                        PackagePart packagePart = package.CreatePart(partUri, "", CompressionOption.Maximum);
                        // Each source file is opened read-only and copied whole into its part
                        // stream. A file directly in the source folder, such as source\x.dll, gets
                        // the part name "/x.dll".
                        using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                        {
                            fileStream.CopyTo(packagePart.GetStream());
                        }
                    }
                }
                // This line is reached only after the package has been disposed, which is when it
                // is written out, so an error while closing the package also returns false.
                result = true;
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex, "压缩文件夹出错");
            }
            return result;
        }
    }
}
