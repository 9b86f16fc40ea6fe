using System;
using FK623SDK;

namespace Gartavo
{
    /// <summary>
    /// 二代终端：通过 FK623 SDK 连接终端
    /// </summary>
    public class FK623
    {
        private const int TimeOut = 3000;
        private TDIConnInfo connInfo;
        private int handle = 0;

        public void InitConn(TDIConnInfo connInfo)
        {
            this.connInfo = connInfo;
        }

        public bool Open()
        {
            handle = Math.Max(0, FKAttend.FK_ConnectNet(connInfo.MacNo, connInfo.NetHost, connInfo.NetPort, TimeOut, connInfo.ConnPWD));
            return handle > 0;
        }

        public void Close()
        {
            if (handle > 0)
            {
                FKAttend.FK_DisConnect(handle);
            }
            handle = 0;
        }

        public bool GetDeviceTime(ref DateTime time)
        {
            return handle > 0 && FKAttend.FK_GetDeviceTime(handle, ref time) == FKAttend.RUN_SUCCESS;
        }

        public bool GetDeviceInfo(int infoIndex, ref int value)
        {
            return handle > 0 && FKAttend.FK_GetDeviceInfo(handle, infoIndex, ref value) == FKAttend.RUN_SUCCESS;
        }

        /// <summary>
        /// Marshals a structure into the buffer.
        /// </summary>
        public void StructToByteArray(object structObj, byte[] buffer)
        {
            byte[] bytes = StructUtils.StructToBytes(structObj);
            Array.Copy(bytes, buffer, Math.Min(bytes.Length, buffer.Length));
        }
    }
}
