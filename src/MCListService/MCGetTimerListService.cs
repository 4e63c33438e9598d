/*
 * Fetches the list of timer names from the server. execute builds a request that carries only the
 * service type and name, sends it with ServiceNetRequester, and returns LsTimerName. Before
 * returning, spliteServicePackage refills that list from the children of the reply's TIMER_LIST.
 * The constructor registers the instance with MCServiceManager under GET_TIMERNAMELIST.
 */
using System;
using System.Collections.Generic;
using Common.Net;
using MiveNor;
using System.Xml;
using MiveNor.MCService;

using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MCListService
{
    public class MCGetTimerListService : global::MiveNor.MCService.MCService
    {
        /// <summary>
        /// Reused across calls: each parse clears it first, so a list returned earlier is emptied
        /// and refilled.
        /// </summary>
        private List<string> m_lsTimerName = new List<string>();
        public List<string> LsTimerName
        {
            set { m_lsTimerName = value; }
            get { return m_lsTimerName; }
        }

        public MCGetTimerListService()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetTimerNameList";
            m_enumServiceName = ServiceList.enumService.GET_TIMERNAMELIST;
            MCServiceManager.getInstance().addMCService(this);

            m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>

              <SERVICE_PARAS>
                <TIMER_LIST>
                  <TIMER_NAME>null</TIMER_NAME>
                </TIMER_LIST>
              </SERVICE_PARAS>
            	
              <RESULT></RESULT>	
            </SERVICE>
            ";

        }

        #region 客户端功能函数，向服务器发送GET_TIMERNAMELIST服务，获取定时器列表的名字
        public List<string> execute()
        {
            String servicePackage = generateServicePackage();

            String result = ServiceNetRequester.getInstance().sendRequest(servicePackage);

            spliteServicePackage(result);

            return LsTimerName;
        }
        #endregion

        #region 构造服务
        protected override string generateServicePackage()
        {
            // The template has only {0} and {1}, and the TIMER_LIST it sends holds the text null.
            m_strService = string.Format(this.m_strServiceFormat, m_strServiceType, m_strServiceName);
            return m_strService;

        }
        #endregion

        #region 解析数据
        protected override int spliteServicePackage(string _strXmlStream)
        {
            //读取XML流
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);
            // The reply's root must be SERVICE. A reply without TIMER_LIST makes SelectSingleNode
            // return null, and reading ChildNodes then throws.
            XmlNodeList xmlNodeList = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/TIMER_LIST").ChildNodes;

            //解析定时器名字列表的数据
            LsTimerName.Clear();
            // Each child node's text becomes one entry, in document order, and element names are
            // not checked. Duplicates are kept, and an empty TIMER_LIST gives an empty list.
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                string strTimerName = xmlNodeList[i].InnerText;
                LsTimerName.Add(strTimerName);
            }

            return 1;
        }
        #endregion
    }
}
