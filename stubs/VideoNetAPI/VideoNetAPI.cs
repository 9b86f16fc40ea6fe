// Stand-in for the face-device SDK binding (VideoNetAPI): talks to the face device of stubs/Devices over TCP,
// one JSON object per line, binary SDK buffers base64 inside the JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Gartavo
{
    /// <summary>
    /// 登录是主连接；人员监控和名单管理是子连接（各自一条 TCP 连接，以登录的 session 关联）。
    /// 回调在各连接的读线程上执行。
    /// </summary>
    public static class VideoNetAPI
    {
        public delegate int FaceMonitorCallBack(uint lSubFaceHandle, IntPtr pBuffer, int lbufsize, IntPtr dwUser);
        public delegate int ListManagementCallBack(uint lSubFaceHandle, IntPtr pBuffer, int lbufsize, IntPtr pConfig, IntPtr nUser);
        public delegate void DisConnectCallBack(uint lLoginID, string pchDVRIP, long nDVRPort, IntPtr dwUser);
        public delegate void SubDisConnectCallBack(uint lLoginID, SubConnType type, int nChannel, IntPtr dwUser);
        public delegate bool MessCallBack(uint lLoginID, IntPtr pBuf, int dwBufLen, IntPtr dwUser);

        private class Connection
        {
            public uint Handle;
            public Connection Main;          // 子连接所属的登录；主连接为 null
            public SubConnType Type;
            public string Ip;
            public int Port;
            public int Session;
            public TcpClient Client;
            public StreamReader Reader;
            public StreamWriter Writer;
            public volatile bool Closed;     // 本端关闭（注销、停止）
            public volatile bool Dropped;    // 设备关闭
            public Delegate CallBack;
            public IntPtr User;
        }

        private static DisConnectCallBack disConnect;
        private static SubDisConnectCallBack subDisConnect;
        private static MessCallBack messCallBack;   // 替身设备不发报警消息
        private static IntPtr initUser;
        private static uint lastHandle = 0;
        private static Dictionary<uint, Connection> connections = new Dictionary<uint, Connection>();

        public static bool VideoNet_Init(DisConnectCallBack cbDisConnect, SubDisConnectCallBack cbSubDisConnect, MessCallBack cbMess, IntPtr dwUser)
        {
            disConnect = cbDisConnect;
            subDisConnect = cbSubDisConnect;
            messCallBack = cbMess;
            initUser = dwUser;
            return true;
        }

        /// <summary>
        /// 成功返回登录句柄；失败返回 0，error 为设备的结果码或 VIDEONET_CONNECT_DEVICE_ERROR。
        /// </summary>
        public static uint VideoNet_Login(string ip, ushort port, string user, string password, ref VIDEO_NET_DEVICEINFO deviceInfo, ref int error)
        {
            JObject request = new JObject();
            request["cmd"] = "login";
            request["user"] = user;
            request["password"] = password;
            Connection conn = Open(ip, port, request, null, 0, ref error);
            return conn == null ? 0 : conn.Handle;
        }

        public static bool VideoNet_Logout(uint lLoginID)
        {
            return Close(lLoginID);
        }

        public static uint VideoNet_StartFaceMonitor(uint lLoginID, int nChannel, ref SDK_FACEMONITOR_INFO_FLAG flag)
        {
            return StartSub(lLoginID, "face_monitor", SubConnType.conn_faceMonitor);
        }

        public static bool VideoNet_SetFaceMonitorCallBack(uint lSubFaceHandle, FaceMonitorCallBack cb, IntPtr dwUser)
        {
            return SetCallBack(lSubFaceHandle, cb, dwUser);
        }

        public static bool VideoNet_DeleteFaceMonitorCallBack(uint lSubFaceHandle, FaceMonitorCallBack cb, IntPtr dwUser)
        {
            return SetCallBack(lSubFaceHandle, null, IntPtr.Zero);
        }

        public static bool VideoNet_StopFaceMonitor(uint lSubFaceHandle)
        {
            return Close(lSubFaceHandle);
        }

        public static uint VideoNet_StartListManagement(uint lLoginID, int nChannel)
        {
            return StartSub(lLoginID, "list_management", SubConnType.conn_faceBlackAndWhitelList);
        }

        public static bool VideoNet_SetListManagementCallBack(uint lSubFaceHandle, ListManagementCallBack cb, IntPtr dwUser)
        {
            return SetCallBack(lSubFaceHandle, cb, dwUser);
        }

        public static bool VideoNet_DeleteListManagementCallBack(uint lSubFaceHandle, ListManagementCallBack cb, IntPtr dwUser)
        {
            return SetCallBack(lSubFaceHandle, null, IntPtr.Zero);
        }

        public static bool VideoNet_StopListManagement(uint lSubFaceHandle)
        {
            return Close(lSubFaceHandle);
        }

        /// <summary>
        /// 发送名单管理请求（VIDEO_SDK_SMART_WB_CONFIG_EX）；设备的应答交给名单管理回调。
        /// </summary>
        public static bool VideoNet_ListManagementData(uint lSubFaceHandle, IntPtr pConfig, int nConfigSize)
        {
            Connection conn = Find(lSubFaceHandle);
            if (conn == null || conn.Main == null || conn.Dropped)
            {
                return false;
            }
            byte[] config = new byte[nConfigSize];
            Marshal.Copy(pConfig, config, 0, nConfigSize);
            JObject request = new JObject();
            request["cmd"] = "wb";
            request["config"] = Convert.ToBase64String(config);
            try
            {
                lock (conn)
                {
                    conn.Writer.WriteLine(request.ToString(Formatting.None));
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        private static uint StartSub(uint lLoginID, string cmd, SubConnType type)
        {
            Connection main = Find(lLoginID);
            if (main == null || main.Main != null || main.Dropped)
            {
                return 0;
            }
            JObject request = new JObject();
            request["cmd"] = cmd;
            request["session"] = main.Session;
            int error = 0;
            Connection conn = Open(main.Ip, main.Port, request, main, type, ref error);
            return conn == null ? 0 : conn.Handle;
        }

        // 建立连接、发送第一条请求并等待应答（result_code 0 为成功），成功后启动读线程
        private static Connection Open(string ip, int port, JObject request, Connection main, SubConnType type, ref int error)
        {
            Connection conn = new Connection();
            conn.Ip = ip;
            conn.Port = port;
            conn.Main = main;
            conn.Type = type;
            conn.Client = new TcpClient();
            JObject answer = null;
            try
            {
                conn.Client.Connect(ip, port);
                conn.Client.ReceiveTimeout = 5000;
                NetworkStream stream = conn.Client.GetStream();
                conn.Reader = new StreamReader(stream, new UTF8Encoding(false));
                conn.Writer = new StreamWriter(stream, new UTF8Encoding(false));
                conn.Writer.NewLine = "\n";
                conn.Writer.AutoFlush = true;
                conn.Writer.WriteLine(request.ToString(Formatting.None));
                string line = conn.Reader.ReadLine();
                conn.Client.ReceiveTimeout = 0;
                if (line != null)
                {
                    answer = JObject.Parse(line);
                }
            }
            catch (SocketException)
            {
            }
            catch (IOException)
            {
            }
            if (answer == null || (int)answer["result_code"] != 0)
            {
                error = answer == null ? (int)VIDEO_SDK_RET_CODE.VIDEONET_CONNECT_DEVICE_ERROR : (int)answer["result_code"];
                conn.Client.Close();
                return null;
            }
            if (main == null)
            {
                conn.Session = (int)answer["session"];
            }
            lock (connections)
            {
                conn.Handle = ++lastHandle;
                connections[conn.Handle] = conn;
            }
            Thread reader = new Thread(() => Read(conn));
            reader.IsBackground = true;
            reader.Start();
            return conn;
        }

        private static Connection Find(uint handle)
        {
            Connection conn;
            lock (connections)
            {
                connections.TryGetValue(handle, out conn);
            }
            return conn;
        }

        private static bool SetCallBack(uint handle, Delegate cb, IntPtr dwUser)
        {
            Connection conn = Find(handle);
            if (conn == null || conn.Main == null)
            {
                return false;
            }
            conn.User = dwUser;
            conn.CallBack = cb;
            return true;
        }

        private static bool Close(uint handle)
        {
            Connection conn;
            lock (connections)
            {
                if (!connections.TryGetValue(handle, out conn))
                {
                    return false;
                }
                connections.Remove(handle);
            }
            conn.Closed = true;
            conn.Client.Close();
            return true;
        }

        // 读线程：处理设备发来的每一行，连接断开时按主/子连接调用断线回调
        private static void Read(Connection conn)
        {
            while (true)
            {
                string line = null;
                try
                {
                    line = conn.Reader.ReadLine();
                }
                catch (IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
                if (line == null)
                {
                    break;
                }
                Receive(conn, JObject.Parse(line));
            }
            conn.Dropped = true;
            if (conn.Closed)
            {
                return;
            }
            conn.Client.Close();
            if (conn.Main == null)
            {
                if (disConnect != null)
                {
                    disConnect(conn.Handle, conn.Ip, conn.Port, initUser);
                }
            }
            else if (subDisConnect != null && IsUp(conn.Main))
            {
                subDisConnect(conn.Main.Handle, conn.Type, 0, initUser);
            }
        }

        // 主连接仍然连着：本端未关闭、读线程未见断开，套接字上也没有待读的关闭
        private static bool IsUp(Connection main)
        {
            if (main.Closed || main.Dropped)
            {
                return false;
            }
            try
            {
                Socket socket = main.Client.Client;
                return !(socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0);
            }
            catch (ObjectDisposedException)
            {
                return false;   // 另一线程刚刚关闭了它
            }
        }

        private static void Receive(Connection conn, JObject message)
        {
            string cmd = (string)message["cmd"];
            if (cmd == "capture")
            {
                FaceMonitorCallBack cb = conn.CallBack as FaceMonitorCallBack;
                byte[] data = Convert.FromBase64String((string)message["data"]);
                if (cb != null)
                {
                    IntPtr pData = ToHGlobal(data);
                    cb(conn.Handle, pData, data.Length, conn.User);
                    Marshal.FreeHGlobal(pData);
                }
            }
            else if (cmd == "wb")
            {
                ListManagementCallBack cb = conn.CallBack as ListManagementCallBack;
                byte[] config = Convert.FromBase64String((string)message["config"]);
                byte[] data = Convert.FromBase64String((string)message["data"]);
                if (cb != null)
                {
                    IntPtr pConfig = ToHGlobal(config);
                    IntPtr pData = ToHGlobal(data);
                    cb(conn.Handle, pData, data.Length, pConfig, conn.User);
                    Marshal.FreeHGlobal(pData);
                    Marshal.FreeHGlobal(pConfig);
                }
            }
        }

        private static IntPtr ToHGlobal(byte[] data)
        {
            IntPtr p = Marshal.AllocHGlobal(Math.Max(1, data.Length));
            Marshal.Copy(data, 0, p, data.Length);
            return p;
        }
    }
}
