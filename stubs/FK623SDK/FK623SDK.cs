// Stand-in for the second-generation terminal SDK: each handle is a TCP connection to the terminal
// (the device stand-in), one JSON object a line each way.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FK623SDK
{
    public static class FKAttend
    {
        public const int RUN_SUCCESS = 1;
        private const int ERR_COMM = -1;        //连接或通讯失败
        private const int ERR_REFUSED = -2;     //设备拒绝(密码错误或命令失败)
        private const int ERR_HANDLE = -3;      //无此连接

        private class Connection
        {
            public TcpClient Client;
            public StreamReader Reader;
            public StreamWriter Writer;
        }

        private static Dictionary<int, Connection> connections = new Dictionary<int, Connection>();
        private static int lastHandle = 0;

        /// <summary>
        /// Connects and sends FK_Connect; timeOut (milliseconds, 0 = no limit) bounds the connect
        /// and every read. Returns a handle >= 1, or a negative error.
        /// </summary>
        public static int FK_ConnectNet(int machineNo, string ipAddress, int port, int timeOut, int netPassword)
        {
            TcpClient client = new TcpClient();
            Connection conn = new Connection();
            conn.Client = client;
            try
            {
                IAsyncResult ar = client.BeginConnect(ipAddress, port, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(timeOut > 0 ? timeOut : System.Threading.Timeout.Infinite))
                {
                    client.Close();
                    return ERR_COMM;
                }
                client.EndConnect(ar);
                client.ReceiveTimeout = timeOut;
                conn.Reader = new StreamReader(client.GetStream(), new UTF8Encoding(false));
                conn.Writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false));
                conn.Writer.NewLine = "\n";
                conn.Writer.AutoFlush = true;
                JObject cmd = new JObject();
                cmd["cmd"] = "FK_Connect";
                cmd["machineNo"] = machineNo;
                cmd["password"] = netPassword;
                JObject answer = Call(conn, cmd);
                if ((int)answer["result_code"] != 0)
                {
                    client.Close();
                    return ERR_REFUSED;
                }
            }
            catch (Exception)
            {
                client.Close();
                return ERR_COMM;
            }
            lock (connections)
            {
                lastHandle++;
                connections[lastHandle] = conn;
                return lastHandle;
            }
        }

        public static void FK_DisConnect(int handle)
        {
            lock (connections)
            {
                Connection conn;
                if (connections.TryGetValue(handle, out conn))
                {
                    conn.Client.Close();
                    connections.Remove(handle);
                }
            }
        }

        public static int FK_GetDeviceTime(int handle, ref DateTime time)
        {
            JObject cmd = new JObject();
            cmd["cmd"] = "FK_GetDeviceTime";
            JObject answer;
            int ret = Request(handle, cmd, out answer);
            if (ret == RUN_SUCCESS)
                time = DateTime.ParseExact((string)answer["time"], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return ret;
        }

        public static int FK_GetDeviceInfo(int handle, int infoIndex, ref int value)
        {
            JObject cmd = new JObject();
            cmd["cmd"] = "FK_GetDeviceInfo";
            cmd["index"] = infoIndex;
            JObject answer;
            int ret = Request(handle, cmd, out answer);
            if (ret == RUN_SUCCESS)
                value = (int)answer["value"];
            return ret;
        }

        private static int Request(int handle, JObject cmd, out JObject answer)
        {
            answer = null;
            Connection conn;
            lock (connections)
            {
                if (!connections.TryGetValue(handle, out conn))
                    return ERR_HANDLE;
            }
            try
            {
                answer = Call(conn, cmd);
            }
            catch (Exception)
            {
                return ERR_COMM;
            }
            return (int)answer["result_code"] == 0 ? RUN_SUCCESS : ERR_REFUSED;
        }

        // Sends one line and reads the answer line; a closed connection or a timeout throws.
        private static JObject Call(Connection conn, JObject cmd)
        {
            conn.Writer.WriteLine(cmd.ToString(Formatting.None));
            string line = conn.Reader.ReadLine();
            if (line == null)
                throw new IOException("connection closed");
            return JObject.Parse(line);
        }
    }
}
