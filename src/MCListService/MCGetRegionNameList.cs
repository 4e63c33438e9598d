/*
 * Asks the actor control service for the list of region names and returns them as strings. execute
 * builds a fixed request from the SERVICE template and sends it through ServiceNetRequester.
 * spliteServicePackage then splits the REGION_NAMELIST text of the reply on | into m_lsRegionName,
 * which execute returns.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using MiveNor.MCService;
using Common.Net;
using System.Linq;



using SyleTec.MiveNor;


namespace SyleTec.MiveNor.MCListService
{
    /// <summary>
    /// 获悉当前区域列表类
    /// </summary>
    public class MCGetRegionNameList : global::MiveNor.MCService.MCService    
    {
        /// <summary>
        /// 获取的区域名集合
        /// </summary>
        public List<string> LsRegionName 
        {
            get { return m_lsRegionName; }
            set { m_lsRegionName = value; }
        }
        /// <summary>
        /// execute returns this same list object every time, and each reply clears and refills it.
        /// A list a caller kept from an earlier call therefore changes with the next call.
        /// </summary>
        private List<string> m_lsRegionName = new List<string>();

        
        /// <summary>
        /// The instance hands itself to MCServiceManager.getInstance().addMCService during
        /// construction.
        /// </summary>
        public MCGetRegionNameList()
        {
            // Type and name are literal strings here rather than coming from the SERVICE_TYPE and
            // SERVICE_NAME enums.
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetRegionNameList";
            this.m_enumServiceName = ServiceList.enumService.GET_REGIONNAMELIST;

            MCServiceManager.getInstance().addMCService(this);

            // The request has only two placeholders; REGION_NAMELIST is sent holding the literal
            // text null.
            m_strServiceFormat = @"
            <SERVICE>
	            <SERVICE_TYPE>{0}</SERVICE_TYPE>
	            <SERVICE_NAME>{1}</SERVICE_NAME>

	            <SERVICE_PARAS>
		            <REGION_NAMELIST>
			            null
		            </REGION_NAMELIST>
	            </SERVICE_PARAS>
            	
	            <RESULT></RESULT>	
            </SERVICE>
            ";
        }

        public List<string> execute()
        {
            //下层类，序列化，通过socket连接发送，答复处理 
            string strService = this.generateServicePackage();
            string strResult = ServiceNetRequester.getInstance().sendRequest(strService);
            this.spliteServicePackage(strResult);

            return m_lsRegionName;
        }
        
        /// <summary>
        /// 服务包生成方法，参考mc_app_generator.py 用C#来写==>生成xml service_package.xml
        /// 基类中发送前生成，发送后调用解析
        /// 1.请求，2.
        /// </summary>
        /// <returns></returns>
        protected override String generateServicePackage()
        {
            m_strService = string.Format(m_strServiceFormat, this.m_strServiceType, this.m_strServiceName);
            return m_strService;
        }

        /// <summary>
        /// 对应服务端的answer（没有request，这个只是基类的抽象方法的具体实现）
        /// </summary>
        /// <param name="_strXmlStream"></param>
        /// <returns></returns>
        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);

            // The whole text is trimmed but single entries are not. A|B|C gives three names; A | B
            // gives A with a trailing space and B with a leading one; an empty element gives one
            // empty string. A missing REGION_NAMELIST element makes this line throw.
            string strRegionName = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/REGION_NAMELIST").InnerText.Trim();
            this.m_lsRegionName.Clear();
            this.m_lsRegionName.AddRange(strRegionName.Split('|'));
            return 1;
        }
    }
}
