/*
 * Builds timer requests for the actor control service, sends them through ServiceNetRequester, and
 * reads the reply back into the timer properties. Add, Delete, Update and Get each set some
 * properties plus the service state (ADD, DELETE, UPDATE or GET), build the package from the
 * properties, send it, and let spliteServicePackage overwrite all seven timer properties from
 * TIMER_PROPS in the reply. SetParas only fills the properties and sends nothing. Any property a
 * call does not set is sent as the last call or reply left it, or with its initial value on a new
 * instance.
 */
using System;
using MiveNor.MCService;
using Common.Net;
using System.Xml;
using System.Security;

namespace SyleTec.MiveNor.MCActorControlService
{
    /// <summary>
    /// MCTimerActorService一类，用于Soap数据的封装和解包
    /// </summary>
    public class MCTimerActorService : global::MiveNor.MCService.MCService    
    {
        /// <summary>
        /// 定时器初始化状态参数
        /// </summary>
        //定时器类型
        private string m_strTimerType = "null";
        /// <summary>
        /// String properties start as the text null and int properties as 0, so a fresh instance
        /// sends those for anything not set. Because of SecurityElement.Escape, a null assigned
        /// here is written as an empty element.
        /// </summary>
        public string StrTimerType
        {
            get { return m_strTimerType; }
            set { m_strTimerType = value; }
        }

        //定时器ID
        private int m_iTimerId = 0;
        public int ITimerId
        {
            get { return m_iTimerId; }
            set { m_iTimerId = value; }
        }
        //定时器名称
        private string m_strTimerName = "null";
        public string StrTimerName
        {
            get { return m_strTimerName; }
            set { m_strTimerName = value; }
        }


        //定时器运行频率
        private int m_iTimerRunInterval = 0;
        public int ITimerRunInterval
        {
            get { return m_iTimerRunInterval; }
            set { m_iTimerRunInterval = value; }
        }
        //定时器运行方式（运行至完/单步执行）
        private string m_strTimerRunType = "null";
        public string StrTimerRunType
        {
            get { return m_strTimerRunType; }
            set { m_strTimerRunType = value; }
        }

        //定时器最小间距
        private int m_iTimerMinInterval = 0;
        public int ITimerMinInterval
        {
            get { return m_iTimerMinInterval; }
            set { m_iTimerMinInterval = value; }
        }

        //定时器运行次数，-1表示无限次
        private int m_iTimerRunCount = 0;
        public int ITimerRunCount
        {
            get { return m_iTimerRunCount; }
            set { m_iTimerRunCount = value; }
        }

        /// <summary>
        /// Assigns all seven properties at once without sending and without touching the service
        /// state. Its parameter order puts the type before the id, unlike Add and Update.
        /// </summary>
        public void SetParas(string _strTimerType, int _iTimerId, string _strTimerName, int _iRunInterval, string _strRunType, int _iMinInterval, int _iRunCount)
        {
            this.StrTimerType = _strTimerType;
            this.ITimerId = _iTimerId;
            this.StrTimerName = _strTimerName;
            this.ITimerRunInterval = _iRunInterval;
            this.StrTimerRunType = _strRunType;
            this.ITimerMinInterval = _iMinInterval;
            this.ITimerRunCount = _iRunCount;
        }

        /// <summary>
        /// The instance hands itself to MCServiceManager.getInstance().addMCService during
        /// construction, before the format string is assigned.
        /// </summary>
        public MCTimerActorService()
        {
            m_strServiceType = SERVICE_TYPE.MCActorControlService.ToString();
            m_strServiceName = SERVICE_NAME.TimerActorService.ToString();
            this.m_enumServiceName = ServiceList.enumService.TIME_ACTOR;

            //加入服务管理列表
            MCServiceManager.getInstance().addMCService(this);

            // TIMER_PROPS lists run interval, minimum interval, run type and run count as {6} to
            // {9}. Add and Update take run type before minimum interval, but
            // generateServicePackage places each value by property, so the XML order does not
            // follow the parameter order.
            m_strServiceFormat = @"
            <SERVICE>
                <SERVICE_TYPE>{0}</SERVICE_TYPE>
                <SERVICE_NAME>{1}</SERVICE_NAME>
                <SERVICE_STATE>{2}</SERVICE_STATE>
                <SERVICE_PARAS>
	              <TIMER_PROPS>
	                <TIMER_TYPE>{3}</TIMER_TYPE>
	                <TIMER_ID>{4}</TIMER_ID>
	                <TIMER_NAME>{5}</TIMER_NAME>
	                <TIMER_RUNINTERVAL>{6}</TIMER_RUNINTERVAL>
	                <TIMER_MININTERVAL>{7}</TIMER_MININTERVAL>
	                <TIMER_RUNTYPE>{8}</TIMER_RUNTYPE>
	                <TIMER_RUNCOUNT>{9}</TIMER_RUNCOUNT>
	              </TIMER_PROPS>
                </SERVICE_PARAS>
                <RESULT>null</RESULT>
            </SERVICE>
            ";
        }

