/*
 * Builds an XML request asking the server to clone an actor, sends it synchronously through the
 * ServiceNetRequester singleton, and loads the reply into the inherited m_xmlDoc. execute first
 * stores its arguments in fields, because generateServicePackage reads only fields when it fills
 * m_strServiceFormat. spliteServicePackage then runs on the text the requester returns.
 */
using System;
using System.Xml;
using Common.Net;
using MiveNor.MCService;
using System.Windows.Forms;
using System.Security;
using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MCActorControlService
{
	public class MCCloneActorService : MCService
	{
		private int m_iActorId=0;
		private int m_iActorType=0;
		private string m_strActorName;
		private int m_iCloneIndex=0;

		public MCCloneActorService()
		{
			m_strServiceType = "MCActorControlService";
			m_strServiceName = "CloneActor";
			m_enumServiceName = enumService.CLONE_ACTOR;

			m_iCloneIndex = 0;

			// Each new instance passes itself to the MCServiceManager singleton from inside the
			// constructor, before m_strServiceFormat is assigned.
			MCServiceManager.getInstance().addMCService(this);

			//format split
			m_strServiceFormat =
            "\r\n"
			+ "            <SERVICE>\r\n"
			+ "\t            <SERVICE_TYPE>{0}</SERVICE_TYPE>\r\n"
			+ "\t            <SERVICE_NAME>{1}</SERVICE_NAME>\r\n"
			+ "\r\n"
			+ "\t            <SERVICE_PARAS>\r\n"
			+ "\t\t            <ACTOR_PROPS>\r\n"
			+ "\t\t\t            <BASE_PROPS>\r\n"
			+ "\t\t\t              <ACTOR_TYPE>{2}</ACTOR_TYPE>\r\n"
			+ "\t\t\t\t            <ACTOR_ID>{3}</ACTOR_ID>\r\n"
			+ "\t\t\t\t            <ACTOR_NAME>{4}</ACTOR_NAME>\r\n"
			+ "\t\t\t\t            <ACTOR_CLONEINDEX>{5}</ACTOR_CLONEINDEX>\r\n"
			+ "\t\t\t            </BASE_PROPS>\r\n"
			+ "\t\t            </ACTOR_PROPS>\r\n"
			+ "\t            </SERVICE_PARAS>\r\n"
			+ "            \t\r\n"
			+ "\t            <RESULT></RESULT>\t\r\n"
			+ "            </SERVICE>\r\n"
			+ "            ";
		}

		/// <summary>
		/// Blocks until sendRequest returns. A malformed reply, or one without a RESULT element,
		/// throws out of spliteServicePackage; otherwise the result is 1 on the only return path.
		/// </summary>
		public int execute(int _iActorId,string _strActorName,int _iCloneIndex)
		{
			m_iActorId = _iActorId;
			m_strActorName = _strActorName;
			m_iCloneIndex = _iCloneIndex;

			String strServicePackage = generateServicePackage();

			String strResult_xmlStream = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
			spliteServicePackage(strResult_xmlStream);
			return 1;
		}

		//-------------------------------
		//重载
		//-------------------------------
		protected override string generateServicePackage()
		{
			//creat the package send to server in XML
			//可以使用其它方式构造通讯协议
			m_strService = String.Format(m_strServiceFormat,
					//共有服务属性
					m_strServiceType
					,m_strServiceName

					//actor属性
					,m_iActorType
					,m_iActorId
					,SecurityElement.Escape(m_strActorName)
					,m_iCloneIndex);

			// SecurityElement.Escape turns markup characters in the name into entities, so a name
			// "a<b" is sent as a&lt;b and the XML stays well formed.
			return m_strService;
		}

		protected override int spliteServicePackage(string _strXmlStream)
		{
			//splite the package.可以使用其它格式解析服务端返回通讯协议
			XmlDocument xmlDoc = new XmlDocument();
			// A null resolver keeps LoadXml from fetching external DTDs or entities that the reply
			// names.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(_strXmlStream);

			// Item(0) is null when the reply has no RESULT element anywhere, and the InnerText
			// access then throws NullReferenceException.
			string strResult = xmlDoc.GetElementsByTagName("RESULT").Item(0).InnerText;
			strResult = strResult.Trim();

			m_xmlDoc = xmlDoc;
			return 1;
		}
	}
}
