/*
 * Two file-system helpers. FileCleaner deletes old files from one folder. PathUtil finds the local
 * and roaming application data folders, falling back first to the registry Shell Folders key and
 * then to a path under C:\Users when the framework returns nothing.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace Shared.Util.IO
{
    public static class FileCleaner
    {
        public static int CleanTopFiles(string folderPath, int keepDays)
        {
            if (keepDays < 0)
            {
                return 0;
            }

            var directory = new DirectoryInfo(folderPath);
            if (!directory.Exists)
            {
                return 0;
            }

            // The cutoff is local midnight keepDays ago: with 0, every file created before today
            // goes, and with 7, anything created before midnight seven days ago goes.
            var cutoff = DateTime.Now.Date.AddDays(-keepDays);
            var deletedCount = 0;
            // Only the folder's own files are scanned; subfolders are left alone.
            foreach (var file in directory.GetFiles("*", SearchOption.TopDirectoryOnly))
            {
                if (file.CreationTime >= cutoff)
                {
                    continue;
                }

                try
                {
                    // Delete failures are swallowed, so one locked file does not stop the rest of
                    // the loop.
                    file.Delete();
                }
                catch
                {
                }

                deletedCount++;
            }

            return deletedCount;
        }
    }

    public class PathUtil
    {
        /// <summary>
        /// 获取本地应用数据目录（Local）
        /// </summary>
        public static string ApplicationData()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (!string.IsNullOrEmpty(path)) return path;
            // The AppData value under Shell Folders holds the roaming path, so its Roaming part is
            // replaced with Local below.
            string folder = OpenRegistryPath(Registry.CurrentUser, "/software/microsoft/windows/currentversion/explorer/shell folders").GetValue("AppData").ToString();
            if (string.IsNullOrEmpty(folder))
            {
                folder = "C:\\Users\\" + Environment.UserName + "\\AppData\\Local";
            }
            else
            {
                folder = folder.Replace("Roaming", "Local");
            }
            // The folder is created if missing, so the fallback paths always return an existing
            // directory.
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return folder;
        }

        private static RegistryKey OpenRegistryPath(RegistryKey root, string s)
        {
            // Walks the key path one segment at a time: "/a/b" becomes "a/b/", which opens "a" and
            // then "b" below it.
            s = s.Remove(0, 1) + "/";
            while (s.IndexOf("/") != -1)
            {
                root = root.OpenSubKey(s.Substring(0, s.IndexOf("/")));
                s = s.Remove(0, s.IndexOf("/") + 1);
            }
            return root;
        }

        /// <summary>
        /// 获取漫游应用数据目录（Roaming）
        /// </summary>
        public static string ApplicationDataRoaming()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!string.IsNullOrEmpty(path)) return path;
            string folder = OpenRegistryPath(Registry.CurrentUser, "/software/microsoft/windows/currentversion/explorer/shell folders").GetValue("AppData").ToString();
            if (string.IsNullOrEmpty(folder))
            {
                folder = "C:\\Users\\" + Environment.UserName + "\\AppData\\Roaming";
            }
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return folder;
        }
    }
}
