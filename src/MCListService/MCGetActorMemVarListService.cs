/*
 * Requests the member variable list from the service and returns it as strings. execute builds a
 * request from the service type and name and sends it through the network requester.
 * spliteServicePackage then splits the trimmed MEMVAR_LIST text of the reply on commas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;
using Common.Net;
using System.Xml;

namespace SyleTec.MiveNor.MCListService
{
    public class MCGetActorMemVarListService :MCService
    {
        private List<string> m_lsMemVar = new List<string>();

        public MCGetActorMemVarListService() : base()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetActorMemVarListService";
            m_enumServiceName = enumService.GET_ACTORMEMVARLIST;
            MCServiceManager.getInstance().addMCService(this);
            m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>

              <SERVICE_PARAS>
                <MEMVAR_LIST>
    	            null
                </MEMVAR_LIST>
              </SERVICE_PARAS>
            	
              <RESULT></RESULT>	
            </SERVICE>
            ";
        }

        public List<string> execute()
        {
            //生成服务请求
            string strRequest = generateServicePackage();

            //发送服务请求
            string strResult = ServiceNetRequester.getInstance().sendRequest(strRequest);

            //处理服务响应
            //(服务响应，分解成需要的数据)
            spliteServicePackage(strResult);
            return m_lsMemVar;
        }

        protected override string generateServicePackage()
        {

            //生成服务体报文
            m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName);

            //返回
            return m_strService;
        }

        protected override int spliteServicePackage(string _strXmlStream)
        {
            XmlDocument doc = new XmlDocument();
            // Each reply replaces m_lsMemVar with a new list, so a list returned earlier keeps its
            // old contents. Because only the whole text is trimmed, "a, b" yields "a" and " b".
            // Empty text yields a single empty string, and the text "null" yields one "null"
            // entry.
            doc.LoadXml(_strXmlStream);

            // The element's surrounding whitespace and newlines are trimmed off.
            string strResult = doc.SelectSingleNode("SERVICE/SERVICE_PARAS/MEMVAR_LIST").InnerText.Trim();

            //获取记忆变量列表
            m_lsMemVar = strResult.Split(',').ToList();
            return 1;
        }
    }
}
