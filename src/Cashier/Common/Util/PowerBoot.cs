/*
 * Registers the running executable to start at user logon through a Windows Task Scheduler task,
 * with a registry Run-value route kept as a private alternative. Start checks for a task under the
 * fixed name and either creates it or rewrites its trigger and arguments; Stop deletes it;
 * GetAutoStart and GetIRegisteredTask report on it. The static _powerBootEnabled switch is read by
 * the create, update and delete paths, which return early when it is false; the registry paths
 * skip only when turning start-up on; the two query methods then report false or null. A task is
 * recognised as belonging to this install because CreateTaskScheduler writes the executable path
 * into the task Description and IsExists compares that value against the running executable.
 */
using Microsoft.Win32.TaskScheduler;
using Task = Microsoft.Win32.TaskScheduler.Task;
using Microsoft.Win32;
using NLog;
using Cashier.Common.Helper;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Cashier.Common.Util
{
    /// <summary>
    /// 开机自启管理器 - 支持程序开机启动功能
    /// </summary>
    public class PowerBoot
    {
        /// <summary>
        /// Passed as the task action's arguments by both CreateTaskScheduler and
        /// UpdateTaskScheduler; the registry route uses '--cmd=autorun' instead.
        /// </summary>
        public const string TaskSchedulerArgument = "--autostart-task";

        /// <summary>
        /// 开启开机启动
        /// </summary>
        /// <param name="delay">延迟启动时间(秒)</param>
        public static void Start(int delay = 0)
        {
            // Exceptions from the query, create or update steps are caught here and only logged,
            // so callers get no result back.
            try
            {
                // 使用固定的任务名称
                string taskName = PowerBoot.taskName;

                // 获取程序信息
                string appName = "lingshou";
                string appPath = Process.GetCurrentProcess().MainModule.FileName;
                // appPath and executablePath hold the same full path; executablePath becomes the
                // task Description. The IsExists call below may itself delete a task whose
                // Description names another path, which sends Start down the create branch.
                string executablePath = Process.GetCurrentProcess().MainModule.FileName;

                // 核心逻辑：先查询，再操作
                if (!IsExists(PowerBoot.taskName))
                {
                    //不存在就新创建
                    CreateTaskScheduler(appName, taskName, appPath, executablePath, delay);
                }
                else
                {
                    //存在就在原来的基础上修改
                    UpdateTaskScheduler(taskName, delay);
                }

                 // Reached whenever no exception escaped, including when
                 // Create/UpdateTaskScheduler returned early because the switch was off.
                 logger.Info($"开机自启设置成功，延迟: {delay}秒");
            }
            catch (Exception ex)
            {
                 logger.Error($"设置开机自启失败:{ex.Message},错误代码:{Marshal.GetLastWin32Error()}");
            }
        }

           /// <summary>
           /// 关闭开机启动
           /// </summary>
           public static void Stop()
        {
            // Nothing happens when no matching task exists; IsExists may still delete a task
            // registered for a different executable path.
            try
            {
                // 只有当确实存在时才进行删除操作
                if (IsExists(PowerBoot.taskName))
                {
                    // DeleteTask returns without deleting while the switch is off, but the next
                    // line logs either way.
                    DeleteTask(PowerBoot.taskName);
                     logger.Info("已取消开机自启任务");
                }
            }
            catch (Exception ex)
            {
                logger.Error($"取消开机自启失败:{ex.Message},错误代码:{Marshal.GetLastWin32Error()}");
            }
        }

        /// <summary>
        /// 设置开机自启功能是否启用
        /// </summary>
        public static void Enable(bool enabled)
        {
            // Only flips the in-memory flag; a task or Run value already registered is left in
            // place, and the field initializer sets it back to true in every new process.
            _powerBootEnabled = enabled;
             logger.Info($"开机自启功能已{(enabled ? "启用" : "禁用")}");
        }

        /// <summary>
        /// 获取开机自启功能是否启用
        /// </summary>
        public static bool IsEnabled()
        {
            return _powerBootEnabled;
        }

        /// <summary>
        /// 禁用开机自启功能
        /// </summary>
        public static void Disable()
        {
            // Same effect as Enable(false).
            _powerBootEnabled = false;
             logger.Info("开机自启功能已禁用");
        }

        /// <summary>
        /// 启用开机自启功能
        /// </summary>
        public static void Enable()
        {
            _powerBootEnabled = true;
             logger.Info("开机自启功能已启用");
        }

        /// <summary>
        /// 开机启动
        /// </summary>
        /// <param name="onOff">ture就是开机启动，false不启动</param>
        /// <param name="delay">启动等待时间</param>
        private static bool SetMeStart(bool onOff, int delay = 0)
        {
            // 检查开机自启功能开关状态
            if (!_powerBootEnabled && onOff)
            {
                 // When turning on with the switch off, nothing is written, not even the helper
                 // scripts below.
                 logger.Info("开机自启功能已禁用，跳过注册表设置");
                return false; // 功能关闭时直接返回false
            }

            // ModuleName is the executable's file name only and becomes the Run value name;
            // FileName is the full path that gets launched.
            string appName = Process.GetCurrentProcess().MainModule.ModuleName;
            string appPath = Process.GetCurrentProcess().MainModule.FileName;


            // 创建runBat.bat和HideRun.vbs文件
            if (delay > 0)
            {
                StringBuilder runBat = new StringBuilder();
                runBat.AppendLine($"ping 127.0.0.1 -n {delay} >nul");
                runBat.AppendLine($"start {appPath}");

                // 创建runBat.bat
                appPath = Path.Combine(AppContext.BaseDirectory, "autoRun.bat");
                WriteFile(appPath, runBat.ToString());

                runBat.Clear();
                runBat.AppendLine("set ws = WScript.CreateObject(\"WScript.Shell\")");
                runBat.AppendLine($"ws.Run \"{appPath}\",vbhide");

                //创建HideRun.vbs
                appPath = Path.Combine(AppContext.BaseDirectory, "HideRun.vbs");
                WriteFile(appPath, runBat.ToString());
            }

            // Without a delay appPath is still the executable path; with one it is HideRun.vbs.
            return SetAutoStart(onOff, appName, appPath);
        }

        /// <summary>
        /// Turning on always attempts the Run-value write. Turning off calls SelfRunning only when
        /// a value with the same name, ignoring case, already exists; otherwise it reports true
        /// without touching the registry.
        /// </summary>
        static bool SetAutoStart(bool onOff, string appName, string appPath)
        {
            // 二次检查开机自启功能开关状态（防止内部方法直接调用）
            if (!_powerBootEnabled && onOff)
            {
                 logger.Info("开机自启功能已禁用，跳过注册表设置");
                return false; // 功能关闭时直接返回false
            }

            bool operationSuccess = true; // 默认操作成功，特别处理异常场景
            if (onOff)
            {
                operationSuccess = SelfRunning(onOff, appName, appPath);
            }
            else
            {
                if (IsExistKey(appName) && !onOff)
                {
                    operationSuccess = SelfRunning(onOff, appName, appPath);
                }
            }
            return operationSuccess;
        }

        /// <summary>
        /// Looks for keyName among the value names under
        /// HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Run, comparing case-insensitively through
        /// ToUpper. The key is opened writable and, if missing, created one level at a time. Any
        /// exception yields false.
        /// </summary>
        static bool IsExistKey(string keyName)
        {
            try
            {
                bool _exist = false;
                RegistryKey local = Registry.LocalMachine;
                RegistryKey runs = local.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
                if (runs == null)
                {
                    runs = local.CreateSubKey("SOFTWARE").CreateSubKey("Microsoft")
                        .CreateSubKey("Windows").CreateSubKey("CurrentVersion").CreateSubKey("Run");
                }
                string[] runsName = runs.GetValueNames();
                foreach (string strName in runsName)
                {
                    if (strName.ToUpper() == keyName.ToUpper())
                    {
                         _exist = true;
                        return _exist;
                     }
                 }
                return _exist;
             }
            catch
            {
                return false;
            }
        }


         /// <summary>
         /// 设置注册表实现程序的自启动和取消
         /// </summary>
         /// <param name="isStart">ture表示开启、false表示关闭</param>
         /// <param name="exeName">名称</param>
         /// <param name="path">执行程序路径</param>
         private static bool SelfRunning(bool isStart, string exeName, string path)
        {
            // 检查开机自启功能开关状态
            if (!_powerBootEnabled && isStart)
            {
                 logger.Info("开机自启功能已禁用，跳过注册表写入");
                return false; // 功能关闭时直接返回false
            }

            // Every exception in the registry calls is swallowed and reported as false.
            try
            {
                RegistryKey local = Registry.LocalMachine;
                RegistryKey key = local.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
                if (key == null)
                {
                    local.CreateSubKey(@"SOFTWARE//Microsoft//Windows//CurrentVersion//Run");
                }
                if (isStart)//开启自动启动
                {
                    // The value data quotes the path so embedded spaces survive and then appends
                    // '--cmd=autorun'; a path C:\App\a.exe is stored as "C:\App\a.exe"
                    // --cmd=autorun.
                    path = "\"" + path + "\" --cmd=autorun";
                    key.SetValue(exeName, path);
                    key.Close();
                }
                else//取消自动启动
                {
                    // On removal, the value is deleted only when a name matches ignoring case;
                    // with no match nothing changes and true is returned.
                    string[] keyName = key.GetValueNames();
                    foreach (string s in keyName)
                    {
                        if (s.ToUpper() == exeName.ToUpper())
                        {
                            key.DeleteValue(exeName);
                            key.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return false;
            }
            return true;
        }

        #region 计划任务
        /// <summary>
        /// 根据任务名查询开机自启任务
        /// </summary>
        /// <param name="name">查询任务名</param>
        /// <returns>Task</returns>
        private static Task FindTask(string name)
        {
            // The second argument extends the search to all task folders, not just the root; a
            // null result means no task of that name.
            using (var ts = new TaskService())
            {
                return ts.FindTask(name, true);
            }
        }

         /// <summary>
         /// 查询任务计划是否已经创建
         /// </summary>
         /// <param name="taskName">任务名字</param>
         /// <returns>true 已存在任务 false 不存在</returns>
         private static bool IsExists(string taskName)
        {
             // Besides answering the question, this has a side effect. A task with the right name
             // whose Description is not the running executable path is deleted (subject to the
             // switch in DeleteTask) and reported as absent, so Start recreates it for the current
             // location. For example, after the program moves from D:\A to D:\B, the old task is
             // removed and a new one is registered.
             var result = false;
            var task = FindTask(taskName);
            if (task != null)
             {
                  // 获取已存在的路径
                var existPath = task.Definition.RegistrationInfo.Description;
                if (existPath == Process.GetCurrentProcess().MainModule.FileName)
                {
                    result = true;
                }
                else
                {
                    DeleteTask(taskName);
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// 删除任务计划
        /// </summary>
        /// <param name="taskName">任务名字</param>
        private static void DeleteTask(string taskName)
        {
            // 检查开机自启功能开关状态
            if (!_powerBootEnabled)
            {
                logger.Info("开机自启功能已禁用，跳过删除任务");
                return;
            }

            // Deletes from the root folder only; passing false means a missing task raises no
            // exception.
            using (var ts = new TaskService())
            {
                ts.RootFolder.DeleteTask(taskName, false);
            }
        }

        /// <summary>
        /// 创建开机启动任务计划
        /// </summary>
        /// <param name="creator">创建者名字</param>
        /// <param name="taskName">任务名字</param>
        /// <param name="path">路径</param>
        /// <param name="description">说明</param>
        /// <param name="delay">延迟启动时间(秒)</param>
        private static void CreateTaskScheduler(string creator, string taskName, string path, string description, int delay = 0)
        {
            // 检查开机自启功能开关状态
            if (!_powerBootEnabled)
            {
                 logger.Info("开机自启功能已禁用，跳过创建任务计划");
                return;
            }

            // Failures are logged here and not rethrown, so Start goes on to log its own success
            // message.
            try
            {
                // 如果任务已存在，先删除
                if (IsExists(taskName))
                {
                    // Reached only when IsExists found a task for this same executable path; a
                    // task for another path was already deleted inside IsExists.
                    DeleteTask(taskName);
                }

                using var ts = new TaskService();
                var td = ts.NewTask();

                td.RegistrationInfo.Author = creator;
                // The Description receives Start's executablePath; IsExists relies on this exact
                // value to accept the task later.
                td.RegistrationInfo.Description = description;

                // 以最高权限运行
                td.Principal.RunLevel = TaskRunLevel.Highest;

                // 创建延迟触发器
                var logonTrigger = new LogonTrigger();
                // The delay is applied as a TimeSpan, so 30 becomes 00:00:30; 0 or a negative
                // value leaves the trigger without a delay.
                if (delay > 0)
                {
                    logonTrigger.Delay = TimeSpan.FromSeconds(delay);
                }

                td.Triggers.Add(logonTrigger);

                // Runs path with TaskSchedulerArgument, using the application's base directory as
                // the working directory.
                var ea = new ExecAction(path,TaskSchedulerArgument , AppContext.BaseDirectory);
                td.Actions.Add(ea);

                // 允许无限运行
                td.Settings.ExecutionTimeLimit = TimeSpan.Zero;

                // 设置任务在电池供电时也会运行
                td.Settings.DisallowStartIfOnBatteries = false;

                // 设置任务在系统空闲时不会运行
                td.Settings.RunOnlyIfIdle = false;

                // Registering under a name that already exists replaces that definition.
                ts.RootFolder.RegisterTaskDefinition(taskName, td);
            }
            catch (Exception ex)
            {
                 logger.Error($"计划任务创建失败:{ex.Message},错误代码:{Marshal.GetLastWin32Error()}");
            }
        }

        /// <summary>
        /// 更新开启启动任务计划
        /// </summary>
        /// <param name="taskName">任务名</param>
        /// <param name="delay">启动等待时间</param>
        private static void UpdateTaskScheduler(string taskName, int delay = 0)
        {
            // 检查开机自启功能开关状态
            if (!_powerBootEnabled)
            {
                 logger.Info("开机自启功能已禁用，跳过更新任务计划");
                return;
            }

            try
            {
                using (var ts = new TaskService())
                {
                    var existingTask = ts.FindTask(taskName, true);
                    // If the task cannot be found, nothing is registered.
                    if (existingTask == null) return;

                    var taskDefinition = existingTask.Definition;

                    // 修复档：触发器确保实时生效
                    taskDefinition.Triggers.Clear();
                    // Triggers are replaced wholesale, so any other triggers on the task are
                    // dropped and a single logon trigger remains.
                    var logonTrigger = new LogonTrigger();
                    if (delay > 0)
                    {
                        logonTrigger.Delay = TimeSpan.FromSeconds(delay);
                    }
                    taskDefinition.Triggers.Add(logonTrigger);

                    // 修复档：扩展类型安全问题，做类型判断
                    if (taskDefinition.Actions.Count > 0)
                    {
                        // Only the first action's Arguments are rewritten; its executable path and
                        // working directory stay as originally registered.
                        if (taskDefinition.Actions[0] is ExecAction existingAction)
                        {
                            existingAction.Arguments = TaskSchedulerArgument;
                        }
                        else
                        {
                             logger.Warn($"任务 '{taskName}' 的第一个Action不是ExecAction类型，无法更新启动参数。");
                        }
                    }
                    else
                    {
                         logger.Warn($"任务 '{taskName}' 没有定义任何Action，无法更新启动参数。请检查任务定义。");
                    }

                    // 确保注册更新
                    ts.RootFolder.RegisterTaskDefinition(taskName, taskDefinition);
                }
            }
            catch (Exception ex)
            {
                 logger.Error($"计划任务修改失败:{ex.Message},错误代码:{Marshal.GetLastWin32Error()}");
            }
        }
        #endregion
        /// <summary>
        /// 是否开机启动（兼容模式适配）
        /// </summary>
        public static bool GetAutoStart()
        {
            // 检查开机自启功能开关状态
            if (!_powerBootEnabled)
            {
                return false; // 功能关闭时返回false
            }

            // Because this goes through IsExists, a query can delete a task registered for another
            // executable path.
            return IsExists(PowerBoot.taskName);
        }

        /// <summary>
        /// 获取已经创建好的任务计划（兼容模式适配）
        /// </summary>
        public static Task GetIRegisteredTask()
        {
            // 检查开机自启功能开关状态
            if (!_powerBootEnabled)
            {
                return null; // 功能关闭时返回null
            }

            // Unlike GetAutoStart, this returns the task by name without checking its Description
            // against the current executable.
            return FindTask(PowerBoot.taskName);
        }


        /// <summary>
        /// 核心流程：删除→创建→写入（替换原有手动写入方式，从根源保证创建时间正确）
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="content">写入内容</param>
        /// <exception cref="Exception">流程异常</exception>
        public static void WriteFile(string filePath, string content)
        {
            // Exceptions are rethrown unchanged. A null content throws when its Length is read,
            // after the old file has already been deleted and an empty one created.
            try
            {
                // 步骤1：删除旧文件（确保创建新文件，而非覆盖）
                FileHelper.DeleteFile(filePath);

                // 步骤2：创建新文件（系统自动记录当前时间为创建时间）
                // 先创建FileInfo对象，再调用Create()（FileStream没有静态Create方法）
                FileInfo fileInfo = new FileInfo(filePath);
                FileStream fsWrite = fileInfo.Create();

                // 步骤3：写入内容（不修改系统创建时间，只改修改时间）
                if (content.Length > 0)
                {
                    // 字符串转字节（GBK编码，兼容中文）
                    byte[] bytes = System.Text.Encoding.GetEncoding("GBK").GetBytes(content);
                    // Content is written as GBK bytes, not UTF-8; empty content leaves a zero-byte
                    // file.
                    fsWrite.Write(bytes, 0, bytes.Length);
                }



                fsWrite.Close(); // 释放资源
            }
            catch
            {
                // 直接抛出异常，让调用方处理
                throw;
            }
        }

        /// <summary>
        /// Static field initializers run before any of these fields is first read, even though the
        /// fields are declared after the methods.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Fixed task name used by Start, Stop and both query methods.
        /// </summary>
        private static string taskName = "Caldenex_Cashier";

        /// <summary>
        /// Defaults to true, so every operation is live until Enable(false) or Disable is called.
        /// </summary>
        private static bool _powerBootEnabled = true;
    }
}
