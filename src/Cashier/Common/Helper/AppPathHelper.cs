/*
 * Works out where the running application lives on disk. It handles three launch styles: through
 * the dotnet host, as a single-file bundle, or as a normal executable. GetExecutablePath is the
 * core, and the directory, file-name and CombineWithExecutableDirectory helpers are all built on
 * it. The entry-assembly helpers and GetBaseDirectory read the assembly location or
 * AppContext.BaseDirectory instead, so the two families can return different folders.
 * GetLaunchMode classifies the launch from the executable path and IsSingleFileDeployment. No
 * state is kept, so every call reads the runtime again.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Cashier.Common.Helper
{
    /// <summary>
    /// 应用程序路径管理辅助类 - 解决不同环境下程序集位置差异的统一解决方案
    /// </summary>
    public static class AppPathHelper
    {
        /// <summary>
        /// 获取当前应用程序的可执行文件路径
        /// </summary>
        /// <returns>可执行文件的完整路径</returns>
        public static string GetExecutablePath()
        {
            // 方法1：.NET 6的环境变量方式
            var processPath = Environment.ProcessPath;
            // Environment.ProcessPath is the path of the process image, so under "dotnet app.dll"
            // it is the dotnet host, not the application DLL; GetLaunchMode depends on that. A
            // null or empty value falls through to the next source.
            if (!string.IsNullOrEmpty(processPath))
            {
                return processPath;
            }

            // 方法2：传统进程模块方式
            var mainModuleFileName = Process.GetCurrentProcess().MainModule?.FileName;
            // MainModule can be null, hence the null-conditional; an empty file name also falls
            // through.
            if (!string.IsNullOrEmpty(mainModuleFileName))
            {
                return mainModuleFileName;
            }

            // 方法3：程序集位置（兼容旧方式）
            var assemblyLocation = Assembly.GetEntryAssembly()?.Location;
            // For an assembly inside a single-file bundle Location is an empty string, so this
            // last source is skipped in that case.
            if (!string.IsNullOrEmpty(assemblyLocation))
            {
                return assemblyLocation;
            }

            // Reached only when all three sources are null or empty.
            throw new InvalidOperationException("无法获取当前应用程序的可执行文件路径。");
        }

        /// <summary>
        /// 获取当前应用程序的可执行文件所在目录
        /// </summary>
        /// <returns>可执行文件所在的目录路径</returns>
        public static string GetExecutableDirectory()
        {
            var executablePath = GetExecutablePath();
            // GetDirectoryName returns null for a root path, so the base directory is used as the
            // fallback.
            return Path.GetDirectoryName(executablePath) ?? AppContext.BaseDirectory;
        }

        /// <summary>
        /// 获取当前应用程序的可执行文件名（包含扩展名）
        /// </summary>
        /// <returns>可执行文件名</returns>
        public static string GetExecutableFileName()
        {
            var executablePath = GetExecutablePath();
            return Path.GetFileName(executablePath);
        }

        /// <summary>
        /// 获取当前应用程序的可执行文件名（不包含扩展名）
        /// </summary>
        /// <returns>可执行文件名（不含扩展名）</returns>
        public static string GetExecutableNameWithoutExtension()
        {
            var executablePath = GetExecutablePath();
            return Path.GetFileNameWithoutExtension(executablePath);
        }

        /// <summary>
        /// 获取当前应用程序的入口程序集
        /// </summary>
        /// <returns>入口程序集</returns>
        public static Assembly GetEntryAssembly()
        {
            // The null-forgiving operator only silences the nullable warning; it adds no runtime
            // check.
            return Assembly.GetEntryAssembly()!;
        }

        /// <summary>
        /// 获取入口程序集的完整路径
        /// </summary>
        /// <returns>入口程序集的完整路径</returns>
        public static string GetEntryAssemblyPath()
        {
            var entryAssembly = Assembly.GetEntryAssembly();
            // Yields an empty string rather than null when there is no entry assembly or no
            // location, which GetEntryAssemblyDirectory tests for.
            return entryAssembly?.Location ?? string.Empty;
        }

        /// <summary>
        /// 获取入口程序集所在的目录
        /// </summary>
        /// <returns>入口程序集所在的目录路径</returns>
        public static string GetEntryAssemblyDirectory()
        {
            var entryAssemblyPath = GetEntryAssemblyPath();
            if (!string.IsNullOrEmpty(entryAssemblyPath))
            {
                return Path.GetDirectoryName(entryAssemblyPath) ?? AppContext.BaseDirectory;
            }
            // An empty assembly path, as in a single-file bundle, lands here.
            return AppContext.BaseDirectory;
        }

        /// <summary>
        /// 获取应用程序基目录（统一目录，推荐使用）
        /// </summary>
        /// <returns>应用程序基目录</returns>
        public static string GetBaseDirectory()
        {
            return AppContext.BaseDirectory;
        }

        /// <summary>
        /// 获取当前工作目录
        /// </summary>
        /// <returns>当前工作目录</returns>
        public static string GetCurrentDirectory()
        {
            // Unlike the other directories this follows the process working directory, which
            // depends on how the app was started and can change at runtime.
            return Directory.GetCurrentDirectory();
        }

        /// <summary>
        /// 检查当前应用程序是否为单文件发布
        /// </summary>
        /// <returns>如果是单文件发布则返回true</returns>
        public static bool IsSingleFileDeployment()
        {
            // True only when the entry assembly has no file location while the process does have a
            // path, which is how a single-file bundle looks.
            return string.IsNullOrEmpty(Assembly.GetEntryAssembly()?.Location) && 
                   !string.IsNullOrEmpty(Environment.ProcessPath);
        }

        /// <summary>
        /// 获取应用程序启动方式
        /// </summary>
        /// <returns>启动方式描述</returns>
        public static string GetLaunchMode()
        {
            var executablePath = GetExecutablePath();
            // Checked first because the host name is what identifies a dotnet launch. Example: a
            // ProcessPath ending in "dotnet.exe" gives "dotnet" whatever the assembly location is.
            if (Path.GetFileNameWithoutExtension(executablePath).Equals("dotnet", StringComparison.OrdinalIgnoreCase))
            {
                return "dotnet";
            }
            
            if (IsSingleFileDeployment())
            {
                return "SingleFile";
            }
            
            return "Executable";
        }

        /// <summary>
        /// 组合应用程序目录和相对路径
        /// </summary>
        /// <param name="relativePath">相对路径</param>
        /// <returns>组合后的完整路径</returns>
        public static string CombineWithExecutableDirectory(string relativePath)
        {
            // Path.Combine returns relativePath unchanged when it is rooted. Under the dotnet host
            // this resolves against the host's folder, not the application's.
            return Path.Combine(GetExecutableDirectory(), relativePath);
        }

        /// <summary>
        /// 组合基础目录和相对路径
        /// </summary>
        /// <param name="relativePath">相对路径</param>
        /// <returns>组合后的完整路径</returns>
        public static string CombineWithBaseDirectory(string relativePath)
        {
            // AppContext.BaseDirectory is the folder the app's assemblies were resolved from, so
            // this points at the application folder even when launched through the dotnet host.
            return Path.Combine(AppContext.BaseDirectory, relativePath);
        }
    }
}
