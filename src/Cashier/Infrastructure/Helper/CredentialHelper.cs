/*
 * Looks up a generic credential in the Windows Credential Manager by its target name.
 * QueryCredential has CredRead fill a native CREDENTIAL, copies that record's user name and blob
 * text into a UserCredential, then frees the native buffer. An empty name or a failed read gives a
 * result that holds only the target name.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Cashier.Infrastructure.Helper
{
    /// <summary>
    /// 读取Windows凭据管理器中的普通凭据
    /// </summary>
    public class CredentialHelper
    {
        /// <summary>
        /// This is the Win32 CRED_TYPE_GENERIC value, so credentials of other types under the same
        /// target name are not found.
        /// </summary>
        private const int CRED_TYPE_GENERIC = 1;

        public class UserCredential
        {
            public string TargetName { get; set; }
            public string UserName { get; set; }
            /// <summary>
            /// 凭据内容；未找到时为空字符串
            /// </summary>
            public string CredentialBlob { get; set; } = string.Empty;
        }

        /// <summary>
        /// Field order and sizes follow the Win32 CREDENTIALW record. PtrToStructure reads the
        /// fields by position, so reordering them would misread every field after the change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct CREDENTIAL
        {
            public int Flags;
            public int Type;
            public IntPtr TargetName;
            public IntPtr Comment;
            public FILETIME LastWritten;
            public int CredentialBlobSize;
            public IntPtr CredentialBlob;
            public int Persist;
            public int AttributeCount;
            public IntPtr Attributes;
            public IntPtr TargetAlias;
            public IntPtr UserName;
        }

        [DllImport("advapi32.dll", EntryPoint = "CredReadW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool CredRead(string target, int type, int reservedFlag, out IntPtr credentialPtr);

        [DllImport("advapi32.dll")]
        private static extern void CredFree(IntPtr buffer);

        /// <summary>
        /// 按名称查询凭据，未找到时返回内容为空的凭据
        /// </summary>
        public UserCredential QueryCredential(string targetName)
        {
            var result = new UserCredential { TargetName = targetName };
            // The null-or-empty check short-circuits, so CredRead is never called with an empty
            // name, and this path has no buffer to free.
            if (string.IsNullOrEmpty(targetName) || !CredRead(targetName, CRED_TYPE_GENERIC, 0, out var credentialPtr))
            {
                return result;
            }
            try
            {
                var credential = Marshal.PtrToStructure<CREDENTIAL>(credentialPtr);
                result.UserName = Marshal.PtrToStringUni(credential.UserName);
                if (credential.CredentialBlob != IntPtr.Zero && credential.CredentialBlobSize > 0)
                {
                    // CredentialBlobSize counts bytes and the blob is read as UTF-16, so a size of
                    // 10 gives 5 characters and an odd last byte is dropped.
                    result.CredentialBlob = Marshal.PtrToStringUni(credential.CredentialBlob, credential.CredentialBlobSize / 2);
                }
            }
            finally
            {
                CredFree(credentialPtr);
            }
            return result;
        }
    }
}
