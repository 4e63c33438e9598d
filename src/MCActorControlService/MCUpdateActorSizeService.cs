/*
 * Sends one actor's type, identity, position and size to the server as a single XML request.
 * execute copies its eight arguments into fields, and generateServicePackage formats them into
 * m_strServiceFormat with the actor name escaped. The text is sent synchronously through the
 * ServiceNetRequester singleton, and spliteServicePackage is called with whatever comes back.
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
	public class MCUpdateActorSizeService : MCService
	{
		private int m_iActorId=0;
		private int m_iActorType=0;
		private string m_strActorName;
		private int m_iCloneIndex=0;
		private int m_iActorLeft=0;
		private int m_iActorTop=0;
		private int m_iActorWidth=0;
		private int m_iActorHeight=0;

		private string m_strResult;

		public MCUpdateActorSizeService()
		{
			m_strServiceType = "MCActorControlService";
			m_strServiceName = "UpdateActorSize";
			m_enumServiceName = enumService.UPDATE_ACTORSIZE;

			// Registers the instance with the MCServiceManager singleton during construction.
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
			+ "\t\t\t      <ACTOR_LEFT>{6}</ACTOR_LEFT>\r\n"
			+ "\t\t\t      <ACTOR_TOP>{7}</ACTOR_TOP>\r\n"
			+ "\t\t\t      <ACTOR_WIDTH>{8}</ACTOR_WIDTH>\r\n"
			+ "\t\t\t      <ACTOR_HEIGHT>{9}</ACTOR_HEIGHT>\r\n"
			+ "\t\t\t  </SERVICE_PARAS>\r\n"
			+ "\t\t\t\t\r\n"
			+ "\t\t\t  <RESULT>null</RESULT>\r\n"
			+ "\t\t\t</SERVICE>\r\n"
			+ "            ";
		}

		/// <summary>
		/// Arguments map in order onto ACTOR_TYPE, ACTOR_ID, ACTOR_NAME, ACTOR_CLONEINDEX,
		/// ACTOR_LEFT, ACTOR_TOP, ACTOR_WIDTH and ACTOR_HEIGHT. For example, execute(1, 7, "btn",
		/// 0, 10, 20, 100, 30) sends left 10, top 20, width 100 and height 30.
		/// </summary>
		public int execute(int _iActorType,int _iActorId
				,string _strActorName,int _iCloneIndex
				,int _iActorLeft,int _iActorTop
				,int _iActorWidth,int _iActorHeight)
		{
			m_iActorType = _iActorType;
			m_iActorId = _iActorId;
			m_strActorName = _strActorName;
			m_iCloneIndex = _iCloneIndex;
			m_iActorLeft = _iActorLeft;
			m_iActorTop = _iActorTop;
			m_iActorWidth = _iActorWidth;
			m_iActorHeight = _iActorHeight;

			// The fields are filled first because generateServicePackage reads only fields, not
			// the arguments.
			String strServicePackage = generateServicePackage();
			String strResult_xmlStream = ServiceNetRequester.getInstance().sendRequest(strServicePackage);

			spliteServicePackage(strResult_xmlStream);

			// 1 is returned whenever sendRequest returns; any failure surfaces only as an
			// exception.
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
					m_iActorLeft,
					m_iActorTop,
					m_iActorWidth,
					m_iActorHeight);

			// The request's RESULT element holds the literal text null. SecurityElement.Escape
			// turns characters like & or < in the name into entities, so the element structure
			// stays intact.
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
