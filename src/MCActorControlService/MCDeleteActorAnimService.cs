/*
 * Asks the server, through XML requests, whether one actor's animation may be deleted and then
 * deletes it, keeping the server's RESULT code and INFO text for callers. DeleteCheck and execute
 * each copy their four arguments into fields and set a state word. generateServicePackage then
 * fills the template from those fields, the package goes to ServiceNetRequester.sendRequest, and
 * spliteServicePackage parses the returned string. The constructor hands the instance to
 * MCServiceManager.getInstance().addMCService, and each call overwrites the fields left by the
 * call before it.
 */
using System;
using System.Xml;
using System.Security;
using MiveNor.MCService;
using Common.Net;
using SyleTec.MiveNor;

namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCDeleteActorAnimService:MCService
    {
        private string m_strActorName = "null";
        private int m_iActorId;
        private int m_iCloneIndex;
        private string m_strAnimaName = "null";

        /// <summary>
        /// Written by spliteServicePackage from the reply's RESULT, so IRet and StrInfo show the
        /// last reply until the next call replaces them.
        /// </summary>
        private int m_iRet;
        public int IRet
        {
            get { return m_iRet; }
        }
        private string m_strInfo = "null";
        public string StrInfo
        {
            get { return m_strInfo; }
        }

        /// <summary>
        /// Sent as SERVICE_STATE: "DELETECHECK" from DeleteCheck and "DELETE" from execute. It has
        /// to be set before generateServicePackage runs, because that method reads it.
        /// </summary>
        private string m_strState = "null";

        public MCDeleteActorAnimService()
            : base()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "DeleteActorAnimation";
            m_enumServiceName = ServiceList.enumService.DELETE_ACTORANIMATION;
            MCServiceManager.getInstance().addMCService(this);
            // Placeholders {0} to {6} follow the argument order in generateServicePackage. RESULT
            // and INFO go out as the literal text null and are read back from the reply by the
            // same tag names.
            m_strServiceFormat =
            @"
            <SERVICE>
                <SERVICE_TYPE>{0}</SERVICE_TYPE>
                <SERVICE_NAME>{1}</SERVICE_NAME>
                <SERVICE_STATE>{2}</SERVICE_STATE>
                <SERVICE_PARAS>
                  <ACTOR_ID>{3}</ACTOR_ID>
                  <ACTOR_NAME>{4}</ACTOR_NAME>
                  <ACTOR_CLONEINDEX>{5}</ACTOR_CLONEINDEX>
                  <ACTORANIMATION_NAME>{6}</ACTORANIMATION_NAME>
                </SERVICE_PARAS>
                
                <RESULT>null</RESULT>
                <INFO>null</INFO>
            </SERVICE>
            ";
        }
        //检查是否可以删除
        public int DeleteCheck(int _iActorId, string _strActorName,
            int _iCloneIndex,  string _strAnimName)
        {
            m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;
            m_strAnimaName = _strAnimName;
            m_strState = "DELETECHECK";
            String _strPack = generateServicePackage();
            String _strRecv = ServiceNetRequester.getInstance().sendRequest(_strPack);
            // Returns the parsed RESULT, so the caller gets the server's answer directly; INFO is
            // left in StrInfo.
            return spliteServicePackage(_strRecv);
        }
        public int execute(int _iActorId, string _strActorName,
            int _iCloneIndex, string _strAnimName)
        {
            m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;
            m_strAnimaName = _strAnimName;
            m_strState = "DELETE";
            String _strPack = generateServicePackage();
            String _strRecv = ServiceNetRequester.getInstance().sendRequest(_strPack);
            // execute returns 1 whatever the reply holds; the server's code is available through
            // IRet.
            spliteServicePackage(_strRecv);
            return 1;
        }
        protected override String generateServicePackage()
        {

            // Names are escaped, so an actor or animation name holding XML characters such as '<'
            // or '&' still yields a request the server can parse.
            m_strService = string.Format(m_strServiceFormat,
               m_strServiceType,m_strServiceName,m_strState,
                m_iActorId.ToString(),SecurityElement.Escape(m_strActorName),
                m_iCloneIndex, SecurityElement.Escape(m_strAnimaName));

            return m_strService;
        }
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument _xmlDoc = new XmlDocument();
            _xmlDoc.LoadXml(_strXmlStream);
            // int.Parse accepts surrounding whitespace, so a RESULT of " 1 " gives 1, but
            // non-numeric text such as "null" throws FormatException. A missing RESULT or INFO
            // element makes Item(0) null, and InnerText then throws.
            m_iRet = int.Parse(_xmlDoc.GetElementsByTagName("RESULT").Item(0).InnerText);
            m_strInfo = _xmlDoc.GetElementsByTagName("INFO").Item(0).InnerText;
            m_xmlDoc = _xmlDoc;
            return m_iRet;
        }
    }
}
