using System.Net;
using System.Runtime.InteropServices;
using Gartavo.Properties;

namespace Gartavo
{
    /// <summary>
    /// 终端搜索和广播的通讯定义
    /// </summary>
    public class CommDefine
    {
        /// <summary>
        /// The UDP port the search listens on.
        /// </summary>
        public static int Port = 5005;

        /// <summary>
        /// Where broadcasts are sent: the BroadcastAddress setting.
        /// </summary>
        public static IPAddress BroadcastAddress = IPAddress.Parse(Settings.Default.BroadcastAddress);

        /// <summary>
        /// A terminal's network data as it travels in a broadcast frame. Address arrays hold the
        /// octets in reverse order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BroadCastData
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] sn;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] ip;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] netmask;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] gateway;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] dns;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] mac;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] server_ip;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] server_port;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] fw_version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] verify_mode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] serial_num;
        }
    }

    public enum DeviceConnectionType
    {
        LAN
    }

    /// <summary>
    /// 终端连接参数
    /// </summary>
    public class TDIConnInfo
    {
        public int MacNo;
        public string MacSN;
        public DeviceConnectionType ConnType;
        public string NetHost;
        public int NetPort;
        public int ConnPWD;
    }
}
