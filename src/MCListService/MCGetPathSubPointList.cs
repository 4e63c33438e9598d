/*
 * Asks the server for the sub points of a named path and turns the reply into a list of Point
 * values. execute stores the path name, and generateServicePackage puts it into the request
 * template. The request goes out through ServiceNetRequester, and spliteServicePackage rebuilds
 * m_lsSubPoint from the reply's SUBPOINT_LIST text. The constructor registers the instance with
 * MCServiceManager under GET_PATHSUBPOINTLIST.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Security;

using Common.Net;
using MiveNor;
using MiveNor.MCService;

using SyleTec.MiveNor.ServiceList;


namespace SyleTec.MiveNor.MCListService
{
    public class MCGetPathSubPointList : global::MiveNor.MCService.MCService
    {
        /// <summary>
        /// Every parse clears and refills this same list instance. A list returned by execute
        /// therefore changes on the next call, unless LsSubPoint has been given a new list.
        /// </summary>
        private List<Point> m_lsSubPoint = new List<Point>();
        public List<Point> LsSubPoint
        {
            set { m_lsSubPoint = value; }
            get { return m_lsSubPoint; }
        }

        private string m_strPathName;

        public MCGetPathSubPointList()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetPathSubPointList";
            m_enumServiceName = ServiceList.enumService.GET_PATHSUBPOINTLIST;
            MCServiceManager.getInstance().addMCService(this);

            // SUBPOINT_LIST is sent as the text null; only {2}, the path name, changes per
            // request.
            m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>

              <SERVICE_PARAS>
                <PATH_NAME>{2}</PATH_NAME>
				<SUBPOINT_LIST>
                 null
                </SUBPOINT_LIST>
              </SERVICE_PARAS>
            	
              <RESULT></RESULT>	
            </SERVICE>
            ";

        }

        #region 客户端功能函数，向服务器发送GET_PATHSUBPOINTLIST服务，获取路径的子点列表
        /// <summary>
        /// Returns LsSubPoint itself rather than a copy; parse errors throw out of this method.
        /// </summary>
        public List<Point> execute(string _strPathName)
        {
            m_strPathName = _strPathName;

            String servicePackage = generateServicePackage();

            String result = ServiceNetRequester.getInstance().sendRequest(servicePackage);

            spliteServicePackage(result);

            return LsSubPoint;
        }
        #endregion

        #region 构造服务
        protected override string generateServicePackage()
        {
            // The path name is inserted escaped into the XML.
            m_strService = string.Format(this.m_strServiceFormat, m_strServiceType, m_strServiceName,SecurityElement.Escape(m_strPathName));
            return m_strService;

        }
        #endregion

        #region 解析数据
        protected override int spliteServicePackage(string _strXmlStream)
        {
            //读取XML流
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);
            // The path is relative to the document, so the reply's root must be SERVICE. A missing
            // element makes SelectSingleNode return null, and reading InnerText then throws.
            string strListXML = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/SUBPOINT_LIST").InnerText;

            //解析
            m_lsSubPoint.Clear();

            // Expected format is "x,y|x,y", e.g. "10,20|30,40" gives (10,20) and (30,40); empty text
            // (a path with no sub points) gives none. "null" text or a pair without a comma throws
            // during parsing.
            List<string>lsSubPointText = strListXML.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();

            // The list was cleared before the split, so a throw partway through leaves the pairs
            // parsed before it in the list.
            for (int i = 0; i < lsSubPointText.Count; i++)
            {
                string strSubPoint = lsSubPointText[i];
                List<string> lsCoordinate = strSubPoint.Split(',').ToList<string>();
                // Parts after the second comma are ignored, e.g. "1,2,3" gives (1,2). int.Parse
                // accepts spaces around a number, so "1, 2" also works.
                int x = int.Parse(lsCoordinate[0]);
                int y = int.Parse(lsCoordinate[1]);

                Point p = new Point(x, y);
                m_lsSubPoint.Add(p);
            }

            return 1;
        }
        #endregion
    }
}
