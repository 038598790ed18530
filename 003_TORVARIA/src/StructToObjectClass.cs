/*
 * Splits a byte array into consecutive records of struct type T, stepping by the marshalled size
 * of T and copying each slice through unmanaged memory.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TORVARIA
{
    /// <summary>
    /// 字节数组 转换 成结构体类型
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class StructToObjectClass<T>
    {
        public static List<T> ByteToStruct(byte[] bytes)
        {
            List<T> structs = new List<T>();
            int sizeofT = Marshal.SizeOf(typeof(T));
            // Input shorter than one record yields an empty list rather than an error.
            if (sizeofT > bytes.Length)
            {
                return structs;
            }
            int i = 0;
            // Trailing bytes shorter than one record are ignored; with a 100-byte T and 250 bytes,
            // records are read at offsets 0 and 100, and the last 50 bytes are dropped.
            while (i + sizeofT <= bytes.Length)
            {
                IntPtr allocIntPtr = Marshal.AllocHGlobal(sizeofT);
                Marshal.Copy(bytes, i, allocIntPtr, sizeofT);
                T structByte = (T)Marshal.PtrToStructure(allocIntPtr, typeof(T));
                Marshal.FreeHGlobal(allocIntPtr);
                i += sizeofT;
                structs.Add(structByte);
            }
            return structs;
        }
    }
}
