/*
 * Opens an IPv4 TCP connection and keeps calling Send or Receive until the requested bytes are
 * sent, or until the buffer is full or the peer closes.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace NetService.TCPNetService
{
    /// <summary>
    /// TCP 收发：连接服务器，发送与接收定长数据。超时以秒计，-1 表示不超时。
    /// </summary>
    public class TCPNetService
    {
        public static Socket ConnectServer(string _strServerIP, int _iServerPort)
        {
            Socket socketServer = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // IPAddress.Parse throws on a malformed address, and a failed connect throws
            // SocketException.
            socketServer.Connect(new IPEndPoint(IPAddress.Parse(_strServerIP), _iServerPort));
            return socketServer;
        }

        /// <summary>
        /// 发送 data 的前 size 个字节，返回发送的字节数
        /// </summary>
        public static int SendData(Socket _socket, byte[] _data, int _iSize, int _iTimeOut)
        {
            // Seconds become milliseconds, so 5 gives 5000; a negative value becomes 0, which .NET
            // treats as no timeout.
            _socket.SendTimeout = _iTimeOut < 0 ? 0 : _iTimeOut * 1000;
            int iSent = 0;
            while (iSent < _iSize)
            {
                // Send may accept fewer bytes than offered, so the offset moves on by the count it
                // returns.
                iSent += _socket.Send(_data, iSent, _iSize - iSent, SocketFlags.None);
            }
            return iSent;
        }

        /// <summary>
        /// 接收数据直到 buffer 填满或连接关闭，返回收到的字节数
        /// </summary>
        public static int RecvData(Socket _socket, byte[] _buffer, int _iTimeOut)
        {
            _socket.ReceiveTimeout = _iTimeOut < 0 ? 0 : _iTimeOut * 1000;
            int iRecv = 0;
            // It starts at 1 so the loop runs at least once. Receive returns 0 when the peer
            // closes, which ends the loop early with a short count.
            int iNum = 1;
            while (iRecv < _buffer.Length && iNum > 0)
            {
                iNum = _socket.Receive(_buffer, iRecv, _buffer.Length - iRecv, SocketFlags.None);
                iRecv += iNum;
            }
            return iRecv;
        }
    }
}
