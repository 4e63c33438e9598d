using System;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Common.Net
{
    public class ServiceNetRequester
    {
        //接收与发送地址
        private IPEndPoint m_ipEndPoint;

        public IPEndPoint M_ipEndPoint
        {
            get { return m_ipEndPoint;}
            set { m_ipEndPoint = value;}
        }
        private UdpClient m_udpClient = new UdpClient();

        static Process m_process = new Process();
        static int m_iMinPort = 10000;
        static int m_iMaxPort = 20000;

        #region 构造方法

        private ServiceNetRequester()
        {
            m_process.StartInfo.FileName = "cmd.exe";
            m_process.StartInfo.UseShellExecute = false;
            m_process.StartInfo.RedirectStandardInput = true;
            m_process.StartInfo.RedirectStandardOutput = true;
            m_process.StartInfo.RedirectStandardError = true;
            m_process.StartInfo.CreateNoWindow = true;
        }

        private static bool CheckPortUsed(int _iPort)
        {
            m_process.Start();
            m_process.StandardInput.WriteLine(" netstat -an ");
            m_process.StandardInput.WriteLine("exit");
            StreamReader reader = m_process.StandardOutput;
            String allText = "";
            String strPortStr = "";
            String strLine = reader.ReadLine();
            int iLinNum = 0;
            while (!reader.EndOfStream)
            {
                allText += strLine + "\r\n";
                iLinNum++;
                // Parsing starts at the ninth line read and skips blank lines; each kept line is
                // split on runs of whitespace, and its second column, the local address, is
                // collected with a '|' after it.
                if (iLinNum >= 9 && strLine.Trim().Length > 0)
                {
                    strLine = strLine.Trim();
                    Regex r = new Regex(@"\s+");
                    string[] arrstrColumns = r.Split(strLine);
                    strPortStr += arrstrColumns[1] + "|\r\n";
                }
                strLine = reader.ReadLine();
            }
            m_process.WaitForExit();
            m_process.Close();
            reader.Close();
            if (strPortStr.IndexOf(":" + _iPort + "|") >= 0)
            {
                return true;
            }
            return false;
        }

        private static int GeneratorPort()
        {
            int iSeed = (int)DateTime.Now.ToBinary();
            Random random = new Random(iSeed);
            bool bBusy = false;
            int iPort;
            do
            {
                iPort = random.Next(m_iMinPort, m_iMaxPort);
                // Repeats until a port is not listed; each try runs netstat again.
                bBusy = CheckPortUsed(iPort);
            }
            while (bBusy);
            return iPort;
        }

        #endregion

        private static ServiceNetRequester static_instance = null;

        public static ServiceNetRequester getInstance()
        {
            if (static_instance == null)
            {
                static_instance = new ServiceNetRequester();
                // The instance must exist before GeneratorPort runs, since its constructor sets
                // the process start options that CheckPortUsed uses.
                static_instance.M_ipEndPoint = new IPEndPoint(IPAddress.Parse("127.0.0.1"), GeneratorPort());
            }
            return static_instance;
        }

        public String sendRequest(String _strXmlStreamSend)
        {
            try
            {
                lock (this)
                {
                    Byte[] arrbyStreamSend = Encoding.Default.GetBytes(_strXmlStreamSend);
                    m_udpClient.Send(arrbyStreamSend, arrbyStreamSend.Length, m_ipEndPoint);
                    // The reply's sender replaces m_ipEndPoint, so later requests go to wherever
                    // this reply came from.
                    Byte[] arrbyStreamRecive = m_udpClient.Receive(ref m_ipEndPoint);
                    if (arrbyStreamRecive.GetLength(0) > 0)
                    {
                        return Encoding.Default.GetString(arrbyStreamRecive);
                    }
                }
            }
            catch (SocketException ex)
            {
                Console.Write(ex.ToString());
            }
            return "";

        }

        public String reciveRequest()
        {
            return "";
        }
    };
}
