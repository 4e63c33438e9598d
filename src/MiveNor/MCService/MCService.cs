/*
 * Holds the shared state of a request/response service: a subclass fills in the format, type and
 * name, generateServicePackage builds m_strService, and spliteServicePackage parses the reply text
 * and returns an Int32 code.
 */
using System;
using System.Xml;

namespace MiveNor.MCService
{
    public abstract class MCService
    {
        public SyleTec.MiveNor.ServiceList.enumService EnumServiceName
        {
            get { return m_enumServiceName; }
            set { m_enumServiceName = value; }
        }
        protected XmlDocument m_xmlDoc;
        protected SyleTec.MiveNor.ServiceList.enumService m_enumServiceName;
        protected String m_strServiceType;
        protected String m_strServiceName;
        protected String m_strServiceState;
        protected String m_strServiceFormat;
        protected String m_strService;

        protected abstract String generateServicePackage();
        protected abstract Int32 spliteServicePackage(String _strXmlStream);
    }
}
