/*
 * Builds a request that updates the animation sequence of one actor or one of its clones, sends it
 * through ServiceNetRequester, and checks the RESULT text of the reply. execute stores the actor
 * and sequence arguments, and generateServicePackage writes them into the SERVICE template.
 * spliteServicePackage loads the reply, keeps the trimmed RESULT in m_strResult and the document
 * in m_xmlDoc. execute then compares that result with 1.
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
    /// MCUpdateActorAnimaSeqService一类，用于Soap数据的封装和解包
    /// </summary>
    public class MCUpdateActorAnimaSeqService : global::MiveNor.MCService.MCService    
    {
        //固有状态参数
        private int m_iActorId;
        /// <summary>
        /// Never assigned in this class, so ACTOR_TYPE is always sent as 0.
        /// </summary>
        private int m_iActorType;
        private string m_strActorName;
        private int m_iCloneIndex;

        //回复参数
        private string m_strResult;

        /// <summary>
        /// Sequence name, frame sequence text and frame rate become ANIMASEQUENCE_NAME,
        /// FRAME_SEQUENCE and FRAME_RATE. The frame sequence is passed through as one string,
        /// escaped but not otherwise checked.
        /// </summary>
        private string m_strAnimaSeqName;
        private string m_strFrameSeq;
        private int m_iFrameRate;

        /// <summary>
        /// The instance hands itself to MCServiceManager.getInstance().addMCService during
        /// construction, before the format string is assigned.
        /// </summary>
        public MCUpdateActorAnimaSeqService()
        {
            m_strServiceType = SERVICE_TYPE.MCActorControlService.ToString();
            m_strServiceName = SERVICE_NAME.UpdateActorAnimationSequence.ToString();
            this.m_enumServiceName = ServiceList.enumService.UPDATE_ACTORANIMATIONSEQ;
            // Starts at 0, but execute overwrites it before every request.
            m_iCloneIndex = 0;

            //加入服务管理列表
            MCServiceManager.getInstance().addMCService(this);

            // Placeholder {7} is the frame sequence and {8} the frame rate, the reverse of their
            // order in execute's parameters.
            m_strServiceFormat = @"
            <SERVICE>
              <SERVICE_TYPE>{0}</SERVICE_TYPE>
              <SERVICE_NAME>{1}</SERVICE_NAME>
              <SERVICE_PARAS>
                <ACTOR_PROPS>
                  <ACTOR_TYPE>{2}</ACTOR_TYPE>
                  <ACTOR_ID>{3}</ACTOR_ID>
                  <ACTOR_NAME>{4}</ACTOR_NAME>
                  <ACTOR_CLONEINDEX>{5}</ACTOR_CLONEINDEX>
                </ACTOR_PROPS>

                <UPDATEANIMASEQUENCE_PROPS>
                  <ANIMASEQUENCE_NAME>{6}</ANIMASEQUENCE_NAME>
                  <FRAME_SEQUENCE>{7}</FRAME_SEQUENCE>
                  <FRAME_RATE>{8}</FRAME_RATE>
                </UPDATEANIMASEQUENCE_PROPS>
              </SERVICE_PARAS>
            	
              <RESULT>null</RESULT>
            </SERVICE>
            ";
        }

        /// <summary>
        /// 形参定义格式：一种是非基本类型，一种是基本类型，还有一种是菜单栏上工具栏的类（通过传引用方式来转换）
        /// </summary>
        /// <param name="_iActorId"></param>
        /// <param name="_strActorName"></param>
        /// <param name="_iCloneIndex"></param>
        /// <param name="_strAnimaSeqName"></param>
        /// <param name="_iFrameRate"></param>
        /// <param name="_strAnimaSeq"></param>
        public int execute(int _iActorId, string _strActorName, int _iCloneIndex, string _strAnimaSeqName, int _iFrameRate, string _strAnimaSeq)
        {
            // Arguments are stored before building because generateServicePackage reads only
            // fields. For example, execute(7, hero, 0, walk, 12, 1,2,3 as one string) sends
            // FRAME_SEQUENCE 1,2,3 and FRAME_RATE 12.
            this.m_iActorId = _iActorId;
            this.m_strActorName = _strActorName;
            this.m_iCloneIndex = _iCloneIndex;

            this.m_strAnimaSeqName = _strAnimaSeqName;
            this.m_iFrameRate = _iFrameRate;
            this.m_strFrameSeq = _strAnimaSeq;

            //下层类，序列化，通过socket连接发送，答复处理 
            string strService = this.generateServicePackage();
            string strResult = ServiceNetRequester.getInstance().sendRequest(strService);
            this.spliteServicePackage(strResult);
            // Any RESULT other than exactly 1 after trimming is written to the console with
            // Console.Write, without a line break. execute still returns 1, so callers cannot tell
            // the outcome from the return value.
            if (m_strResult != "1")
                System.Console.Write(m_strResult);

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
            // Actor name, sequence name and frame sequence are escaped for XML; the three ints are
            // written as numbers.
            m_strService = string.Format(m_strServiceFormat, this.m_strServiceType, this.m_strServiceName,this.m_iActorType,
                this.m_iActorId,SecurityElement.Escape(this.m_strActorName),this.m_iCloneIndex,
                SecurityElement.Escape(this.m_strAnimaSeqName),SecurityElement.Escape(this.m_strFrameSeq),
                this.m_iFrameRate);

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
            // LoadXml throws on malformed text. A reply with no RESULT element throws on the next
            // lookup, before m_strResult changes.
            xmlDoc.LoadXml(_strXmlStream);

            // GetElementsByTagName === .GetElementsByTagName("RESULT")[0]
            m_strResult = xmlDoc.GetElementsByTagName("RESULT").Item(0).InnerText;
            // Trimming means a reply such as <RESULT> 1 </RESULT> still counts as success in
            // execute.
            m_strResult = m_strResult.Trim();

            m_xmlDoc = xmlDoc;

            return 1;
        } 
    } 
}
