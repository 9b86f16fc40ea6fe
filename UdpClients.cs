/*
 * Wraps a UdpClient bound to a local port and exchanges framed datagrams. Send prefixes a payload
 * with a 16-bit checksum and a length. A self-re-arming asynchronous receive checks incoming
 * datagrams against the same frame, turns valid ones into CommDefine.BroadCastData, and passes
 * results and status text to the pushSockets delegate. InitSocket must run before Start, Send or
 * BroadCast. Each received datagram also replaces ipEndPoint with its sender, so later Send calls
 * go to the last sender.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Gartavo
{
    public class UdpClients : SocketObject
    {
        #region 变量成员
        /// <summary>
        /// Remote endpoint for Send. InitSocket sets it, and each EndReceive overwrites it with the
        /// sender of that datagram.
        /// </summary>
        private IPEndPoint ipEndPoint;
        private int Port;
        private UdpClient udpClient;
        /// <summary>
        /// Pending receive handle; while it is null, Start may arm a new receive.
        /// </summary>
        private IAsyncResult IAsync;
        public byte[] RecBuffer = new byte[1024 * 1024 * 8];
        public byte[] SendBuff = new byte[1024 * 1024 * 8];
        public byte[] RecBuff = new byte[1024 * 1024 * 8];
        public PushSockets pushSockets;
        public Exception ex;
        /// <summary>
        /// Static, so every instance shares it. Send sets it and BroadCast clears it; while it is
        /// set, the receive callback leaves out its success message.
        /// </summary>
        public static bool Alter;
        /// <summary>
        /// Set by Stop and cleared by Start. While set, the receive callback drops its datagram and
        /// does not re-arm.
        /// </summary>
        private bool stopped;
        #endregion 

        /// <summary>
        /// 获取IP地址终结点
        /// </summary>
        /// <returns></returns>
        public IPEndPoint GetIPEndPoint()
        {
            return ipEndPoint;
        }
        /// <summary>
        /// Creates the socket, bound locally to port, only on the first call. Later calls keep that
        /// socket and only replace the remote endpoint and clear IAsync.
        /// </summary>
        public override void InitSocket(System.Net.IPAddress ipaddress, int port)
        {
            Port = port;
            if (udpClient == null)
            {
                udpClient = new UdpClient(Port);
            }
            ipEndPoint = new IPEndPoint(ipaddress, port);
            IAsync = null;
        }
        public override void InitSocket(string ipaddress, int port)
        {
            Port = port;
            if (udpClient == null)
            {
                udpClient = new UdpClient(port);
            }
            ipEndPoint = new IPEndPoint(IPAddress.Parse(ipaddress), port);
            IAsync = null;
        }
        /// <summary>
        /// Requires InitSocket first, and arms a receive only when IAsync is null.
        /// </summary>
        public override void Start()
        {
            stopped = false;
            if (IAsync == null)
                IAsync = udpClient.BeginReceive(new AsyncCallback(Receive), udpClient);
        }
        public override void Stop()
        {
            if (IAsync != null)
            {
                // The pending receive is left to the Receive callback, which alone ends it.
                stopped = true;
                IAsync = null;
            }
        }
        public override void Close()
        {
            if (udpClient != null)
            {
                udpClient.Close();
            }
        }

        private void Receive(IAsyncResult async)
        {
            // Each callback waits 100 ms before reading, so every datagram is handled at least
            // that late.
            System.Threading.Thread.Sleep(100);
            udpClient = async.AsyncState as UdpClient;

            // When the socket is gone, or Stop was called, the callback returns without re-arming,
            // which ends the receive loop. A socket error on receive is reported as a receive error.
            if (udpClient.Client != null)
            {
                try
                {
                    RecBuffer = udpClient.EndReceive(async, ref ipEndPoint);
                }
                catch (SocketException)
                {
                    // An empty buffer makes the header read below throw, which is how this case
                    // reaches the error message.
                    RecBuffer = new byte[0];
                }
            }
            else
                return;
            if (stopped)
                return;

            UInt16 checkSum = 0; //得到效验和
            UInt16 count = 0;// 数据包长度
            bool headerValid = true;

            StringBuilder msg = new StringBuilder();
            CommDefine.BroadCastData recInfo = new CommDefine.BroadCastData();
            try
            {
                // Frame header: bytes 0-1 hold the checksum and bytes 2-3 the payload length, in
                // BitConverter's byte order. A buffer under 4 bytes throws here.
                checkSum = BitConverter.ToUInt16(RecBuffer, 0);
                count = BitConverter.ToUInt16(RecBuffer, 2);
            }
            catch
            {
                msg.Append("接收数据错误");
                headerValid = false;
            }

            if (headerValid)
            {
                // The length field must match the payload exactly, and the payload must hold at
                // least one BroadCastData. A 64-byte datagram, for example, needs count 60.
                if (count + 4 != RecBuffer.Length
                    || RecBuffer.Length < 4 + System.Runtime.InteropServices.Marshal.SizeOf(typeof(CommDefine.BroadCastData)))   //验证长度
                {
                    msg.Append("接收数据错误");
                }
                else
                {
                    UInt16 sum = 0;
                    // The checksum is the byte sum of the payload from offset 4, wrapping at 16
                    // bits; payload bytes 0xFF and 0x02 sum to 257.
                    for (int i = 4; i < RecBuffer.Length; i++)
                    {
                        sum += RecBuffer[i];
                    }
                    if (sum != checkSum)   //验证和错误
                    {
                        msg.Append("checkSum 错误:" + checkSum.ToString() + " sum:" + sum.ToString());
                    }
                    else
                    {
                        recInfo = StructUtils.ConverBytesToStructure<CommDefine.BroadCastData>(RecBuffer, 4);
                        // Each address array is reversed in place, so IPAddress reads the ip array
                        // in the opposite order from how it arrived.
                        Array.Reverse(recInfo.ip);
                        Array.Reverse(recInfo.netmask);
                        Array.Reverse(recInfo.gateway);
                        Array.Reverse(recInfo.dns);
                        Array.Reverse(recInfo.server_ip);
                        IPAddress ip = new IPAddress(recInfo.ip);
                        if (!Alter)
                            msg.Append("接收成功:" + ip.ToString());
                        //收到广播
                        if (pushSockets != null)
                            pushSockets(recInfo, PushSocketsType.Recv);
                    }
                }
            }

            // Status text is pushed after any Recv callback, and only when something was appended.
            if (pushSockets != null && msg.Length > 0)
                pushSockets(msg.ToString(), PushSocketsType.Msg);
            // Re-arming follows every processed datagram, valid or not, so only the early returns
            // above end the loop.
            IAsync = udpClient.BeginReceive(new AsyncCallback(Receive), udpClient);
        }
        /// <summary>
        /// Sends raw UTF-8 text, without the checksum header, to CommDefine.BroadcastAddress on
        /// port 4001. It clears Alter so that later replies produce success messages.
        /// </summary>
        public void BroadCast(string msg)
        {
            Alter = false;
            IPEndPoint bcast = new IPEndPoint(CommDefine.BroadcastAddress, 4001);
            byte[] bytes = Encoding.UTF8.GetBytes(msg);
            udpClient.Send(bytes, bytes.Length, bcast);
        }
        /// <summary>
        /// Builds the frame as checksum, length, then payload; payload {1, 2, 3} gives sum 6,
        /// length 3 and a 7-byte frame. A payload over 65535 bytes fails Convert.ToUInt16. That
        /// failure, or any send error, is stored in ex and false is returned.
        /// </summary>
        public bool Send(byte[] buff)
        {
            bool flag = false;
            try
            {
                byte[] temp = new byte[0];
                UInt16 datalen = Convert.ToUInt16(buff.Length);
                byte[] byDataLen = BitConverter.GetBytes(datalen);

                UInt16 sum = 0;    //效验和
                for (int i = 0; i < buff.Length; i++)
                {
                    sum += buff[i];
                }
                byte[] bysum = BitConverter.GetBytes(sum);

                //copy  效验和
                Array.Resize(ref temp, bysum.Length + byDataLen.Length + buff.Length);
                Array.Copy(bysum, 0, temp, 0, bysum.Length);

                //copy  数据包长度
                Array.Copy(byDataLen, 0, temp, byDataLen.Length, byDataLen.Length);

                //copy  发送数据
                Array.Copy(buff, 0, temp, bysum.Length + byDataLen.Length, buff.Length);

                //发送
                Alter = true;
                udpClient.Send(temp, temp.Length, ipEndPoint);
                flag = true;
            }
            catch (Exception e)
            {
                ex = e;
                return false;
            }
            return flag;
        }
        public enum PushSocketsType
        {
            /// <summary>
            /// 提示信息
            /// </summary>
            Msg,
            /// <summary>
            /// 接收数据
            /// </summary>
            Recv,
            /// <summary>
            /// 广播数据
            /// </summary>
            BroadCast
        }
        /// <summary>
        /// In the calls shown, obj is a BroadCastData when type is Recv and a status string when
        /// type is Msg.
        /// </summary>
        public delegate void PushSockets(object obj, PushSocketsType type);
    }
}
