/*
 * Removes a fixed list of Product.* and Order.* assemblies, with their .config and .pdb files,
 * from the application's base directory. Absent files are skipped. A file that cannot be deleted
 * is logged and the loop moves on, so one failure does not stop the rest.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.IO;

namespace Cashier.Main.BootStrapper
{
    public class DllDelete
    {
        private readonly static Logger _logger = LogManager.GetCurrentClassLogger();
        public static void Delete()
        {
            List<String> DelFiles = new List<string>();
            DelFiles.Add("Product.Service.dll");
            DelFiles.Add("Product.Service.pdb");
            DelFiles.Add("Product.Controls.dll");
            DelFiles.Add("Product.Controls.dll.config");
            DelFiles.Add("Product.Controls.pdb");
            DelFiles.Add("Product.Data.dll");
            DelFiles.Add("Product.Data.dll.config");
            DelFiles.Add("Product.Data.pdb");
            DelFiles.Add("Product.Infrastructure.dll");
            DelFiles.Add("Product.Infrastructure.pdb");
            DelFiles.Add("Product.Model.dll");
            DelFiles.Add("Product.Model.pdb");
            DelFiles.Add("Order.Core.dll");
            DelFiles.Add("Order.Core.dll.config");
            DelFiles.Add("Order.Core.pdb");
            DelFiles.Add("Order.Infrastructure.dll");
            DelFiles.Add("Order.Infrastructure.pdb");

            // Only files directly beside the loaded application are touched; subfolders are not
            // searched.
            var path = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var fileName in DelFiles)
            {
                // 组合完整路径
                string filePath = Path.Combine(path, fileName);

                // 检查文件是否存在
                if (File.Exists(filePath))
                {
                    try
                    {
                        // 删除文件
                        File.Delete(filePath);
                    }
                    catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException || ex is NotSupportedException)
                    {
                        _logger?.Error($"删除文件 '{fileName}' 失败: {ex.GetType().Name} - {ex.Message}");
                    }
                    catch (Exception ex)
                    {
                        _logger?.Error($"删除文件 '{fileName}' 时发生未知错误: {ex.Message}");
                    }
                }
            }
        }
    }
}
