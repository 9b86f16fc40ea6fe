using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;

namespace Gartavo
{
    /// <summary>
    /// 三代终端的 JSON 通讯：每条消息是一行 JSON
    /// </summary>
    public class SocketClient
    {
        private const int TimeOut = 3000;
        private TcpClient client;
        private StreamReader reader;
        private StreamWriter writer;

        public bool IsOpen
        {
            get { return client != null && client.Connected; }
        }

        public bool Open(string host, int port, int password)
        {
            try
            {
                client = new TcpClient();
                IAsyncResult result = client.BeginConnect(host, port, null, null);
                if (!result.AsyncWaitHandle.WaitOne(TimeOut))
                {
                    Close();
                    return false;
                }
                client.EndConnect(result);
                client.ReceiveTimeout = TimeOut;
                reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false));
                return true;
            }
            catch (Exception)
            {
                Close();
                return false;
            }
        }

        /// <summary>
        /// Sends the request line and puts the reply line in its place.
        /// </summary>
        public bool SendData(ref StringBuilder data)
        {
            try
            {
                writer.Write(data.ToString() + "\n");
                writer.Flush();
                string reply = reader.ReadLine();
                if (reply == null) return false;
                data = new StringBuilder(reply);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The reply's result_code (0 for success), or -1 when it is no answer.
        /// </summary>
        public int JsonRecive(StringBuilder data)
        {
            try
            {
                _AnswerInfo answer = JsonConvert.DeserializeObject<_AnswerInfo>(data.ToString());
                return answer == null ? -1 : answer.result_code;
            }
            catch (JsonException)
            {
                return -1;
            }
        }

        public void Close()
        {
            if (client != null)
            {
                client.Close();
            }
            client = null;
        }
    }
}
