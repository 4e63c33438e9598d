/*
 * Sends a temp file path to the server under the service name MCCheckTempConflict and returns the
 * actor names the reply lists as conflicting. execute stores the path, generateServicePackage
 * escapes it into TEMPFILE_PATH, and the shared requester sends it. spliteServicePackage then
 * turns the CONFLICTACTOR_NAME text into a fresh list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Security;

using SyleTec.MiveNor.ServiceList;
using Common.Net;
using MiveNor.MCService;

namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCCheckTempConflict : global::MiveNor.MCService.MCService
    {
        string m_strTempFilePath;
        /// <summary>
        /// Gives the list built from the latest reply, or an empty list before the first call.
        /// </summary>
        public List<string> CONFLICTNAME
        {
            get { return m_lsConflictName; }
        }
        List<string> m_lsConflictName = new List<string>();

        public MCCheckTempConflict()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "MCCheckTempConflict";
            m_enumServiceName = SyleTec.MiveNor.ServiceList.enumService.CHECK_TEMPCONFLICT;

            MCServiceManager.getInstance().addMCService(this);
            m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>
              <SERVICE_PARAS>
              	<TEMPFILE_PATH>{2}</TEMPFILE_PATH>
                <CONFLICTACTOR_NAME>null</CONFLICTACTOR_NAME>
              </SERVICE_PARAS>
            	
              <RESULT>null</RESULT>
              <INFO>null</INFO>
            </SERVICE>
            ";
        }

        public List<string> execute(string _strTempFilePath)
        {
            m_strTempFilePath = _strTempFilePath;

            string strService = generateServicePackage();
            string strReturn = ServiceNetRequester.getInstance().sendRequest(strService);

            spliteServicePackage(strReturn);

            return m_lsConflictName;
        }

        protected override string generateServicePackage()
        {
            m_strService = string.Format(m_strServiceFormat,
                m_strServiceType,
                m_strServiceName,
                SecurityElement.Escape(m_strTempFilePath));

            return m_strService;
        }

        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);

            string strConflict = xmlDoc.GetElementsByTagName("CONFLICTACTOR_NAME").Item(0).InnerText;

            // A new list replaces the old one, so a list a caller kept stays as it was.
            m_lsConflictName = new List<string>();

            // Splitting on the pipe character keeps empty entries. A text x||y gives three names
            // with an empty middle one, and an empty text gives one empty string, so callers that
            // need real names must skip blanks themselves.
            m_lsConflictName = strConflict.Split('|').ToList();

            m_xmlDoc = xmlDoc;

            return 1;
        }
    }
}
