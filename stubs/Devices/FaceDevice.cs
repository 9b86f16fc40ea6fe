// Stand-in for a face-recognition device: login, face-capture monitor fed by a picture folder, and list
// management answering a user search; TCP, one JSON object per line, SDK buffers base64 inside the JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Gartavo;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Devices
{
    /// <summary>
    /// The first line on a connection names it: "login" opens a session (the main connection);
    /// "face_monitor" and "list_management" with that session open sub-connections. Each picture file
    /// (.jpg/.jpeg) put into the folder while a monitor is open goes to every monitor as a capture.
    /// </summary>
    public class FaceDevice
    {
        private string ip;
        private int port;
        private string user;
        private string password;
        private string folder;
        private string[] users;
        private TcpListener listener;
        private ManualResetEvent stopped;
        private List<TcpClient> mains = new List<TcpClient>();
        private List<TcpClient> subs = new List<TcpClient>();
        private List<StreamWriter> monitors = new List<StreamWriter>();
        private HashSet<int> sessions = new HashSet<int>();
        private HashSet<string> done = new HashSet<string>();              // pictures sent or skipped
        private Dictionary<string, long> lengths = new Dictionary<string, long>();   // pictures waiting, by length
        private int lastSession = 0;

        public FaceDevice(string ip, int port, string user, string password, string folder, string[] users)
        {
            this.ip = ip;
            this.port = port;
            this.user = user;
            this.password = password;
            this.folder = folder;
            this.users = users;
        }

        public void Start()
        {
            Directory.CreateDirectory(folder);
            TcpListener server = new TcpListener(IPAddress.Parse(ip), port);
            server.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            server.Start();
            ManualResetEvent stop = new ManualResetEvent(false);
            listener = server;
            stopped = stop;
            Program.InBackground(() => Accept(server));
            Program.InBackground(() => Watch(stop));
        }

        /// <summary>
        /// Closes the listener, then the main connections, then the sub-connections.
        /// </summary>
        public void Stop()
        {
            stopped.Set();
            listener.Stop();
            lock (this)
            {
                foreach (TcpClient client in mains)
                {
                    client.Close();
                }
                foreach (TcpClient client in subs)
                {
                    client.Close();
                }
                mains.Clear();
                subs.Clear();
                monitors.Clear();
                sessions.Clear();
            }
        }

        private void Accept(TcpListener server)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = server.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                Program.InBackground(() => Serve(client));
            }
        }

        private static string ReadLine(StreamReader reader)
        {
            try
            {
                return reader.ReadLine();
            }
            catch (IOException)
            {
                return null;
            }
            catch (ObjectDisposedException)
            {
                return null;
            }
        }

        private static void Send(StreamWriter writer, JObject message)
        {
            try
            {
                lock (writer)
                {
                    writer.WriteLine(message.ToString(Formatting.None));
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private static JObject Answer(string cmd, int resultCode)
        {
            JObject answer = new JObject();
            answer["cmd"] = cmd;
            answer["result_code"] = resultCode;
            return answer;
        }

        private void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
            StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
            writer.NewLine = "\n";
            writer.AutoFlush = true;
            string line = ReadLine(reader);
            if (line == null)
            {
                client.Close();
                return;
            }
            JObject request = JObject.Parse(line);
            string cmd = (string)request["cmd"];
            if (cmd == "login")
            {
                int code = (string)request["user"] != user ? (int)VIDEO_SDK_RET_CODE.VIDEONET_LOGIN_USER_NOEXIST
                    : (string)request["password"] != password ? (int)VIDEO_SDK_RET_CODE.VIDEONET_PASSWORD_NOT_VALID : 0;
                JObject answer = Answer(cmd, code);
                if (code == 0)
                {
                    int session;
                    lock (this)
                    {
                        session = ++lastSession;
                        sessions.Add(session);
                        mains.Add(client);
                    }
                    answer["session"] = session;
                    Send(writer, answer);
                    // Nothing more comes on the main connection; it lasts until one side closes it.
                    while (ReadLine(reader) != null)
                    {
                    }
                    lock (this)
                    {
                        sessions.Remove(session);
                        mains.Remove(client);
                    }
                }
                else
                {
                    Send(writer, answer);
                }
                client.Close();
                return;
            }

            bool known;
            // Registered before the answer goes out, and under the writer's lock so no capture goes ahead of it.
            lock (writer)
            {
                lock (this)
                {
                    known = sessions.Contains((int)request["session"]);
                    if (known)
                    {
                        subs.Add(client);
                    }
                    if (known && cmd == "face_monitor")
                    {
                        // Only pictures put into the folder from now on are sent.
                        foreach (string file in Directory.GetFiles(folder))
                        {
                            if (!lengths.ContainsKey(file))
                            {
                                done.Add(file);
                            }
                        }
                        monitors.Add(writer);
                    }
                }
                Send(writer, Answer(cmd, known ? 0 : (int)VIDEO_SDK_RET_CODE.VIDEONET_USER_NOT_LOGIN));
            }
            if (!known)
            {
                client.Close();
                return;
            }
            while ((line = ReadLine(reader)) != null)
            {
                request = JObject.Parse(line);
                if ((string)request["cmd"] == "wb")
                {
                    Send(writer, ListManagement(Convert.FromBase64String((string)request["config"])));
                }
            }
            lock (this)
            {
                subs.Remove(client);
                monitors.Remove(writer);
            }
            client.Close();
        }

        /// <summary>
        /// iOpMode 1 (user search) answers with iAllNums users, iErrorCode 1 and one SDK_FILEINDEX_INFO per
        /// user; every other mode answers with iErrorCode WB_FAILE and no data.
        /// </summary>
        private JObject ListManagement(byte[] config)
        {
            VIDEO_SDK_SMART_WB_CONFIG_EX wb = StructUtils.ConverBytesToStructure<VIDEO_SDK_SMART_WB_CONFIG_EX>(config);
            MemoryStream data = new MemoryStream();
            if (wb.iOpMode == 1)
            {
                wb.iAllNums = users.Length;
                wb.iErrorCode = (int)XM_WB_ERROR_CODE.WB_OK;
                foreach (string id in users)
                {
                    SDK_FILEINDEX_INFO info = new SDK_FILEINDEX_INFO();
                    info.uUserInfo.userid = id;
                    byte[] bytes = StructUtils.StructToBytes(info);
                    data.Write(bytes, 0, bytes.Length);
                }
            }
            else
            {
                wb.iErrorCode = (int)XM_WB_ERROR_CODE.WB_FAILE;
            }
            JObject answer = new JObject();
            answer["cmd"] = "wb";
            answer["config"] = Convert.ToBase64String(StructUtils.StructToBytes(wb));
            answer["data"] = Convert.ToBase64String(data.ToArray());
            return answer;
        }

        /// <summary>
        /// Polls the folder; a new picture is sent once its length stayed the same for one poll (so a file
        /// still being written is not sent half). Pictures that come while no monitor is open are skipped.
        /// </summary>
        private void Watch(ManualResetEvent stop)
        {
            while (!stop.WaitOne(200))
            {
                foreach (string file in Directory.GetFiles(folder))
                {
                    string ext = Path.GetExtension(file).ToLowerInvariant();
                    FileInfo info = new FileInfo(file);
                    List<StreamWriter> to = null;
                    lock (this)
                    {
                        long last;
                        if (done.Contains(file) || (ext != ".jpg" && ext != ".jpeg") || !info.Exists)
                        {
                            continue;
                        }
                        if (monitors.Count == 0)
                        {
                            done.Add(file);
                        }
                        else if (info.Length == 0 || !lengths.TryGetValue(file, out last) || last != info.Length)
                        {
                            lengths[file] = info.Length;
                        }
                        else
                        {
                            done.Add(file);
                            lengths.Remove(file);
                            to = new List<StreamWriter>(monitors);
                        }
                    }
                    if (to != null)
                    {
                        JObject capture = Capture(file);
                        foreach (StreamWriter writer in to)
                        {
                            Send(writer, capture);
                        }
                    }
                }
            }
        }

        // A structure read from zero bytes: its arrays exist, so every byte it marshals to is set.
        private static T Zero<T>()
        {
            return StructUtils.ConverBytesToStructure<T>(new byte[Marshal.SizeOf(typeof(T))]);
        }

        /// <summary>
        /// SDK_PICTURE_HEAD, SDK_FACE_ATTR (the file's name and length), then the JPEG bytes.
        /// </summary>
        private static JObject Capture(string file)
        {
            byte[] jpeg = File.ReadAllBytes(file);
            SDK_FACE_ATTR attr = Zero<SDK_FACE_ATTR>();
            attr.stFacePicname = Path.GetFileName(file);
            attr.nFacePicLen = jpeg.Length;
            SDK_PICTURE_HEAD head = Zero<SDK_PICTURE_HEAD>();
            head.headflag = 0xfc51;
            head.version = 0x20;
            head.nAttrInfoLen = (uint)Marshal.SizeOf(typeof(SDK_FACE_ATTR));
            head.nFacePicLen = (uint)jpeg.Length;
            head.nPicTotalLen = (uint)jpeg.Length;
            head.ndatasize = head.nAttrInfoLen + head.nPicTotalLen;
            MemoryStream data = new MemoryStream();
            byte[] bytes = StructUtils.StructToBytes(head);
            data.Write(bytes, 0, bytes.Length);
            bytes = StructUtils.StructToBytes(attr);
            data.Write(bytes, 0, bytes.Length);
            data.Write(jpeg, 0, jpeg.Length);
            JObject capture = new JObject();
            capture["cmd"] = "capture";
            capture["data"] = Convert.ToBase64String(data.ToArray());
            return capture;
        }
    }
}
