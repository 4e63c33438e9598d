/*
 * Uploads a package file to a server over TCP together with Android export settings sent as XML.
 * execute stores the settings, file path and email, then RequestService sends a head package (the
 * serialized settings plus fixed-width fields). Next it sends the file in blocks of up to 8192
 * bytes and waits for a finish marker. SendServiceData updates Percent as it sends, while a
 * one-second timer recomputes Speed from the bytes sent so far. The constructor opens the server
 * connection, which is closed only after the marker matches.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security;
using Common.Net;
using MiveNor.MCService;
using NetService.TCPNetService;
using Client;
using SyleTec.MiveNor.ServiceList;
namespace SyleTec.MiveNor.MCActorControlService
{
    /// <summary>
    /// Empty base for export settings; it holds no fields.
    /// </summary>
    public class ExportInfo
    {
        public ExportInfo()
        {

        }
    }
    /// <summary>
    /// XmlSerializer writes these public fields in Serialize as child elements of an
    /// AndroidExportInfo element, one per field, with bools written as true or false.
    /// </summary>
    public class AndroidExportInfo:ExportInfo
    {
        public AndroidExportInfo()
        {

        }
        public string APP_NAME = "";            //应用程序的英文名（必选）
        public string PACK_NAME = "";           //APK的包名（必选）
        public string KEY_PATH = "";            //签名文件的物理路径（最好避免路径中出现中文字符，必选）
        public string KEY_ALIAS = "";           //签名文件的别名（必选）
        public string KEY_STORE_PASSWORD = "";  //签名库的密码（必选）
        public string KEY_ALIAS_PASSWORD = "";  //签名的密码（必选）
        public string PACKSAVE_PATH = "";       //APK在服务器端的保存路径（必选）
        public string VERSION_CODE = "";        //版本号（必选）
        public string VERSION_NAME = "";        //版本名称（必选）
        public string HDPI_PNG = "";	        //高分符号的物理路径（必选）
        public string LDPI_PNG = "";	        //低分符号的物理路径（必选）
        public string MDPI_PNG = "";	        //中分符号的物理路径（必选）
        public bool NORMAL_SCREENS = true;	    //标准屏幕尺寸（必选）
        public bool LARGE_SCREENS = true;	    //大屏幕尺寸（可选，如果选择大屏幕和小屏幕尺寸，则必须选择标准屏幕尺寸）
        public bool SMALL_SCREENS = true;	    //小屏幕尺寸（可选，如果选择大屏幕和小屏幕尺寸，则必须选择标准屏幕尺寸）
        public bool RESIZE_ENABLE = true;       //应用程序的窗体可经调整改变原始的窗体大小（必选）
        public bool ANY_DENSITY = true;	        //能够适应不同像素密度的屏幕（必选）
        public string ZIP_DATA_PATH = "";	    //图集META文件与TPS文件zip包的物理路径（必选）
        public string PERMISSIONSTR = "";	    //权限字符串（必选，以【#】作为每个权限之间的间隔符，例如AccessCoarseLocation#AccessFineLocation#FLASHLIGHT#......，权限字符串必须为以下的权限字符串组合）
        //READ_CONTACTS(读取联系人)；ACCESS_NETWORK_STATE(允许访问network)；READ_PHONE_STATE(读取手机状态)；SEND_SMS(发送短信)；RECEIVE_SMS(读取短信)；
        //INTERNET(允许访问Internet)；ACCESS_WIFI_STATE(访问WIFI状态)；CALL_PHONE(拔打电话)；GET_TASKS(获取当前运行任务)；SYSTEM_ALERT_WINDOW(允许内容最顶部显示窗体)；
        //ACCESS_COARSE_LOCATION()；ACCESS_FINE_LOCATION()；CHANGE_WIFI_STATE(改变WIFI状态)；READ_LOGS(读取日志)；CAMERA(摄像头)；VIBRATE(震动器)；FLASHLIGHT(闪光灯)
        
		public string USERID = ""; //用户名，添加到打包页面备注信息中
    }

    /// <summary>
    /// One bool per permission name, each true by default.
    /// </summary>
    public class ExportAuthority
    {
        public bool READ_CONTACTS = true;		//读取联系人
        public bool ACCESS_NETWORK_STATE = true;	//允许访问network
        public bool READ_PHONE_STATE = true;	//读取手机状态
        public bool SEND_SMS = true;			//发送短信
        public bool RECEIVE_SMS = true;			//读取短信
        public bool INTERNET = true;			//允许访问Internet
        public bool ACCESS_WIFI_STATE = true;		//访问WIFI状态
        public bool CALL_PHONE = true;			//拔打电话
        public bool GET_TASKS = true;			//获取当前运行任务
        public bool SYSTEM_ALERT_WINDOW = true;		//允许内容最顶部显示窗体
        public bool ACCESS_COARSE_LOCATION = true;
        public bool ACCESS_FINE_LOCATION = true;
        public bool CHANGE_WIFI_STATE = true;		//改变WIFI状态
        public bool READ_LOGS = true;			//读取日志
        public bool CAMERA = true;			//摄像头
        public bool VIBRATE = true;			//震动器
        public bool FLASHLIGHT = true;			//手电筒
    }

    /// <summary>
    /// 场景编辑器：
    /// 导出相关设置文件到Android中
    /// </summary>
    public class MCExportToAndroid : global::MiveNor.MCService.MCService
    {
        #region 和 SERVER 的交互

        private AndroidExportInfo m_androidInfo;

        #endregion

        const int m_iMaxFileSize = 1024 * 1024;

        /// <summary>
        /// m_socketServer carries every package of the upload; m_socketClient is set only by
        /// GettingResult.
        /// </summary>
        Socket m_socketServer;
        Socket m_socketClient;
        TcpClient m_socketBServer;

        string m_strPackageFilePath;
        string m_strExportName;

        /// <summary>
        /// Field defaults; the constructor overwrites the server IP and port, but the listen IP always
        /// keeps this value.
        /// </summary>
        private string m_strServerIP = "203.0.113.15";
        private int m_iServerPort = 12345;

        private string m_strListenIP = "192.168.11.22";
        private int m_iLisenPort = 54321;
        private string m_strEmailAddress = "";

        public MCExportToAndroid(string _strServerIP, int _iServerPort)
        {
            m_strServerIP = _strServerIP;
            m_iServerPort = _iServerPort;
            // Setting Enabled to true starts the ticks at construction, not at the Start call in
            // SendServiceData. tickCount is never reset, so Speed averages over all ticks since
            // the object was built.
            m_timer = new System.Windows.Forms.Timer();
            m_timer.Interval = 1000;//这个函数返回的时间单位为毫秒，
            m_timer.Enabled = true;
            m_timer.Tick += new System.EventHandler(m_timer_Tick);
            m_socketServer = TCPNetService.ConnectServer(m_strServerIP, m_iServerPort);

            m_strServiceType = "ActorControl";
            m_strServiceName = "ExportToAndroid";

            // Slot {2} takes the serialized settings as raw XML, not as escaped text, so they
            // become child elements of SERVICE.
            m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>

              {2}
              <EMAIL_ADDRESS>{3}</EMAIL_ADDRESS>
              <RESULT></RESULT>	
            </SERVICE>
            ";
        }

        /// <summary>
        /// Serializes the object into an indented UTF-8 stream with no namespace declarations, then
        /// rewinds and skips the first line, the XML declaration. The rest is returned so it can
        /// sit inside another element. Any exception, a null object included (GetType throws),
        /// yields an empty string.
        /// </summary>
        public static string Serialize(object o)
        {
            string strRet = "";
            try
            {
                XmlSerializer serializer = new XmlSerializer(o.GetType());
                using (MemoryStream stream = new MemoryStream())
                {
                    using (XmlTextWriter writer = new XmlTextWriter(stream, System.Text.Encoding.UTF8))
                    {
                        writer.Formatting = System.Xml.Formatting.Indented;
                        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                        ns.Add("", "");
                        serializer.Serialize(writer, o, ns);
                        stream.Seek(0, SeekOrigin.Begin);
                        using (StreamReader sr = new StreamReader(stream))
                        {
                            sr.ReadLine();
                            strRet = sr.ReadToEnd();
                        }
                    }
                }
            }
            catch
            {
                //假如XmlSerializer序列化异常，则返回"".
                strRet = "";
            }

            return strRet;
        }

        //设置属性
        protected override string generateServicePackage()
        {
            // XmlSerializer already escapes the field values, so only the email goes through
            // SecurityElement.Escape. A failed serialization leaves slot {2} empty.
            string strProps = Serialize(this.m_androidInfo);

            m_strService = string.Format(m_strServiceFormat,
                m_strServiceType,
                m_strServiceName,
                strProps, SecurityElement.Escape(m_strEmailAddress));

            return m_strService;
        }

        /// <summary>
        /// Returns 1 without reading anything; this export's outcome comes from the marker check in
        /// RequestService.
        /// </summary>
        protected override int spliteServicePackage(string _strXmlStream)
        {
            return 1;
        }

        #region 接口函数

        public int execute(AndroidExportInfo _exportInfo, string _strPackageFilePath, string _strEmailAddress)
        {
            m_androidInfo = _exportInfo;
            m_strPackageFilePath = _strPackageFilePath;
            m_strEmailAddress = _strEmailAddress;

            // The send buffer matches the 8192-byte blocks SendServiceData reads. The result is
            // RequestService's 1 for a confirmed upload or 0 otherwise.
            m_socketServer.SendBufferSize = 8192;
            int iResult = RequestService();
            return iResult;
        }

        /// <summary>
        /// Builds the head package from five parts in order: a 10-byte length field, the service
        /// XML, a 20-byte listen IP, a 10-byte listen port and a 10-byte file length. Each fixed
        /// field holds text in the default encoding padded with zero bytes. For example, a 345-byte
        /// XML gives the field 345 followed by 7 zero bytes. The method always returns 1.
        /// </summary>
        private int SendServiceHead()
        {
            MemoryStream msLength = new MemoryStream(10);
            MemoryStream msContent = new MemoryStream();
            MemoryStream msClientIP = new MemoryStream(20);
            MemoryStream msPort = new MemoryStream(10);
            MemoryStream msContentLength = new MemoryStream(10);
            byte[] byteArray;

            MemoryStream msPackage = new MemoryStream();

            string strContent = generateServicePackage();

            #region 服务Xml长度

            // The length counts bytes in the default encoding, not characters, so it matches the
            // content bytes written below.
            byteArray = System.Text.Encoding.Default.GetBytes(strContent);
            string strContentLength = "" + byteArray.Length;

            byteArray = System.Text.Encoding.Default.GetBytes(strContentLength);

            msLength.Write(byteArray, 0, byteArray.Length);

            // Pads the length field to exactly 10 bytes, which holds a byte count of up to ten
            // digits.
            byteArray = new byte[10 - byteArray.Length];
            msLength.Write(byteArray, 0, byteArray.Length);

            #endregion

            #region 服务Xml

            byteArray = System.Text.Encoding.Default.GetBytes(strContent);

            msContent.Write(byteArray, 0, byteArray.Length);

            #endregion

            #region 回传Ip

            string strClientIP = this.m_strListenIP;
            byteArray = System.Text.Encoding.Default.GetBytes(strClientIP);

            msClientIP.Write(byteArray, 0, strClientIP.Length);

            // Pads the IP text to a 20-byte field with zeros.
            byteArray = new byte[20 - strClientIP.Length];
            msClientIP.Write(byteArray, 0, byteArray.Length);
            #endregion

            #region 回传端口

            int iPort = this.m_iLisenPort;
            string strPort = iPort.ToString();
            byteArray = System.Text.Encoding.Default.GetBytes(strPort);

            msPort.Write(byteArray, 0, strPort.Length);

            // A five-digit port fills 5 bytes, and 5 zero bytes follow.
            byteArray = new byte[10 - strPort.Length];
            msPort.Write(byteArray, 0, byteArray.Length);

            #endregion

            // The package file is opened here only for its length; SendServiceData opens it again
            // to read the bytes.
            FileStream fs = new FileStream(this.m_strPackageFilePath, FileMode.Open, FileAccess.Read);//只读打开

            #region 回传内容长度

            string strPackLength = "" + fs.Length;
            byteArray = System.Text.Encoding.Default.GetBytes(strPackLength);

            msContentLength.Write(byteArray, 0, strPackLength.Length);

            byteArray = new byte[10 - strPackLength.Length];
            msContentLength.Write(byteArray, 0, byteArray.Length);

            #endregion

            msLength.WriteTo(msPackage);
            msContent.WriteTo(msPackage);
            msClientIP.WriteTo(msPackage);
            msPort.WriteTo(msPackage);
            msContentLength.WriteTo(msPackage);

            // Sequence number 0 marks the head; the data blocks that follow are numbered from 1.
            MCExportPackage package = new MCExportPackage((int)MCEXPOT_COMMAND.MCCMD_REQUEST, 0, (int)msPackage.Length, msPackage.ToArray());
            MCTCPNetService.SendMCPackage(m_socketServer, package);

            fs.Close();
            return 1;
        }

        System.Windows.Forms.Timer m_timer;
        int tickCount;
        float speed;
        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }
        float percent;
        public float Percent
        {
            get { return percent; }
            set { percent = value; }
        }
        long fslong;
        long fscur;
        /// <summary>
        /// Reads the file in blocks of up to 8192 bytes and sends each as its own package, numbered
        /// 1, 2, 3 and so on, with the block's actual length, so the last one may be shorter. After
        /// each block Percent becomes bytes sent divided by file size. For a 20,000-byte file the
        /// three blocks give about 0.41, 0.82 and 1. An empty file sends nothing and leaves Percent
        /// unchanged.
        /// </summary>
        private void SendServiceData()
        {
            byte[] byteArray = new byte[8192];
            MemoryStream ms = new MemoryStream();
            FileStream fs = new FileStream(this.m_strPackageFilePath, FileMode.Open, FileAccess.Read);

            int iCounter = 0;
            int iNumber;
            long isend = 0;
            fslong = fs.Length;
            m_timer.Start();
            while ((iNumber = fs.Read(byteArray, 0, 8192)) != 0)
            {
                isend = isend + iNumber;
                fscur = isend;
                ms.Write(byteArray, 0, iNumber);
                iCounter = iCounter + 1;
                MCExportPackage package = new MCExportPackage((int)MCEXPOT_COMMAND.MCCMD_REQUEST, iCounter, (int)ms.Length, ms.ToArray());
                MCTCPNetService.SendMCPackage(m_socketServer, package);
                // A fresh stream for each block keeps every package to that block's bytes alone.
                ms = new MemoryStream();
                this.percent = isend * 1.0f / fslong;
            }
            fs.Close();

            m_timer.Stop();
        }
        /// <summary>
        /// Speed is the bytes sent so far divided by the tick count and by 1000. With one-second
        /// ticks that is roughly thousands of bytes per second: 3,000,000 bytes after 3 ticks gives
        /// 1000.
        /// </summary>
        void m_timer_Tick(object sender, System.EventArgs e)
        {
            tickCount++;
             speed= fscur * 1.0f /tickCount/1000;
        }

        /// <summary>
        /// Waits after the upload for exactly the 14 bytes of "PACKAGE_FINISH"; the socket closes
        /// only when they match. Returns 1 then, and 0 when the server closes before the marker.
        /// </summary>
        private int RequestService()
        {
            // The head goes first so the server has the file length before the numbered blocks
            // arrive.
            SendServiceHead();
            SendServiceData();


            // The marker is 14 characters, so 14 bytes are awaited in total, however many Receive
            // calls deliver them.
            string strEnd = "PACKAGE_FINISH";
            byte[] byteArray = new byte[256];
            int iDataLeft = strEnd.Length;
            int iCurrent = iDataLeft;
            int iNum = 0;

            string strReturn = "";
            while (iDataLeft > 0)
            {
                byteArray.Initialize();

                // Asks only for the bytes still missing; a zero return means the server closed the
                // connection, so the rest of the marker never comes.
                iNum = m_socketServer.Receive(byteArray, iDataLeft, SocketFlags.None);
                if (iNum == 0)
                {
                    break;
                }
                iDataLeft = iDataLeft - iNum;

                // Pieces of a reply split across several reads are joined here, so the check below
                // sees the whole marker. Any other 14 bytes also give 0 and leave the socket open.
                strReturn = strReturn + System.Text.Encoding.Default.GetString(byteArray, 0, iNum);
            }

            if (strReturn == "PACKAGE_FINISH")
            {
                m_socketServer.Close();
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// 服务端返回导出结果
        /// </summary>
        /// <returns></returns>
        private int GettingResult()
        {
            //返回数据到客户端，接收返回的zip包
            IPAddress ipAddr = IPAddress.Parse(m_strListenIP);
            // Listens on the same IP and port that the head sent, accepts one connection and reads
            // a 10-byte length field that gives the number of bytes to write.
            IPEndPoint ipEndPoint = new IPEndPoint(ipAddr, m_iLisenPort);

            TcpListener listener = new TcpListener(ipEndPoint);
            listener.Start();

            m_socketClient = listener.AcceptSocket();

            byte[] outbuffer = new byte[10];
            //接收数据长度
            TCPNetService.RecvData(m_socketClient, outbuffer, -1);
            string strLength = Encoding.Default.GetString(outbuffer);
            strLength = strLength.Trim();
            // long.Parse throws if the trimmed field is not a whole number.
            long iLength = long.Parse(strLength);

            byte[] buffer = new byte[1024];
            // FileMode.Create replaces any existing file of that name in the working directory.
            FileStream fs = new FileStream("./" + m_strExportName, FileMode.Create);
            // Writes exactly the announced number of bytes; a connection that closes early makes
            // Receive return 0, and the result 0.
            while (iLength > 0)
            {
                int iNumber = m_socketClient.Receive(buffer);
                if (iNumber == 0)
                {
                    fs.Close();
                    return 0;
                }
                iLength = iLength - iNumber;
                fs.Write(buffer, 0, iNumber);
            }
            fs.Close();

            return 1;
        }
        #endregion
    }
}
