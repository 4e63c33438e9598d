/*
 * Builds a request asking the actor control service to clone an actor along a path, sends it
 * through ServiceNetRequester, and keeps the parsed reply. execute copies the actor and path
 * arguments into fields, generateServicePackage fills the SERVICE template from them, and
 * spliteServicePackage loads the reply and stores the document in the base class's m_xmlDoc. The
 * request has no SERVICE_STATE element.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Security;
using MiveNor.MCService;
using Common.Net;

namespace SyleTec.MiveNor.MCActorControlService
{
    /// <summary>
    /// MCPathCloneActorService一类，用于Soap数据的封装和解包
    /// </summary>
    public class MCPathCloneActorService : global::MiveNor.MCService.MCService
    {   
        /// <summary>
        /// 状态参数
        /// </summary>
        private int m_iActorId;
        /// <summary>
        /// Never assigned in this class, so ACTOR_TYPE is always sent as 0.
        /// </summary>
        private int m_iActorType;
        private string m_strActorName;
        private int m_iCloneIndex;

        //路径ID
        private int m_iPathId;
        private string m_strPathName;

        private int m_iCloneNum;

        /// <summary>
        /// The instance hands itself to MCServiceManager.getInstance().addMCService during
        /// construction, before the format string is assigned.
        /// </summary>
        public MCPathCloneActorService()
        {
            m_strServiceType = SERVICE_TYPE.MCActorControlService.ToString();
            m_strServiceName = SERVICE_NAME.PathCloneActor.ToString();
            this.m_enumServiceName = ServiceList.enumService.PATHCLONE_ACTOR;
            // Starts at 0, but execute overwrites it before every request.
            m_iCloneIndex = 0;

            //加入服务管理列表
            MCServiceManager.getInstance().addMCService(this);

            // Placeholders {2} to {5} fill BASE_PROPS and {6} to {8} fill path id, path name and
            // clone count. The arguments in generateServicePackage must follow this numbering. The
            // path settings sit in an element named SERIALCLONE_PROPS.
            m_strServiceFormat = @"
            <SERVICE>
	            <SERVICE_TYPE>{0}</SERVICE_TYPE>
	            <SERVICE_NAME>{1}</SERVICE_NAME>

	            <SERVICE_PARAS>
		            <ACTOR_PROPS>
			            <BASE_PROPS>
			              <ACTOR_TYPE>{2}</ACTOR_TYPE>
				            <ACTOR_ID>{3}</ACTOR_ID>
				            <ACTOR_NAME>{4}</ACTOR_NAME>
				            <ACTOR_CLONEINDEX>{5}</ACTOR_CLONEINDEX>
			            </BASE_PROPS>
            			
			            <SERIALCLONE_PROPS>
				            <PATH_ID>{6}</PATH_ID>
				            <PATH_NAME>{7}</PATH_NAME>
				            <CLONE_NUM>{8}</CLONE_NUM>
			            </SERIALCLONE_PROPS>
		            </ACTOR_PROPS>
	            </SERVICE_PARAS>
            	
	            <RESULT></RESULT>	
            </SERVICE>
            ";
        }

        //随机初始化状态参数
        public int execute(int _iActorId, string _strActorName, int _iCloneIndex, int _iPathId, string _strPathName,int _iCloneNum)
        {
            // All six arguments are stored before building, because generateServicePackage reads
            // only fields. Returns 1 whatever the reply says.
            this.m_iActorId = _iActorId;
            this.m_strActorName = _strActorName;
            this.m_iCloneIndex = _iCloneIndex;

            this.m_iPathId = _iPathId;
            this.m_strPathName = _strPathName;
            this.m_iCloneNum = _iCloneNum;

            //下层类，序列化，通过socket连接发送，答复处理 
            string strService = this.generateServicePackage();
            string strResult = ServiceNetRequester.getInstance().sendRequest(strService);
            this.spliteServicePackage(strResult);

            return 1;
        } 

        /// <summary>
        /// 服务包生成方法，参考mc_app_generator.py 用C#来写==>生成xml service_package.xml
        /// 基类中发送前生成，发送后调用解析
        /// 1.请求，2.
        /// </summary>
        /// <returns></returns>
        protected override String generateServicePackage()
        {
            // Actor and path names are escaped for XML, so a&b becomes a&amp;b; the integer values
            // need no escaping.
            m_strService = string.Format(m_strServiceFormat, this.m_strServiceType, this.m_strServiceName,
                this.m_iActorType, this.m_iActorId, SecurityElement.Escape(this.m_strActorName), this.m_iCloneIndex,
                this.m_iPathId, SecurityElement.Escape(this.m_strPathName), this.m_iCloneNum);
            return m_strService;
        }
        
        /// <summary>
        /// 对应服务端的answer（没有request，这个只是基类的抽象方法的具体实现）
        /// </summary>
        /// <param name="_strXmlStream"></param>
        /// <returns></returns>
        protected override int spliteServicePackage(string _strXmlStream)
        {
            //解析XML:参考MCNewActorService.cs
     
            XmlDocument xmlDoc = new XmlDocument();
            // Clearing XmlResolver stops the parser from loading external resources named in the
            // reply.
            xmlDoc.XmlResolver = null;
            // LoadXml throws on text that is not well-formed XML. If the reply has no RESULT
            // element, Item(0) is null and the next line throws.
            xmlDoc.LoadXml(_strXmlStream);

            // GetElementsByTagName === .GetElementsByTagName("RESULT")[0]
            string strResult = xmlDoc.GetElementsByTagName("RESULT").Item(0).InnerText;
            strResult = strResult.Trim();

            // The whole parsed reply is kept in the base class's m_xmlDoc, so elements beyond
            // RESULT can still be read.
            m_xmlDoc = xmlDoc;

            return 1;
        } 
    } 
}
