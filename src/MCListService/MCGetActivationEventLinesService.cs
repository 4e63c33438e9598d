/*
 * Requests the activation event lines from the service and turns each line in the reply into an
 * ActivationEventLine of two integer points. execute builds the request, sends it through the
 * ServiceNetRequester singleton, parses the reply, and returns the shared m_lsLines list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;
using Common.Net;

namespace SyleTec.MiveNor.MCListService
{
    /// <summary>
    /// 该类用来支持获取活动激活事件的直线列表
    /// </summary>
    public class MCGetActivationEventLinesService : MCService
    {
        /// <summary>
        /// The same list instance is cleared and refilled by every execute, so a reference returned
        /// earlier changes along with it.
        /// </summary>
        private List<ActivationEventLine> m_lsLines = new List<ActivationEventLine>();
        
        public MCGetActivationEventLinesService() : base()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetActivationEventLinesService";
            m_enumServiceName = enumService.GET_ACTIVATIONEVENTLINES;
            MCServiceManager.getInstance().addMCService(this);

            // The LINE and ITEM contents are fixed text in the request, and only {0} and {1} are
            // filled.
            m_strServiceFormat = @"
			<SERVICE>
			  <SERVICE_TYPE>{0}</SERVICE_TYPE>
			  <SERVICE_NAME>{1}</SERVICE_NAME>
			
			  <SERVICE_PARAS>
			      <LINE>
			      <ITEM>x1,y1</ITEM>
			      <ITEM>x2,y2</ITEM>
			      </LINE>
			  </SERVICE_PARAS>
				
			  <RESULT></RESULT>	
			</SERVICE>
            ";

        }


        /// <summary>
        /// 获得列表
        /// </summary>
        public List<ActivationEventLine> execute()
        {

            string strRequest = generateServicePackage();
            string strResult = ServiceNetRequester.getInstance().sendRequest(strRequest);
            spliteServicePackage(strResult);

            return m_lsLines;
        }

        /// <summary>
        /// 生成服务请求接口报文
        /// </summary>
        /// <returns>服务请求接口报文</returns>
        protected override string generateServicePackage()
        {
            //生成服务体报文
            m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName);

            return m_strService;
        }



        /// <summary>
        /// 分解服务请求过程报文
        /// </summary>
        /// <param name="_strXmlStream">服务请求过程报文</param>
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(_strXmlStream);

            //获取所有直线数据
            XmlNodeList lines = doc.SelectSingleNode("SERVICE/SERVICE_PARAS").ChildNodes;

            m_lsLines.Clear();
            // Each child of SERVICE_PARAS is treated as one line. If SERVICE_PARAS is missing,
            // SelectSingleNode returns null and reading ChildNodes throws NullReferenceException.
            foreach (XmlNode line in lines)
            {

                // The first ITEM gives the first point and its next sibling gives the second, so
                // items "10,20" and "30,40" set the line to (10,20) and (30,40). int.Parse throws
                // FormatException when a coordinate is not an integer.
                XmlNode CenterPointNode = line.SelectSingleNode("ITEM");
                string strPoint = CenterPointNode.InnerText;
                List<string> lsCenterCoordinate = strPoint.Split(',').ToList();

                int iCenterX = int.Parse(lsCenterCoordinate[0]);
                int iCenterY = int.Parse(lsCenterCoordinate[1]);

                XmlNode ConnectPointNode = CenterPointNode.NextSibling;
                string strConnectCoordinate = ConnectPointNode.InnerText;
                List<string> lsConnectCoordinate = strConnectCoordinate.Split(',').ToList();

                int iActorX = int.Parse(lsConnectCoordinate[0]);
                int iActorY =int.Parse(lsConnectCoordinate[1]);


                ActivationEventLine eventLine = new ActivationEventLine();
                eventLine.Set(iCenterX,iCenterY,iActorX,iActorY);

                m_lsLines.Add(eventLine);
            }

            return 1;
        }
    }
}
