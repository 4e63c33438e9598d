// Stand-in for the Android packaging server, a host this machine lacks: it listens on TCP
// 127.0.0.1 at the port given as its first argument, reads the packages as MCExportPackage.ToStream
// frames them, writes the file it received to the path given as its second argument, prints the
// header's SERVICE_NAME, APP_NAME and file length, and answers "PACKAGE_FINISH".
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;

namespace PackagingServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("listening on " + listener.LocalEndpoint);
            while (true)
            {
                using (Socket socketClient = listener.AcceptSocket())
                using (FileStream fs = new FileStream(args[1], FileMode.Create))
                {
                    // Frame 0 is the header: XML length (10), XML, answer IP (20), port (10), file length (10).
                    byte[] arrbyHead = ReadFrame(socketClient);
                    int iXmlLength = Field(arrbyHead, 0, 10);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(Encoding.Default.GetString(arrbyHead, 10, iXmlLength));
                    long iFileLength = Field(arrbyHead, 10 + iXmlLength + 30, 10);
                    while (fs.Length < iFileLength)
                    {
                        byte[] arrbyData = ReadFrame(socketClient);
                        fs.Write(arrbyData, 0, arrbyData.Length);
                    }
                    Console.WriteLine(doc.SelectSingleNode("//SERVICE_NAME").InnerText + " "
                        + doc.SelectSingleNode("//APP_NAME").InnerText + " " + iFileLength);
                    byte[] arrbyFinish = Encoding.Default.GetBytes("PACKAGE_FINISH");
                    socketClient.Send(arrbyFinish);
                }
            }
        }

        /// <summary>
        /// Reads one frame: type, index and size as 10-byte text fields, then size bytes of data.
        /// </summary>
        static byte[] ReadFrame(Socket _socket)
        {
            int iSize = Field(Read(_socket, 30), 20, 10);
            return Read(_socket, iSize);
        }

        static int Field(byte[] _arrbyData, int _iOffset, int _iLength)
        {
            return int.Parse(Encoding.Default.GetString(_arrbyData, _iOffset, _iLength).TrimEnd('\0'));
        }

        static byte[] Read(Socket _socket, int _iSize)
        {
            byte[] arrbyData = new byte[_iSize];
            int iRecv = 0;
            while (iRecv < _iSize)
            {
                int iNum = _socket.Receive(arrbyData, iRecv, _iSize - iRecv, SocketFlags.None);
                if (iNum == 0)
                {
                    throw new IOException("connection closed");
                }
                iRecv += iNum;
            }
            return arrbyData;
        }
    }
}
