/*
 * Sends a temp file path to the server and returns the actor names it reports as conflicting.
 * execute stores the path, and generateServicePackage escapes it into TEMPFILE_PATH.
 * spliteServicePackage then splits the reply's CONFLICTACTOR_NAME text on the pipe character into
 * a new list, which both execute and CONFLICTNAME return.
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
    public class MCCheckMCDConflictService : global::MiveNor.MCService.MCService
    {
        string m_strTempFilePath;
        /// <summary>
        /// Returns the list from the most recent reply; before any call it is an empty list.
        /// </summary>
        public List<string> CONFLICTNAME
        {
            get { return m_lsConflictName; }
        }
        List<string> m_lsConflictName = new List<string>();

        public MCCheckMCDConflictService()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "CheckMCDConflict";
            m_enumServiceName = SyleTec.MiveNor.ServiceList.enumService.CHECK_MCDCONFLICT;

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

            // A new list replaces the previous one, so a list a caller kept stays as it was.
            m_lsConflictName = new List<string>();

            // Split keeps empty pieces. A reply of a|b gives two names, an empty text gives a list
            // with one empty string, and a text of null gives the single entry null. So after a
            // reply the list always has at least one entry.
            m_lsConflictName = strConflict.Split('|').ToList();
            
            m_xmlDoc = xmlDoc;

            return 1;
        }
    }
}
