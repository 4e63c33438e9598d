/*
 * Sends a request to delete one actor, identified by id, name and clone index, and reads back only
 * the server's RESULT text. execute stores its arguments in fields, and generateServicePackage
 * formats those fields into the template. The package goes to ServiceNetRequester.sendRequest, and
 * spliteServicePackage parses the returned XML into m_strResult and the base m_xmlDoc. The
 * constructor hands the instance to MCServiceManager.getInstance().addMCService.
 */
using System;
using System.Xml;
using System.Security;
using MiveNor.MCService;
using Common.Net;
using SyleTec.MiveNor;

namespace SyleTec.MiveNor.MCActorControlService
{
    class MCDeleteActorService:MCService
    {
        private int m_iActorId;
        private string m_strActorName;
        private int m_iCloneIndex;
        private string m_strResult;
        public MCDeleteActorService()
            : base()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "DeleteActor";
            m_enumServiceName = ServiceList.enumService.DELETE_ACTOR;
            MCServiceManager.getInstance().addMCService(this);
            m_strServiceFormat =
            @"
            <SERVICE>
                <SERVICE_TYPE>{0}</SERVICE_TYPE>
	            <SERVICE_NAME>{1}</SERVICE_NAME>
	            <SERVICE_PARAS>
		            <ACTOR_ID>{2}</ACTOR_ID>
		            <ACTOR_NAME>{3}</ACTOR_NAME>
		            <ACTOR_CLONEINDEX>{4}</ACTOR_CLONEINDEX>
	            </SERVICE_PARAS>
                <RESULT>{5}</RESULT>
            </SERVICE>
            ";
        }

        public int execute(int _iActorId, string _strActorName,
            int _iCloneIndex)
        {
            m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;
            String _strPack = generateServicePackage();
            String _strRecv = ServiceNetRequester.getInstance().sendRequest(_strPack);
            spliteServicePackage(_strRecv);
            // m_strResult holds the server's answer, read from the reply.
            if (m_strResult != "1")
                Console.Write(m_strResult);
            // The return value is 1 for every reply that parses, so the caller cannot see the
            // server's code here.
            return 1;
        }
        protected override String generateServicePackage()
        {

            m_strService = string.Format(m_strServiceFormat,
               m_strServiceType,m_strServiceName,m_iActorId.ToString(),
                SecurityElement.Escape(m_strActorName), m_iCloneIndex,m_strResult);

            return m_strService;
        }
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument _xmlDoc = new XmlDocument();
            _xmlDoc.LoadXml(_strXmlStream);
            // Only RESULT is read from the reply; the document is kept.
            m_strResult = _xmlDoc.GetElementsByTagName("RESULT").Item(0).InnerText.Trim();
            m_xmlDoc = _xmlDoc;
            return 1;
        }

    }
}