        /// <summary>
        /// 服务包生成方法，参考mc_app_generator.py 用C#来写==>生成xml service_package.xml
        /// 基类中发送前生成，发送后调用解析
        /// 1.请求，2.
        /// </summary>
        /// <returns></returns>
        protected override String generateServicePackage()
        {
            // The three string properties are escaped for XML; for example, a timer name a<b is
            // sent as a&lt;b.
            m_strService = string.Format(m_strServiceFormat, this.m_strServiceType, this.m_strServiceName,
                this.m_strServiceState, SecurityElement.Escape(this.StrTimerType), this.ITimerId, SecurityElement.Escape(this.StrTimerName), this.ITimerRunInterval,
                this.ITimerMinInterval, SecurityElement.Escape(this.StrTimerRunType), this.ITimerRunCount);
            return m_strService;
        }

        /// <summary>
        /// 对应服务端的answer（没有request，这个只是基类的抽象方法的具体实现）
        /// </summary>
        /// <param name="_strXmlStream"></param>
        /// <returns></returns>
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // Clearing XmlResolver stops the parser from fetching external resources named in the
            // reply.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);

            //内嵌子结点的解析XML DOM C#格式：参考MC_SolutionEditor.py Volume66:46
            string strPath = "SERVICE/SERVICE_PARAS/TIMER_PROPS/";
            // Every element is required. A missing one makes SelectSingleNode return null and
            // InnerText throw, and non-numeric text makes Int32.Parse throw. Properties read
            // before the failure keep their new values.
            this.StrTimerType = xmlDoc.SelectSingleNode(strPath + "TIMER_TYPE").InnerText;
            this.ITimerId = Int32.Parse(xmlDoc.SelectSingleNode(strPath + "TIMER_ID").InnerText);
            this.StrTimerName = xmlDoc.SelectSingleNode(strPath + "TIMER_NAME").InnerText;

            this.ITimerRunInterval = Int32.Parse(xmlDoc.SelectSingleNode(strPath + "TIMER_RUNINTERVAL").InnerText);
            this.ITimerMinInterval = Int32.Parse(xmlDoc.SelectSingleNode(strPath + "TIMER_MININTERVAL").InnerText);
            this.StrTimerRunType = xmlDoc.SelectSingleNode(strPath + "TIMER_RUNTYPE").InnerText;
            this.ITimerRunCount = Int32.Parse(xmlDoc.SelectSingleNode(strPath + "TIMER_RUNCOUNT").InnerText);

            return 0;
        }

        //更新了基类中的Add定时器函数，使用新的函数参数
        public int Add(int _iTimerId, string _strTimerName, string _strTimerType, int _iRunInterval, string _strRunType, int _iMinInterval, int _iRunCount)
        {
            //下层类，序列化，通过socket连接发送，答复处理 
            
            this.StrTimerType = _strTimerType;
            // Add returns 0 and the other calls return 1; none of these values depends on the
            // reply.
            this.ITimerId = _iTimerId;
            this.StrTimerName = _strTimerName;

            this.ITimerRunInterval = _iRunInterval;
            this.StrTimerRunType = _strRunType;

            this.ITimerMinInterval = _iMinInterval;
            this.ITimerRunCount  =_iRunCount;

            // The state string goes into SERVICE_STATE, so it must be set before
            // generateServicePackage runs.
            this.m_strServiceState = "ADD";
            

            string strService = this.generateServicePackage();
            string strResult = ServiceNetRequester.getInstance().sendRequest(strService);
            this.spliteServicePackage(strResult); 

            return 0;
        }


        //更新了基类中的Delete定时器函数，使用新的函数参数
        public int Delete(int _iTimerId, string _strTimerName)
        {
            //下层类，序列化，通过socket连接发送，答复处理 
            this.ITimerId = _iTimerId;
            // Only id, name and state are set. Type, intervals, run type and run count go out as
            // earlier calls or the last reply left them.
            this.StrTimerName = _strTimerName;
            this.m_strServiceState = "DELETE";

            string strService = this.generateServicePackage();
            string strResult = ServiceNetRequester.getInstance().sendRequest(strService);
            this.spliteServicePackage(strResult);

            return 1;
        }

        //更新了基类中的Update定时器函数，使用新的函数参数
        public int Update(int _iTimerId, string _strTimerName, string _strTimerType, int _iRunInterval, string _strRunType, int _iMinInterval, int _iRunCount)
        {
            //下层类，序列化，通过socket连接发送，答复处理 

            this.StrTimerType = _strTimerType;
            // Same fields as Add, but sent with state UPDATE.
            this.ITimerId = _iTimerId;
            this.StrTimerName = _strTimerName;

            this.ITimerRunInterval = _iRunInterval;
            this.StrTimerRunType = _strRunType;

            this.ITimerMinInterval = _iMinInterval;
            this.ITimerRunCount = _iRunCount;

            this.m_strServiceState = "UPDATE";


            string strService = this.generateServicePackage();
            string strResult = ServiceNetRequester.getInstance().sendRequest(strService);
            this.spliteServicePackage(strResult);

            return 1;
        }

        public int Get(int _iTimerId, string _strTimerName)
        {
            //下层类，序列化，通过socket连接发送，答复处理 

            this.m_iTimerId = _iTimerId;
            // Assigns the backing fields directly, which has the same effect as the plain
            // properties. Once the reply is parsed, all seven properties hold the reply's timer
            // values.
            this.m_strTimerName = _strTimerName;
            this.m_strServiceState = "GET";

            string strService = this.generateServicePackage();
            string strResult = ServiceNetRequester.getInstance().sendRequest(strService);
            this.spliteServicePackage(strResult);

            return 1;
        } 
    } 
}
