/*
 * Custom marshaler converting between .NET strings and null-terminated UTF-8 buffers. AbcpInvoke's
 * callback parameters name it through MarshalType, and GetInstance hands out one shared instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Cashier.Infrastructure.Helper
{
    /// <summary>
    /// 自定义抽象marshaler
    /// 将c++传来utf-8
    /// </summary>
    public class UTF8Marshaler : ICustomMarshaler
    {

        static UTF8Marshaler instance = new UTF8Marshaler();

        public void CleanUpManagedData(object managedObj)
        {
            //没什么可清理的
        }

        public void CleanUpNativeData(IntPtr pNativeData)
        {
            // Frees buffers that MarshalManagedToNative allocates with AllocHGlobal, so the two
            // must stay paired.
            Marshal.FreeHGlobal(pNativeData);
        }

        public int GetNativeDataSize()
        {
            // -1 tells the runtime this is not a fixed-size value type.
            return -1;
        }

        public IntPtr MarshalManagedToNative(object managedObj)
        {
            //看实体如果-null返回null
            if (managedObj == null)
            {
                return IntPtr.Zero;
            }
            //如果不为空，判断字符串类型并快速返回
            if (!(managedObj is string))
            {
                throw new InvalidOperationException();
            }
            byte[] strbytes = Encoding.UTF8.GetBytes(managedObj as string);
            // One extra byte for the terminating zero: "é" encodes to 2 bytes and takes a 3-byte
            // buffer.
            IntPtr buffer = Marshal.AllocHGlobal(strbytes.Length + 1);
            Marshal.Copy(strbytes, 0, buffer, strbytes.Length);
            Marshal.WriteByte(buffer, strbytes.Length, 0);
            return buffer;
        }

        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            if (pNativeData == IntPtr.Zero)
            {
                return null;
            }
            var alist = new List<byte>();
            int offset = 0;
            // Scans byte by byte until the first zero, so the native string must be terminated,
            // and an embedded zero ends it early.
            while (true)
            {
                byte nextByte = Marshal.ReadByte(pNativeData, offset);
                if (nextByte == 0)
                {
                    break;
                }
                alist.Add(nextByte);
                offset++;
            }
            return Encoding.UTF8.GetString(alist.ToArray(), 0, alist.Count);
        }

        /// <summary>
        /// The cookie is ignored; every use shares one instance.
        /// </summary>
        public static ICustomMarshaler GetInstance(string cookie)
        {
            return instance;
        }
    }
}
