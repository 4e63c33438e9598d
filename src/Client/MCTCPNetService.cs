/*
 * Sends an MCExportPackage over an already connected TCP socket. It serializes the package with
 * ToStream and passes the whole byte array to TCPNetService.SendData.
 */
using System.Net.Sockets;
using NetService.TCPNetService;

namespace Client
{
    class MCTCPNetService
    {
        public static int SendMCPackage(Socket _socketServer, MCExportPackage _exportPackage)
        {
            int iRetCode = 1;

            byte[] byteDatagram = _exportPackage.ToStream();

            TCPNetService.SendData(_socketServer,byteDatagram,byteDatagram.Length,3);
            // Always 1, whatever SendData did.
            return iRetCode;
        }
        public MCPackage ReciveMCPackage(byte[] DataStream)
        {
            return null;
        }
    }
}
