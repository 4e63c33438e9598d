// Stand-in for the game engine, a host this machine lacks: it listens on UDP 127.0.0.1 at the
// port given as its argument and answers each request with one datagram sent from that port.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace EngineStub
{
    public class Program
    {
        public static void Main(string[] args)
        {
            UdpClient udpServer = new UdpClient(new IPEndPoint(IPAddress.Loopback, int.Parse(args[0])));
            Engine engine = new Engine();
            Console.WriteLine("listening on " + udpServer.Client.LocalEndPoint);
            while (true)
            {
                IPEndPoint ipClient = null;
                string strRequest = Encoding.Default.GetString(udpServer.Receive(ref ipClient));
                byte[] arrbyReply = Encoding.Default.GetBytes(engine.Answer(strRequest));
                udpServer.Send(arrbyReply, arrbyReply.Length, ipClient);
            }
        }
    }
}
