// Stand-in for the Loong access controller: keeps its network and access-control settings and
// answers the get/set requests of frmMJLoongOprt (one JSON object per UDP datagram) on port 36124.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Devices
{
    public class LoongController
    {
        private const int Port = 36124;
        private IPEndPoint local;
        private UdpClient udp;
        private Dictionary<string, string> network = new Dictionary<string, string>();
        private Dictionary<string, string> access = new Dictionary<string, string>();

        public LoongController(string broadcast, string mac)
        {
            this.local = new IPEndPoint(IPAddress.Parse(broadcast), Port);
            this.network["IP"] = "127.0.0.4";
            this.network["TCPPort"] = "36123";
            this.network["Submask"] = "255.255.255.0";
            this.network["Gateway"] = "127.0.0.254";
            this.network["UDPPort"] = "36124";
            this.network["Mac"] = mac;
            this.access["OpenDelay"] = "5";
            this.access["VerifyMode"] = "0";
            this.access["Mac"] = mac;
        }

        public void Start()
        {
            this.udp = new UdpClient();
            this.udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            this.udp.Client.Bind(this.local);
            Program.InBackground(this.Run);
        }

        public void Stop()
        {
            this.udp.Close();
        }

        // Answers each datagram to its sender; the settings it keeps do not move the socket.
        private void Run()
        {
            while (true)
            {
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try
                {
                    data = this.udp.Receive(ref remote);
                }
                catch (Exception)
                {
                    return;    // socket closed by Stop()
                }
                try
                {
                    byte[] answer = Encoding.UTF8.GetBytes(this.Answer(JObject.Parse(Encoding.UTF8.GetString(data))).ToString(Newtonsoft.Json.Formatting.None));
                    this.udp.Send(answer, answer.Length, remote);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("loong: " + ex.Message);
                }
            }
        }

        private JObject Answer(JObject request)
        {
            string cmd = (string)request["cmd"];
            JObject answer = new JObject();
            answer["cmd"] = cmd;
            answer["result_code"] = 1;
            Dictionary<string, string> setting = null;
            if (cmd == "GetNetworkSetting" || cmd == "SetNetworkSetting")
            {
                setting = this.network;
            }
            else if (cmd == "GetAccessControlSetting" || cmd == "SetAccessControlSetting")
            {
                setting = this.access;
            }
            if (setting == null)
            {
                return answer;
            }
            if (cmd.StartsWith("Set"))
            {
                // Only the controller whose MAC the request names takes the values.
                if (!string.Equals((string)request["Mac"], setting["Mac"], StringComparison.OrdinalIgnoreCase))
                {
                    return answer;
                }
                foreach (string key in new List<string>(setting.Keys))
                {
                    if (key != "Mac" && request[key] != null)
                    {
                        setting[key] = (string)request[key];
                    }
                }
            }
            answer["result_code"] = 0;
            foreach (KeyValuePair<string, string> pair in setting)
            {
                answer[pair.Key] = pair.Value;
            }
            return answer;
        }
    }
}
