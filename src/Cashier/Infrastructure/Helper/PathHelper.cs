/*
 * Returns the current user's roaming AppData folder. When the environment API returns nothing, it
 * falls back to the AppData value under Explorer's Shell Folders registry key.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace Cashier.Infrastructure.Helper
{
    public class PathHelper
    {
        public static string ApplicationData()
        {
            var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            //Environment.GetFolderPath()在自定义目录下获取不到管理者权限的文件夹地址，这里获取一下，如果获取不到就通过注册表获取
            if(!string.IsNullOrEmpty(path))
            {
                return path;
            }
                //从注册表中获得AppData目录
            path = OpenRegistryPath(Registry.CurrentUser, "/software/microsoft/windows/currentversion/explorer/shell folders").GetValue("AppData").ToString();
            return path;
            
        }

        static RegistryKey OpenRegistryPath(RegistryKey root, string s)
        {
            // Drops the leading slash, adds a trailing one, then opens one subkey per segment:
            // "/a/b" becomes "a/b/", which opens a and then b.
            s = s.Remove(0, 1) + "/";
            while (s.IndexOf("/") != -1)
            {
                root = root.OpenSubKey(s.Substring(0, s.IndexOf("/")));
                s = s.Remove(0, s.IndexOf("/") + 1);
            }
            return root;
        }
    }
}
