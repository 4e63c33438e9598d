/*
 * Asks the server to create an actor of a given type, ID and name at a position, and reads back
 * the clone index the server assigns. execute stores the arguments, generateServicePackage fills
 * the template, and ServiceNetRequester sends it. spliteServicePackage then parses
 * ACTOR_CLONEINDEX from the reply into ICloneIndex and keeps the parsed document in m_xmlDoc. The
 * constructor registers the instance with MCServiceManager under CREATE_ACTOR.
 */
using System;
using System.Xml;
using System.Security;

using Common.Net;
using SyleTec;
using MiveNor;
using MiveNor.MCService;

using SyleTec.MiveNor.ServiceList;



namespace MiveNor.MCActorControlService
{
    public class MCCreateActorService : MCService.MCService
    {
        private int m_iActorType;
        private int m_iActorId;
        private string m_strActorName;
        private int m_iXPos;
        private int m_iYPos;
        private string m_strResult;

        /// <summary>
        /// Holds the clone index from the last reply; callers read it through ICloneIndex after
        /// execute.
        /// </summary>
        private int m_iCloneIndex;

        public int ICloneIndex
        {
            get { return m_iCloneIndex; }
        }

        public MCCreateActorService()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "CreateActor";
            m_enumServiceName = SyleTec.MiveNor.ServiceList.enumService.CREATE_ACTOR;
            MCServiceManager.getInstance().addMCService(this);

            // ACTOR_CLONEINDEX is sent as the text null, and the server's reply carries the real
            // value.
            m_strServiceFormat = @"
            <SERVICE>
                <SERVICE_TYPE>{0}</SERVICE_TYPE>
	            <SERVICE_NAME>{1}</SERVICE_NAME>
	            <SERVICE_PARAS>
		            <ACTOR_TYPE>{2}</ACTOR_TYPE>
		            <ACTOR_ID>{3}</ACTOR_ID>
		            <ACTOR_NAME>{4}</ACTOR_NAME>
		            <ACTOR_CLONEINDEX>null</ACTOR_CLONEINDEX>
		            <LOC_X>{5}</LOC_X>
		            <LOC_Y>{6}</LOC_Y>
		            <RESULT>{7}</RESULT>
	            </SERVICE_PARAS>
            </SERVICE>
            ";

        }

        /// <summary>
        /// 向服务器发送创建演员请求，返回CloneIndex
        /// </summary>
        /// <param name="_iActorType">演员类型</param>
        /// <param name="_iActorId">演员id</param>
        /// <param name="_strActorName">演员名称</param>
        /// <param name="_iXPos">x坐标</param>
        /// <param name="_iYPos">y坐标</param>
        /// <returns></returns>
        public int execute(int _iActorType,int _iActorId,string _strActorName,int _iXPos,int _iYPos)
        {
            m_iActorType = _iActorType;
            m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iXPos = _iXPos;
            m_iYPos = _iYPos;

            string service = generateServicePackage();

            string result= ServiceNetRequester.getInstance().sendRequest(service);

            spliteServicePackage(result);

            // Returns 1 whatever the reply says; the clone index is available through ICloneIndex.
            return 1;
        }

        protected override string generateServicePackage()
        {
            // Nothing in this class assigns m_strResult, so {7} formats its null as an empty
            // RESULT element. Only the actor name needs escaping, because the other values are
            // digits.
            m_strService = string.Format(this.m_strServiceFormat, 
                m_strServiceType, 
                m_strServiceName,m_iActorType.ToString(),m_iActorId.ToString(),SecurityElement.Escape(m_strActorName),
                m_iXPos.ToString(),m_iYPos.ToString(),m_strResult);

            return m_strService;
        }

        protected override int spliteServicePackage(string _strXmlStream)
        {
            //读取XML流
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);
            // Takes the first ACTOR_CLONEINDEX in the document. A missing element throws, and so
            // does text that is not an integer, such as null.
            string cloneIndex = xmlDoc.GetElementsByTagName("ACTOR_CLONEINDEX").Item(0).InnerText;

            m_iCloneIndex = int.Parse(cloneIndex.Trim());
            // m_xmlDoc is an inherited field; after this line it holds this reply's document.
            m_xmlDoc = xmlDoc;

            return m_iCloneIndex;
        }
    }
}
