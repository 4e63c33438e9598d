/*
 * Builds a request asking the actor control service to make a series of clones of an actor, sends
 * it through ServiceNetRequester, and keeps the parsed reply. The request gives horizontal and
 * vertical counts, horizontal and vertical spacing, and an automatic spacing value. execute loads
 * its eight arguments into fields, generateServicePackage writes them into the SERVICE template,
 * and spliteServicePackage loads the reply into the base class's m_xmlDoc.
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
    /// MCSerialCloneActorService一类，用于Soap数据的封装和解包
    /// </summary>
    public class MCSerialCloneActorService : global::MiveNor.MCService.MCService    
    {
        //固有状态参数
        private int m_iActorId;
        /// <summary>
        /// Never assigned in this class, so ACTOR_TYPE is always sent as 0.
        /// </summary>
        private int m_iActorType;
        private string m_strActorName;
        private int m_iCloneIndex;

        //随机状态参数
        private int m_iHCloneNum;//横向克隆数
        /// <summary>
        /// These five values are passed through as given; no check is made for zero or negative
        /// counts or spacings.
        /// </summary>
        private int m_iVCloneNum;//纵向克隆数
        private int m_iHBetInterval;//横向克隆间距
        private int m_iVBetInterval;//纵向克隆间距
        private int m_iAutoInterval;//自动排列间距

        /// <summary>
        /// The instance hands itself to MCServiceManager.getInstance().addMCService during
        /// construction, before the format string is assigned.
        /// </summary>
        public MCSerialCloneActorService()
        {
            m_strServiceType = SERVICE_TYPE.MCActorControlService.ToString();
            m_strServiceName = SERVICE_NAME.SerialCloneActor.ToString();
            this.m_enumServiceName = ServiceList.enumService.SERIALCLONE_ACTOR;
            // Starts at 0, but execute overwrites it before every request.
            m_iCloneIndex = 0;

            //加入服务管理列表
            MCServiceManager.getInstance().addMCService(this);

            // Placeholders run from {0} to {10}. Slots {6} to {10} are horizontal count, vertical
            // count, horizontal spacing, vertical spacing and automatic spacing, matching the
            // argument order in generateServicePackage.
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
				            <HCLONE_NUM>{6}</HCLONE_NUM>
				            <VCLONE_NUM>{7}</VCLONE_NUM>
				            <HBETWEEN_INTERVAL>{8}</HBETWEEN_INTERVAL>
				            <VBETWEEN_INTERVAL>{9}</VBETWEEN_INTERVAL>
				            <AUTO_INTERVAL>{10}</AUTO_INTERVAL>
			            </SERIALCLONE_PROPS>
		            </ACTOR_PROPS>
	            </SERVICE_PARAS>
            	
	            <RESULT></RESULT>	
            </SERVICE>
            ";

        }

        //随机初始化状态参数
        public int execute(int _iActorId, string _strActorName, int _iCloneIndex, int _iHCloneNum, int _iVCloneNum,int _iHBetInterval,int _iVBetInterval, int _iAutoInterval)
        {
            // Every argument is stored before the package is built, because generateServicePackage
            // reads only fields. For example, execute(5, star, 0, 3, 2, 40, 30, 0) sends
            // HCLONE_NUM 3, VCLONE_NUM 2, HBETWEEN_INTERVAL 40 and VBETWEEN_INTERVAL 30. Returns 1
            // regardless of the reply.
            this.m_iActorId = _iActorId;
            this.m_strActorName = _strActorName;
            this.m_iCloneIndex = _iCloneIndex;
            this.m_iHCloneNum = _iHCloneNum;
            this.m_iVCloneNum = _iVCloneNum;
            this.m_iHBetInterval = _iHBetInterval;
            this.m_iVBetInterval = _iVBetInterval;
            this.m_iAutoInterval = _iAutoInterval;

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
            // Only the actor name is escaped, so a name containing < or & is sent as entity text;
            // all other slots are ints.
            m_strService = string.Format(m_strServiceFormat, this.m_strServiceType, this.m_strServiceName,
                this.m_iActorType, this.m_iActorId, SecurityElement.Escape(this.m_strActorName), this.m_iCloneIndex,
                this.m_iHCloneNum, this.m_iVCloneNum,this.m_iHBetInterval,this.m_iVBetInterval,this.m_iAutoInterval);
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
            xmlDoc.XmlResolver = null;
            // LoadXml throws on malformed text. A reply without a RESULT element throws on the
            // lookup below, before m_xmlDoc is replaced.
            xmlDoc.LoadXml(_strXmlStream);

            // GetElementsByTagName === .GetElementsByTagName("RESULT")[0]
            string strResult = xmlDoc.GetElementsByTagName("RESULT").Item(0).InnerText;
            strResult = strResult.Trim();

            // The whole reply is kept in the base class's m_xmlDoc for later reading.
            m_xmlDoc = xmlDoc;

            return 1;
        }

    }
}
