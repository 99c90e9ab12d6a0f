/*
 * Reads a whole file into a byte array and builds timestamp-plus-random file names. The two
 * helpers share no state.
 */
using System;
using System.IO;

namespace Printer.HardwareDevice.Helper
{
    static class FileUtil
    {
        /// <summary>
        /// 读指点文件的所有字节
        /// </summary>
        public static byte[] ReadFileBytes(string fileName)
        {
            using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                int fileLenth = (int)fileStream.Length;
                byte[] fileByte = new byte[fileLenth];
                fileStream.Read(fileByte, 0, fileLenth);
                return fileByte;
            }
        }

        /// <summary>
        /// 根据当前时间和一个随机数生成一个文件名。基本格式yyyy-MM-dd_HHmmss_rand
        /// </summary>
        /// <param name="fileExt">备选的文件扩展名。如果为空，最终结果中将不包含扩展名</param>
        /// <param name="basePath">备选的文件夹路径。会调用<see cref="System.IO.Path"/>静态类的<see cref="Path.Combine(string,string)"/>方法与文件名进行拼结</param>
        public static string GenerateTimeBasedFileName(string fileExt = "", string basePath = "")
        {
            // Next(999) yields 0 to 998 without zero padding, so the random suffix has one to
            // three digits.
            var rand = new Random().Next(999).ToString();
            // Leading dots are stripped before one is added, so "png" and ".png" both give the
            // suffix ".png".
            var ext = string.IsNullOrEmpty(fileExt) ? string.Empty : "." + fileExt.TrimStart('.');
            var fileName = $"{DateTime.Now:yyyy-MM-dd_HHmmss}_{rand}{ext}";
            // basePath is only joined when it is non-empty; otherwise the bare name is returned.
            return string.IsNullOrEmpty(basePath) ? fileName : Path.Combine(basePath, fileName);
        }
    }
}
