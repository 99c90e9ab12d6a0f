using System.IO;

namespace Cashier.Common.Util
{
    public static class FileHelper
    {
        /// <summary>
        /// 文件存在时删除
        /// </summary>
        public static void DeleteFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }
    }
}
