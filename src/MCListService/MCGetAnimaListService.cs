/*
 * Requests the animation names of one actor and collects each child element of ANIMATION_LIST in
 * the reply as one string. execute sets the actor id and name, formats the request, sends it
 * through the ServiceNetRequester singleton and parses the reply into m_lsAnimaName, which it also
 * returns. The same list object is cleared and refilled on each call, unless the setter has put
 * another list in its place.
 */
using System;
using System.Xml;
using System.Security;
using System.Collections.Generic;
using SyleTec.MiveNor.ServiceList;
using MiveNor.MCService;
using Common.Net;

namespace SyleTec.MiveNor.MCListService
{
    public class MCGetAnimaListService:MCService
    {
        /// <summary>
        /// m_iActorType and m_iCloneIndex are never assigned in this class, so the request is
        /// formatted with their default value, 0.
        /// </summary>
        private int m_iActorType;
        private int m_iActorId;
        private int m_iCloneIndex;
        private string m_strActorName;

        /// <summary>
        /// The setter replaces the list that spliteServicePackage clears and fills, so a list
        /// assigned here is the one that execute later returns.
        /// </summary>
        public List<string> LsAnimaName
        {
            set { this.m_lsAnimaName = value; }
            get { return this.m_lsAnimaName; }
        }

        private List<string> m_lsAnimaName = new List<string>();

        public MCGetAnimaListService()
            :base()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetAnimationNameList";
            m_enumServiceName = enumService.GET_ANIMATIONNAMELIST;
            MCServiceManager.getInstance().addMCService(this);
            m_strServiceFormat = @"
            <SERVICE>
	            <SERVICE_TYPE>{0}</SERVICE_TYPE>
	            <SERVICE_NAME>{1}</SERVICE_NAME>

	            <SERVICE_PARAS>
                    <ACTOR_PROPS>
                      <ACTOR_TYPE>{2}</ACTOR_TYPE>
                      <ACTOR_ID>{3}</ACTOR_ID>
                      <ACTOR_NAME>{4}</ACTOR_NAME>
                      <ACTOR_CLONEINDEX>{5}</ACTOR_CLONEINDEX>
                    </ACTOR_PROPS>

		            <ANIMATION_LIST>
			            <ANIMATION_NAME>null</ANIMATION_NAME>
		            </ANIMATION_LIST>
	            </SERVICE_PARAS>
            	
	            <RESULT></RESULT>	
            </SERVICE>
            ";
        }

        public List<string> execute(int _iActorId, string _strActorName)
        {
            m_iActorId = _iActorId;
            m_strActorName = _strActorName;

            String strServicePackage = generateServicePackage();
            String strReturnServicePackage = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            spliteServicePackage(strReturnServicePackage);
            return LsAnimaName;
        }

        protected override String generateServicePackage()
        {
            // The actor name is escaped into the XML text, so a name containing "<" or "&" is sent
            // as text.
            m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName,
                m_iActorType, m_iActorId, SecurityElement.Escape(m_strActorName), m_iCloneIndex);
            return m_strService;
        }

        protected override int spliteServicePackage(String _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);
            // By default LoadXml drops whitespace-only text between elements, so ChildNodes holds
            // the ANIMATION_NAME elements. Each element's InnerText becomes one entry with
            // trailing whitespace removed and leading whitespace kept. For example, children with
            // the text "walk " and " run" give "walk" and " run".
            XmlNodeList lsXmlNode =
                xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/ANIMATION_LIST").ChildNodes;
            LsAnimaName.Clear();

            for (int i = 0; i < lsXmlNode.Count; i++)
            {
                String strAnimaName =
                     lsXmlNode[i].InnerText.TrimEnd();
                m_lsAnimaName.Add(strAnimaName);
            }
            return 1;
        }
    }
}
