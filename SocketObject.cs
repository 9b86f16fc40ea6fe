/*
 * Abstract contract for socket wrappers: initialize with an address and port, then start, stop and
 * close.
 */
using System.Net;
using System.Net.Sockets;

namespace Gartavo
{
    public abstract class SocketObject
    {
        public abstract void InitSocket(System.Net.IPAddress ipaddress, int port);
        public abstract void InitSocket(string ipaddress, int port);
        public abstract void Start();
        public abstract void Stop();
        public abstract void Close();
    }
}
