/*
 * Asks the service for the clone indices of one named actor and returns them as integers. execute
 * stores the name, builds the request with the name XML-escaped, and sends it through the network
 * requester. spliteServicePackage then parses the comma-separated CLONE_LIST text of the reply
 * into m_lsCloneIndex, which is the list execute returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;
using Common.Net;
using System.Xml;
using System.Windows.Forms;


namespace SyleTec.MiveNor.MCListService
{
    public class MCGetActorCloneList : MCService
    {
        private string m_strActorName;
        /// <summary>
        /// execute returns this list itself, not a copy, so its contents change on the next call.
        /// </summary>
        private List<int> m_lsCloneIndex = new List<int>();

        public MCGetActorCloneList() : base()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetActorCloneList";
            m_enumServiceName = enumService.GET_ACTORCLONELIST;
            MCServiceManager.getInstance().addMCService(this);
            m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>

              <SERVICE_PARAS>
              	<ACTOR_NAME>{2}</ACTOR_NAME>
              	<CLONE_LIST>null</CLONE_LIST>
              </SERVICE_PARAS>
            	
              <RESULT></RESULT>
            </SERVICE>
            ";
        }

        public List<int> execute(string _strActorName)
        {
            m_strActorName = _strActorName;
            //生成服务请求
            string strRequest = generateServicePackage();

            //发送服务请求
            string strResult = ServiceNetRequester.getInstance().sendRequest(strRequest);

            //处理服务响应
            //(服务响应，分解成需要的数据)
            spliteServicePackage(strResult);
            return m_lsCloneIndex;
        }

        /// <summary>
        /// SecurityElement.Escape turns characters such as &lt; and &amp; in the actor name into
        /// entities, so the request stays well-formed XML.
        /// </summary>
        protected override string generateServicePackage()
        {

            //生成服务体报文
            m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName, SecurityElement.Escape(m_strActorName));

            //返回
            return m_strService;
        }

        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(_strXmlStream);

            string strCloneList = doc.SelectSingleNode("SERVICE/SERVICE_PARAS/CLONE_LIST").InnerText;

            //获取演员名称列表
            List<string> lsCloneList = strCloneList.Split(',').ToList();
            // string.Split returns at least one element, so the list is cleared on every reply
            // before it is refilled. Entries equal to "null" are skipped, so "0,2,5" gives [0, 2,
            // 5] and "null" gives an empty list. Convert.ToInt32 throws FormatException on any
            // other non-numeric entry.
            if (lsCloneList.Count != 0)
            {
                m_lsCloneIndex.Clear();
                foreach (string strCloneIndex in lsCloneList)
                {
                    if (!strCloneIndex.Equals("null"))
                    {
                        m_lsCloneIndex.Add(Convert.ToInt32(strCloneIndex));
                    }
                }
            }

            return 1;
        }
    }
}
