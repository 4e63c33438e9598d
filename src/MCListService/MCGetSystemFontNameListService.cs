/*
 * Asks the actor control service for the system font names and returns them as a list of strings.
 * execute clears the list and sends a fixed request, built by generateServicePackage, through
 * ServiceNetRequester. spliteServicePackage then fills the list with one entry per child of
 * FONT_LIST in the reply.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using MiveNor.MCService;
using Common.Net;

using SyleTec.MiveNor;

namespace SyleTec.MiveNor.MCListService
{
    /// <summary>
    /// MCGetSystemFontNameListService一类，用于Soap数据的封装和解包
    /// </summary>
    public class MCGetSystemFontNameListService : global::MiveNor.MCService.MCService    
    {
    

        //初步使用强类型化的Set和Get，如果需要可以再引入长变字符数组来支持
        public List<string> LsFontName
        {
            // Read-only view of the same list object that execute returns; its contents change on
            // every call.
            get { return m_lsFontName; }
        }
        private List<string> m_lsFontName = new List<string>();
                           

        /// <summary>
        /// The instance hands itself to MCServiceManager.getInstance().addMCService during
        /// construction.
        /// </summary>
        public MCGetSystemFontNameListService()
        {
            m_strServiceType = SERVICE_TYPE.MCActorControlService.ToString();
            m_strServiceName = SERVICE_NAME.GetSystemFontNameList.ToString();
            this.m_enumServiceName = ServiceList.enumService.GET_SYSTEMFONTLIST;

            //加入服务管理列表
            MCServiceManager.getInstance().addMCService(this);

            // Only type and name are filled in; the request carries one FONT_NAME holding the text
            // null.
            m_strServiceFormat = @"
            <SERVICE>
                <SERVICE_TYPE>{0}</SERVICE_TYPE>
                <SERVICE_NAME>{1}</SERVICE_NAME>
                <SERVICE_PARAS>
                <FONT_LIST>
                    <FONT_NAME>null</FONT_NAME>
                </FONT_LIST>
                </SERVICE_PARAS>
                <RESULT></RESULT>	
            </SERVICE>
            ";
        }

        public List<string> execute()
        {
            //下层类，序列化，通过socket连接发送，答复处理 
            m_lsFontName.Clear();
            // The list is cleared before sending. If the request or parsing throws, callers see an
            // empty or partial list rather than the previous fonts.
            string strService = this.generateServicePackage();
            string strResult = ServiceNetRequester.getInstance().sendRequest(strService);
            this.spliteServicePackage(strResult);

            return m_lsFontName;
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
                       
            // XmlDocument drops whitespace-only text by default, so the children here are normally
            // the FONT_NAME elements; any other child node also becomes an entry. A missing
            // FONT_LIST element makes this line throw.
            XmlNodeList fontList = xmlDoc.SelectSingleNode("SERVICE/SERVICE_PARAS/FONT_LIST").ChildNodes; 

            m_lsFontName.Clear();

            for (int i = 0; i < fontList.Count; i++)
            {
                // Only trailing whitespace is removed, so two spaces then Arial then two spaces
                // becomes two spaces then Arial. Duplicates and empty names are kept.
                string comboBoxFont = fontList[i].InnerText.TrimEnd();
                m_lsFontName.Add(comboBoxFont);
            }

            return 1;
        }
    }
}
