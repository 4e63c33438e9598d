/*
 * Asks the server to rename an actor. The request carries the current identity (type, id, name and
 * clone index) alongside a new identity in parallel NEWACTOR_* elements. execute stores both sets
 * in fields, generateServicePackage formats them with both names escaped, and the request is sent
 * synchronously through the ServiceNetRequester singleton before spliteServicePackage receives the
 * reply.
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
	public class MCUpdateEditActorNameService : MCService
	{
		private int m_iActorId=0;
		private int m_iActorType=0;
		private string m_strActorName;
		private int m_iCloneIndex=0;

		//New Name
		private int m_iNewActorId=0;
		private int m_iNewActorType=0;
		private string m_strNewActorName;
		private int m_iNewCloneIndex=0;

		public MCUpdateEditActorNameService()
		{
			m_strServiceType = "MCActorControlService";
			m_strServiceName = "UpdateEditActorName";
			m_enumServiceName = enumService.UPDATE_ACTORNAME;
			m_iCloneIndex = 0;
			// Registers this instance with the MCServiceManager singleton during construction.
			MCServiceManager.getInstance().addMCService(this);

			//format split
			m_strServiceFormat =
			"\r\n"
			+ "\t\t\t<SERVICE>\r\n"
			+ "\t\t\t  <SERVICE_TYPE>{0}</SERVICE_TYPE>\r\n"
			+ "\t\t\t  <SERVICE_NAME>{1}</SERVICE_NAME>\r\n"
			+ "\t\t\t  <SERVICE_PARAS>\r\n"
			+ "\t\t\t      <ACTOR_TYPE>{2}</ACTOR_TYPE>\r\n"
			+ "\t\t\t      <ACTOR_ID>{3}</ACTOR_ID>\r\n"
			+ "\t\t\t      <ACTOR_NAME>{4}</ACTOR_NAME>\r\n"
			+ "\t\t\t      <ACTOR_CLONEINDEX>{5}</ACTOR_CLONEINDEX>\r\n"
			+ "\t\t\t      \r\n"
			+ "\t\t\t      <NEWACTOR_TYPE>{6}</NEWACTOR_TYPE>\r\n"
			+ "\t\t\t      <NEWACTOR_ID>{7}</NEWACTOR_ID>\r\n"
			+ "\t\t\t      <NEWACTOR_NAME>{8}</NEWACTOR_NAME>\r\n"
			+ "\t\t\t      <NEWACTOR_CLONEINDEX>{9}</NEWACTOR_CLONEINDEX>\r\n"
			+ "\t\t\t  </SERVICE_PARAS>\r\n"
			+ "\t\t\t\t\r\n"
			+ "\t\t\t  <RESULT>null</RESULT>\r\n"
			+ "\t\t\t</SERVICE>\r\n"
			+ "            ";
		}

		/// <summary>
		/// Only an id and a name are taken for each identity. The type fields are not assigned
		/// here, so ACTOR_TYPE and NEWACTOR_TYPE carry their initial 0.
		/// </summary>
		public int execute(int _iActorId,string _strActorName,int _iCloneIndex,int _iNewActorId,string _strNewActorName)
		{
			m_iActorId = _iActorId;
			m_strActorName = _strActorName;
			m_iCloneIndex = _iCloneIndex;

			m_iNewActorId = _iNewActorId;
			m_strNewActorName = _strNewActorName;
			// The new clone index is set to 0 on every call, whatever the old one is. For example,
			// execute(3, "a", 2, 4, "b") sends ACTOR_CLONEINDEX 2 and NEWACTOR_CLONEINDEX 0.
			m_iNewCloneIndex = 0;

			String strServicePackage = generateServicePackage();
			String strResult_xmlStream = ServiceNetRequester.getInstance().sendRequest(strServicePackage);

			spliteServicePackage(strResult_xmlStream);

			// Returns 1 whenever sendRequest returns; errors surface only as exceptions.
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
					m_strServiceType,
					m_strServiceName,

					//actor属性
					m_iActorType,
					m_iActorId,
					SecurityElement.Escape(m_strActorName),
					m_iCloneIndex,

					m_iNewActorType,
					m_iNewActorId,
					SecurityElement.Escape(m_strNewActorName),
					m_iNewCloneIndex);

			// Both names pass through SecurityElement.Escape, so a new name such as "x&y" is sent
			// as x&amp;y and the XML stays well formed.
			return m_strService;
		}

		protected override int spliteServicePackage(string _strXmlStream)
		{
			XmlDocument xmlDoc = new XmlDocument();

			m_xmlDoc = xmlDoc;
			return 1;
		}
	}
}
