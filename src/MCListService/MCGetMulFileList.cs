/*
 * Sends a file path expression and returns the list of paths in the reply, split from the
 * comma-separated text of FILEPATH_LIST. execute stores the expression, generateServicePackage
 * formats it into FILEPATH_EXPRESS, and the ServiceNetRequester singleton carries the request.
 * spliteServicePackage assigns a new list on each call.
 */
using System;
using System.Security;
using System.Xml;
using System.Linq;
using System.Collections.Generic;
using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;
using Common.Net;


namespace SyleTec.MiveNor.MCListService
{
	public class MCGetMulFileList:MCService
	{
		/// <summary>
		/// Only execute sets this and only generateServicePackage reads it, so it must be set
		/// before a package is built.
		/// </summary>
		private string m_strFilePathExpress;
		private List<string> m_lsMulFile = new List<string> ();  

		/// <summary>
		/// The parameterless base constructor runs implicitly before these assignments.
		/// </summary>
		public MCGetMulFileList() {
			this.m_strServiceType = "MCActorControlService";
			this.m_strServiceName = "GetMulFileList";
			this.m_enumServiceName = enumService.GET_MULFILELIST;
			MCServiceManager.getInstance().addMCService(this);
			this.m_strServiceFormat = @"
			<SERVICE>
			  <SERVICE_TYPE>{0}</SERVICE_TYPE>
			  <SERVICE_NAME>{1}</SERVICE_NAME>
			
			  <SERVICE_PARAS>
			  	<FILEPATH_EXPRESS>{2}</FILEPATH_EXPRESS>
			    <FILEPATH_LIST>
			    	null
			    </FILEPATH_LIST>
			  </SERVICE_PARAS>
				
			  <RESULT></RESULT>	
			</SERVICE>
            ";
		}

		/// <summary>
		/// The expression is escaped into the XML, so characters such as '&amp;' or '&lt;' are sent
		/// as text.
		/// </summary>
		public List<string> execute(string _strFilePathExpress)
		{
			m_strFilePathExpress = _strFilePathExpress;
            String strServicePackage = generateServicePackage();
            String strReturnServicePackage = ServiceNetRequester.getInstance().sendRequest(strServicePackage);
            spliteServicePackage(strReturnServicePackage);
			return m_lsMulFile;
		}

		protected override String generateServicePackage()
		{
			m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName,
				SecurityElement.Escape(m_strFilePathExpress));
			return m_strService;
		}

		protected override int spliteServicePackage(String _strXmlStream)
		{
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);
            // A missing FILEPATH_LIST element throws NullReferenceException. An empty one gives a
            // list with one empty string.
            String strLsMulFile =
                xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/FILEPATH_LIST").InnerText.Trim();

            // Paths containing commas get split apart; whitespace around the list is trimmed off.
            m_lsMulFile = strLsMulFile.Split(',').ToList();

			return 1;
		}
	}
}
