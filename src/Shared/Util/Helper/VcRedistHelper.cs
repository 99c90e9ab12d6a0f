/*
 * Checks whether the Visual C++ 14.x runtime for the OS architecture is registered, and runs its
 * installer silently. IsVcRedistInstalled reads the runtime key in the native registry view.
 * RunSilentInstallAsync reports the installer's outcome as an integer task result rather than
 * throwing.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Shared.Util.Helper
{
    public static class VcRedistHelper
    {
        public static bool IsVcRedistInstalled()
        {
            Architecture architecture = RuntimeInformation.OSArchitecture;
            string archName;
            if (architecture == Architecture.X64)
            {
                archName = "X64";
            }
            else if (architecture == Architecture.X86)
            {
                archName = "X86";
            }
            else
            {
                if (architecture != Architecture.Arm64)
                {
                    // Only x64, x86 and Arm64 are mapped; any other architecture throws here.
                    throw new PlatformNotSupportedException($"不支持的系统架构: {architecture}");
                }

                archName = "ARM64";
            }

            string path = $"SOFTWARE\\Microsoft\\VisualStudio\\14.0\\VC\\Runtimes\\{archName}";
            // On a 64-bit OS the 64-bit view is opened, so the key is read from the native hive
            // rather than the redirected 32-bit one.
            RegistryView registryView = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
            using RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
            using RegistryKey runtimeKey = baseKey.OpenSubKey(path);
            // Registry DWORDs come back as int, so a missing value or one of another type fails
            // the pattern and the method returns false.
            if (runtimeKey != null
                && runtimeKey.GetValue("Installed") is int installed
                && installed == 1
                && runtimeKey.GetValue("Major") is int majorVersion
                && majorVersion >= 14)
            {
                return true;
            }
            return false;
        }

        public static Task<int> RunSilentInstallAsync(string installerPath)
        {
            // Continuations run asynchronously, so awaiting code does not run inline on the thread
            // that raises Exited.
            var tcs = new TaskCompletionSource<int>(TaskCreationOptions.RunContinuationsAsynchronously);
            try
            {
                var psi = new ProcessStartInfo
                {
                    FileName = installerPath,
                    Arguments = "/install /quiet /norestart",
                    UseShellExecute = true,
                    CreateNoWindow = true
                };
                var process = new Process { StartInfo = psi, EnableRaisingEvents = true };
                // Subscribed before Start so a quick exit is not missed; the process is disposed
                // after its exit code is read.
                process.Exited += (sender, args) =>
                {
                    try
                    {
                        tcs.TrySetResult(process.ExitCode);
                    }
                    finally
                    {
                        process.Dispose();
                    }
                };
                if (!process.Start())
                {
                    process.Dispose();
                    // -2 marks a start that returned false, and an exception yields its HResult
                    // instead, so the task itself never faults.
                    tcs.TrySetResult(-2);
                }
            }
            catch (Exception ex)
            {
                int code = ex.HResult;
                tcs.TrySetResult(code);
            }
            return tcs.Task;
        }
    }
}
