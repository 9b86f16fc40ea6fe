// Stand-in for the access-control terminals of the second and third generation: the network search
// and broadcast on UDP 4001, and TCP 5005 (the JSON terminal protocol, or the second-generation SDK stand-in's).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Devices
{
    /// <summary>
    /// One terminal at its own 127.0.0.x address. Its network settings are kept as the BroadCastData
    /// bytes it reports: sn[16] ip[4] netmask[4] gateway[4] dns[4] mac[6] server_ip[4]
    /// server_port[4] fw_version[4] verify_mode[4] serial_num[8], each address last octet first.
    /// </summary>
    public class Terminal
    {
        public const int DataSize = 62;
        private const int IP = 16, NETMASK = 20, GATEWAY = 24, DNS = 28, MAC = 32, SERVER_IP = 38,
            SERVER_PORT = 42, FW_VERSION = 46, VERIFY_MODE = 50, SERIAL_NUM = 54;
        private const int CommPassword = 0;     //通讯密码
        private const int DeviceType = 2;       //二代设备类型

        public string SN;
        private int generation;
        private string address;
        private bool tcpOpen;
        private byte[] data = new byte[DataSize];
        private UdpClient udp;
        private TcpListener listener;
        private List<TcpClient> clients = new List<TcpClient>();

        public Terminal(int generation, string ip, string sn, bool tcpOpen)
        {
            this.generation = generation;
            this.address = ip;
            this.SN = sn;
            this.tcpOpen = tcpOpen;
            Encoding.ASCII.GetBytes(sn, 0, Math.Min(sn.Length, 16), data, 0);
            PutAddress(IP, ip);
            PutAddress(NETMASK, "255.255.255.0");
            PutAddress(GATEWAY, "127.0.0.254");
            PutAddress(DNS, "127.0.0.1");
            byte[] octets = IPAddress.Parse(ip).GetAddressBytes();
            byte[] mac = { 0x02, 0x00, octets[0], octets[1], octets[2], octets[3] };
            Array.Copy(mac, 0, data, MAC, 6);
            PutAddress(SERVER_IP, "127.0.0.1");
            Array.Copy(BitConverter.GetBytes((uint)5005), 0, data, SERVER_PORT, 4);
            Array.Copy(BitConverter.GetBytes((uint)generation), 0, data, FW_VERSION, 4);
            // the serial number is made of the SN's digits
            ulong serial = 0;
            foreach (char c in sn)
            {
                if (char.IsDigit(c))
                    serial = (serial * 10 + (ulong)(c - '0')) % 1000000000;
            }
            Array.Copy(BitConverter.GetBytes(serial), 0, data, SERIAL_NUM, 8);
        }

        private void PutAddress(int offset, string ip)
        {
            byte[] octets = IPAddress.Parse(ip).GetAddressBytes();
            Array.Reverse(octets);
            Array.Copy(octets, 0, data, offset, 4);
        }

        public void Start()
        {
            udp = TerminalNetwork.BindUdp(address);
            if (tcpOpen)
            {
                listener = new TcpListener(IPAddress.Parse(address), 5005);
                listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                listener.Start();
                TcpListener l = listener;
                Program.InBackground(() => Accept(l));
            }
        }

        public void Stop()
        {
            udp.Close();
            if (listener != null)
            {
                listener.Stop();
                listener = null;
            }
            lock (clients)
            {
                foreach (TcpClient client in clients)
                {
                    client.Close();
                }
                clients.Clear();
            }
        }

        /// <summary>
        /// Answers a search: the framed BroadCastData, sent from the terminal's own ip:4001.
        /// </summary>
        public void Answer(IPEndPoint to)
        {
            byte[] frame = new byte[4 + DataSize];
            ushort sum = 0;
            for (int i = 0; i < DataSize; i++)
            {
                sum += data[i];
            }
            Array.Copy(BitConverter.GetBytes(sum), 0, frame, 0, 2);
            Array.Copy(BitConverter.GetBytes((ushort)DataSize), 0, frame, 2, 2);
            Array.Copy(data, 0, frame, 4, DataSize);
            udp.Send(frame, frame.Length, to);
        }

        /// <summary>
        /// Takes the network settings of a broadcast BroadCastData (the socket stays where it is).
        /// </summary>
        public void Take(byte[] payload)
        {
            Array.Copy(payload, IP, data, IP, 16);                   //ip, netmask, gateway, dns
            Array.Copy(payload, SERVER_IP, data, SERVER_IP, 8);      //server_ip, server_port
            Array.Copy(payload, VERIFY_MODE, data, VERIFY_MODE, 4);
        }

        private void Accept(TcpListener l)
        {
            try
            {
                while (true)
                {
                    TcpClient client = l.AcceptTcpClient();
                    lock (clients)
                    {
                        clients.Add(client);
                    }
                    Program.InBackground(() => Serve(client));
                }
            }
            catch (SocketException)
            {
                //Stop() closed the listener
            }
            catch (ObjectDisposedException)
            {
            }
        }

        // One JSON object a line in, one JSON object a line out.
        private void Serve(TcpClient client)
        {
            bool connected = false;
            int machineNo = 0;
            try
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
                StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
                writer.NewLine = "\n";
                writer.AutoFlush = true;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    JObject msg = JObject.Parse(line);
                    string cmd = (string)msg["cmd"];
                    JObject answer = new JObject();
                    answer["cmd"] = cmd;
                    answer["result_code"] = 1;
                    if (generation == 3)
                    {
                        if (cmd == "GetDeviceInfo")
                        {
                            answer["result_code"] = 0;
                        }
                    }
                    else if (cmd == "FK_Connect")
                    {
                        connected = (int)msg["password"] == CommPassword;
                        machineNo = (int)msg["machineNo"];
                        answer["result_code"] = connected ? 0 : 1;
                    }
                    else if (connected && cmd == "FK_GetDeviceTime")
                    {
                        answer["result_code"] = 0;
                        answer["time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else if (connected && cmd == "FK_GetDeviceInfo")
                    {
                        int index = (int)msg["index"];
                        answer["result_code"] = 0;
                        //1 机号, 2 设备类型, 其余 0
                        answer["value"] = index == 1 ? machineNo : index == 2 ? DeviceType : 0;
                    }
                    writer.WriteLine(answer.ToString(Formatting.None));
                }
            }
            catch (Exception)
            {
                //connection closed, or a line that is no JSON object: the connection ends
            }
            finally
            {
                client.Close();
                lock (clients)
                {
                    clients.Remove(client);
                }
            }
        }
    }

    /// <summary>
    /// The network the terminals share: UDP datagrams sent to the broadcast stand-in address, port 4001.
    /// </summary>
    public class TerminalNetwork
    {
        private string broadcast;
        private List<Terminal> terminals;
        private UdpClient udp;

        public TerminalNetwork(string broadcast, List<Terminal> terminals)
        {
            this.broadcast = broadcast;
            this.terminals = terminals;
        }

        public static UdpClient BindUdp(string address)
        {
            UdpClient client = new UdpClient();
            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            client.Client.Bind(new IPEndPoint(IPAddress.Parse(address), 4001));
            return client;
        }

        public void Start()
        {
            foreach (Terminal terminal in terminals)
            {
                terminal.Start();
            }
            udp = BindUdp(broadcast);
            UdpClient u = udp;
            Program.InBackground(() => Listen(u));
        }

        public void Stop()
        {
            udp.Close();
            foreach (Terminal terminal in terminals)
            {
                terminal.Stop();
            }
        }

        // A datagram that is no valid frame of a BroadCastData is a search; a valid one goes to the
        // terminal with its SN.
        private void Listen(UdpClient u)
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] frame = u.Receive(ref from);
                    if (!IsFrame(frame))
                    {
                        // one answer after another, 150 ms apart, as terminals on a network answer
                        // at different moments (the search handles one datagram per 100 ms)
                        foreach (Terminal terminal in terminals)
                        {
                            terminal.Answer(from);
                            Thread.Sleep(150);
                        }
                        continue;
                    }
                    byte[] payload = new byte[Terminal.DataSize];
                    Array.Copy(frame, 4, payload, 0, Terminal.DataSize);
                    string sn = Encoding.ASCII.GetString(payload, 0, 16);
                    if (sn.IndexOf('\0') >= 0)
                        sn = sn.Substring(0, sn.IndexOf('\0'));     //NUL 结尾的字符串
                    foreach (Terminal terminal in terminals)
                    {
                        if (terminal.SN == sn)
                            terminal.Take(payload);
                    }
                }
            }
            catch (SocketException)
            {
                //Stop() closed the socket
            }
            catch (ObjectDisposedException)
            {
            }
        }

        // [u16 checksum = byte sum of the payload][u16 payload length][payload of one BroadCastData]
        private static bool IsFrame(byte[] frame)
        {
            if (frame.Length != 4 + Terminal.DataSize || BitConverter.ToUInt16(frame, 2) != Terminal.DataSize)
                return false;
            ushort sum = 0;
            for (int i = 4; i < frame.Length; i++)
            {
                sum += frame[i];
            }
            return sum == BitConverter.ToUInt16(frame, 0);
        }
    }
}
