/*
 * Holds actor names with their clone indices and fetches them from the service.
 * MCGetActorNameListService.execute builds the request, sends it through the network requester,
 * and parses ACTOR_LIST into ActorName objects. The text is split on '|' into entries, and each
 * entry is a name followed by comma-separated clone indices. The parsed objects go into the list
 * behind LsActorName, which execute returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;
using Common.Net;
using System.Xml;

namespace SyleTec.MiveNor.MCListService
{
    /// <summary>
    /// 演员名称及其克隆体索引列表
    /// </summary>
    [Serializable]
    public class ActorName
    {
        private string m_strActorName;
        /// <summary>
        /// Starts empty, and AppendIndex adds to whatever list the LsCloneIndex setter last
        /// installed.
        /// </summary>
        private List<int> m_lsCloneIndex = new List<int>();

        public ActorName() { }
        public ActorName(string _strActorName)
        {
            m_strActorName = _strActorName;
        }
        public string StrActorName
        {
            get 
            {
                return m_strActorName;
            }
            set 
            {
                m_strActorName = value;
            }
        }
        public List<int> LsCloneIndex 
        {
            get 
            {
                return m_lsCloneIndex;
            }
            set 
            {
                m_lsCloneIndex = value;
            }
        }
        /// <summary>
        /// Appends through the property and returns 1 in every case.
        /// </summary>
        public int AppendIndex(int _iCloneIndex) 
        {
            LsCloneIndex.Add(_iCloneIndex);
            return 1;
        }
    }
    public class MCGetActorNameListService : MCService
    {
        /// <summary>
        /// The setter replaces the list that later parses clear and fill, and execute returns that
        /// same instance.
        /// </summary>
        public List<ActorName> LsActorName
        {
            get
            {
                return m_lsActorName;
            }
            set
            {
                m_lsActorName = value;
            }
        }
        private List<ActorName> m_lsActorName = new List<ActorName>();
        public MCGetActorNameListService() : base()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetActorNameList";
            m_enumServiceName = enumService.GET_ACTORNAMELIST;
            MCServiceManager.getInstance().addMCService(this);
            m_strServiceFormat = @"
            <SERVICE>
	            <SERVICE_TYPE>{0}</SERVICE_TYPE>
	            <SERVICE_NAME>{1}</SERVICE_NAME>

	            <SERVICE_PARAS>
		            <ACTOR_LIST>
					null
		            </ACTOR_LIST>
	            </SERVICE_PARAS>
            	
	            <RESULT></RESULT>	
            </SERVICE>
            ";
        }

        public List<ActorName> execute()
        {
            //生成服务请求
            string strRequest = generateServicePackage();

            //发送服务请求
            string strResult = ServiceNetRequester.getInstance().sendRequest(strRequest);

            //处理服务响应
            //(服务响应，分解成需要的数据)
            spliteServicePackage(strResult);
            return LsActorName;
        }

        protected override string generateServicePackage()
        {

            //生成服务体报文
            m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName);

            //返回
            return m_strService;
        }



        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(_strXmlStream);

            XmlNode nodeActorList = doc.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_LIST");

            // Clearing through the property and adding through m_lsActorName reach the same list,
            // because the property returns the field.
            LsActorName.Clear();
            //获取演员名称列表

            string strActorList = nodeActorList.InnerText.Trim();

            // "A,0,1|B" yields actor A with indices [0, 1] and actor B with none, while empty text
            // yields one ActorName with an empty name. int.Parse throws FormatException on a
            // non-integer index, after the list has already been cleared and partly refilled.
            List<string> lsActor = strActorList.Split('|').ToList();
            for (int i = 0; i < lsActor.Count; i++)
            {
                string strActor = lsActor[i];
                List<string> lsActorPart = strActor.Split(',').ToList();
                ActorName tempActor = new ActorName();
                tempActor.StrActorName = lsActorPart[0];
                for (int j = 1; j < lsActorPart.Count; j++)
                {
                    int iCloneIndex = int.Parse(lsActorPart[j]);
                    tempActor.AppendIndex(iCloneIndex);
                }
                m_lsActorName.Add(tempActor);
            }
            return 1;
        }
    }
}
