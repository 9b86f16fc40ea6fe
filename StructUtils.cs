/*
 * Converts between marshalable structures and byte arrays by staging them in unmanaged memory from
 * Marshal.AllocHGlobal. StructToBytes copies a structure out, and ConverBytesToStructure copies a
 * byte range in and reads a structure back. A second overload of ConverBytesToStructure starts at
 * offset 0.
 */
using System;
using System.Runtime.InteropServices;

namespace Gartavo
{
    public class StructUtils
    {
        public static byte[] StructToBytes(object structObj)
        {
            int size = Marshal.SizeOf(structObj);
            byte[] bytes = new byte[size];
            //分配结构体大小的内存空间
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            //将结构体拷到分配好的内存空间
            Marshal.StructureToPtr(structObj, structPtr, false);
            //从内存空间拷到byte数组
            Marshal.Copy(structPtr, bytes, 0, size);
            //释放内存空间
            Marshal.FreeHGlobal(structPtr);
            //返回byte数组
            return bytes;
        }

        public static StructType ConverBytesToStructure<StructType>(byte[] bytesBuffer, int offset)
        {
            int size = Marshal.SizeOf(typeof(StructType));
            // The structure is read from bytes offset through offset + size - 1. With a 20-byte
            // structure and offset 4, the buffer needs at least 24 bytes, or ArgumentException is
            // thrown.
            if (size + offset > bytesBuffer.Length)
            {
                throw (new ArgumentException("bytesBuffer参数和structObject参数字节长度不一致。"));
            }

            IntPtr buffer = Marshal.AllocHGlobal(size);
            for (int i = offset; i < (offset + size); i++)
            {
                Marshal.WriteByte(buffer, i - offset, bytesBuffer[i]);
            }

            StructType structObject = (StructType)Marshal.PtrToStructure(buffer, typeof(StructType));
            Marshal.FreeHGlobal(buffer);

            return structObject;
        }
        public static StructType ConverBytesToStructure<StructType>(byte[] bytesBuffer)
        {
            return ConverBytesToStructure<StructType>(bytesBuffer, 0);
        }
    }
}
