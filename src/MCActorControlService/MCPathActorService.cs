/*
 * Builds XML request packages for path operations on the actor control service, sends them through
 * ServiceNetRequester, and reads the reply back into the same object. MCPathNode turns one key
 * point into a NODE fragment, and MCPathActorService joins those fragments inside PATHNODE_LIST in
 * its own SERVICE template. Each public call (execute, Add, Delete, Update, Get) first stores its
 * arguments in instance fields, then calls generateServicePackage, sends the text, and passes the
 * reply to spliteServicePackage, which overwrites those same fields. Because request and reply
 * share the fields, any value a call does not set is sent as the previous call or reply left it.
 */
using System;
using System.Collections.Generic;
using MiveNor.MCService;
using Common.Net;
using System.Xml;
using System.Security;
namespace SyleTec.MiveNor.MCActorControlService
{
    /// <summary>
    /// 路径关键点类
    /// </summary>
    public class MCPathNode
    {
        //服务包
        private string m_strService;

        private int m_iNodeId = 0;
        public int INodeId
        {
            get { return m_iNodeId; }
            set { m_iNodeId = value; }
        }
        private int m_iNodeX = 0;
        public int INodeX
        {
            get { return m_iNodeX; }
            set { m_iNodeX = value; }
        }
        private int m_iNodeY = 0;
        public int INodeY
        {
            get { return m_iNodeY; }
            set { m_iNodeY = value; }
        }
        /// <summary>
        /// The linear flag is set only through the constructor and has no property, so it is fixed
        /// once the node is built; it is written as the LINEAR element.
        /// </summary>
        private int m_iLinear = 0;

        public MCPathNode(int _iNodeId, int _iNodeX, int _iNodeY, int _iLinear)
        {
            m_iNodeId = _iNodeId;
            m_iNodeX = _iNodeX;
            m_iNodeY = _iNodeY;
            m_iLinear = _iLinear;
        }

        /// <summary>
        /// Returns one NODE element for this point. For example, node (3, 10, 20, 1) gives
        /// &lt;NODE&gt;&lt;NODE_ID&gt;3&lt;/NODE_ID&gt;&lt;X&gt;10&lt;/X&gt;&lt;Y&gt;20&lt;/Y&gt;&lt;LINEAR&gt;1&lt;/LINEAR&gt;&lt;/NODE&gt;,
        /// preceded by the line break and indentation held in the verbatim format string. All four
        /// values are ints, so nothing needs escaping. The result is also kept in m_strService.
        /// </summary>
        public string generateServicePackage()
        {
            string strFormat = @"
            <NODE><NODE_ID>{0}</NODE_ID><X>{1}</X><Y>{2}</Y><LINEAR>{3}</LINEAR></NODE>";
            m_strService = string.Format(strFormat, m_iNodeId, INodeX, INodeY, m_iLinear);

            return m_strService;
        }
        

    }
    /// <summary>
    /// MCPathActorService一类，用于Soap数据的封装和解包
    /// </summary>
    public class MCPathActorService : global::MiveNor.MCService.MCService    
    {
        //状态参数
        private int m_iPathType = 0;
        /// <summary>
        /// Path id and name are set by each public call before sending, then overwritten by the
        /// PATH_ID and PATH_NAME read from the reply.
        /// </summary>
        private int m_iPathId = 0;
        private string m_strPathName;
        private string m_strResult;

        //动作对象在一个关键帧当中持续播放的帧数
        //做动画：单轨迹控制 1、关键点参数=》转帧数=》时间控制
        private int m_iPathFrameCount = 0;
        /// <summary>
        /// Read-only; after any call it holds the PATH_NAME text from the last reply rather than
        /// the name the caller passed.
        /// </summary>
        public string StrPathName
        {
            get { return m_strPathName; } 
        }

        /// <summary>
        /// Written as PATHFRAME_COUNT and replaced by the reply's value. Add and Update set it,
        /// while execute, Delete and Get send whatever it already holds, which is 0 on a new
        /// instance.
        /// </summary>
        public int IPathFrameCount
        {
            get { return m_iPathFrameCount; }
            set { m_iPathFrameCount = value; }
        } 

        //更不严格的强类型化方案
        public List<MCPathNode> LsPathNode
        {
            get { return m_lsPathNode; }
            set { m_lsPathNode = value; }
        }
        /// <summary>
        /// Starts as an empty list, so generateServicePackage has something to walk before any
        /// call. The setter stores the caller's list reference as given, and every parsed reply
        /// replaces it with a fresh list.
        /// </summary>
        private List<MCPathNode> m_lsPathNode = new List<MCPathNode>();//初始化一个该类的长变字符数组对象的实例


        /// <summary>
        /// The instance hands itself to MCServiceManager.getInstance().addMCService during
        /// construction, before m_strServiceFormat is assigned.
        /// </summary>
        public MCPathActorService()
        {
            m_strServiceType = SERVICE_TYPE.MCActorControlService.ToString();
            m_strServiceName = SERVICE_NAME.PathActorService.ToString();
            this.m_enumServiceName = ServiceList.enumService.PATH_ACTOR;

            //加入服务管理列表
            MCServiceManager.getInstance().addMCService(this);

            // Placeholders {0} to {7} are type, name, state, path type, path id, path name, frame
            // count and the joined NODE fragments. The arguments in generateServicePackage must
            // keep this order.
            m_strServiceFormat = @"
            <SERVICE>
	            <SERVICE_TYPE>{0}</SERVICE_TYPE>
	            <SERVICE_NAME>{1}</SERVICE_NAME>
                <SERVICE_STATE>{2}</SERVICE_STATE>
	            <SERVICE_PARAS>
                    <PATH_PROPS>
		                <PATH_TYPE>{3}</PATH_TYPE>
		                <PATH_ID>{4}</PATH_ID>
		                <PATH_NAME>{5}</PATH_NAME>
                		<PATHFRAME_COUNT>{6}</PATHFRAME_COUNT>
		                <PATHNODE_LIST>
			                {7}
		                </PATHNODE_LIST>
                    </PATH_PROPS>
		            <RESULT>null</RESULT>
	            </SERVICE_PARAS>
            </SERVICE>
            ";

        }
    
        /// <summary>
        /// Does not set m_strServiceState, so SERVICE_STATE carries whatever that field already
        /// holds. Returns 1 in every case; problems show up only as exceptions from sending or
        /// parsing.
        /// </summary>
        public int execute(int _iPathId, string _strPathName, List<MCPathNode> _lsPathNode)
        {
           

            //下层类，序列化，通过socket连接发送，答复处理 

            this.m_iPathType = 0;//初始化固有状态参数
            this.m_iPathId = _iPathId;
            this.m_strPathName = _strPathName; 
            this.LsPathNode = _lsPathNode;

            // Order matters here. The package is built from the fields just set, and the reply is
            // parsed only after the request returns, overwriting those fields.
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

            //以String方式间接提供每个Node的Package
            String strPathNodeList = "";
            // A null list and an empty list both yield an empty PATHNODE_LIST.
            if(this.LsPathNode != null)       
            {
                for (int iNodeIndex = 0;iNodeIndex< LsPathNode.Count;iNodeIndex++)
                {
                    // Fragments are appended in list order, so key points are sent in the order
                    // the caller gave them.
                    strPathNodeList += LsPathNode[iNodeIndex].generateServicePackage();
                }                
            }            
            // The path name is the only value escaped. For example, a name A&B is written as
            // A&amp;B, and a null name becomes an empty element because SecurityElement.Escape
            // returns null for null. RESULT is the literal text null from the template.
            m_strService = string.Format(m_strServiceFormat, this.m_strServiceType, this.m_strServiceName,
                this.m_strServiceState, this.m_iPathType,this.m_iPathId,SecurityElement.Escape(this.m_strPathName),this.IPathFrameCount, strPathNodeList,m_strResult);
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
            // Clearing XmlResolver stops the parser from fetching external resources, such as
            // DTDs, named in the reply.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(_strXmlStream);

            //内嵌子结点的解析XML DOM C#格式：参考MC_SolutionEditor.py Volume66:46
            string strPath = "SERVICE/SERVICE_PARAS/PATH_PROPS/";
            // Each lookup assumes the element exists and holds an integer. A missing element makes
            // SelectSingleNode return null, and reading InnerText then throws. Non-numeric text
            // makes Int32.Parse throw. In either case, fields assigned before the failure keep
            // their new values.
            this.m_iPathType = Int32.Parse(xmlDoc.SelectSingleNode(strPath + "PATH_TYPE").InnerText);
            this.m_iPathId = Int32.Parse(xmlDoc.SelectSingleNode(strPath + "PATH_ID").InnerText);
            this.m_strPathName = xmlDoc.SelectSingleNode(strPath + "PATH_NAME").InnerText;

            this.IPathFrameCount = Int32.Parse(xmlDoc.SelectSingleNode(strPath + "PATHFRAME_COUNT").InnerText);
            // XmlDocument drops whitespace-only text by default, so the children here are normally
            // the NODE elements. Any child lacking NODE_ID, X, Y or LINEAR makes the loop below
            // throw.
            XmlNodeList nl = xmlDoc.SelectSingleNode(strPath + "PATHNODE_LIST").ChildNodes;//"PATHNODE_LIST"中获取所有的NODE
            // A new list is created instead of clearing the old one. The list the caller passed in
            // is left untouched, while LsPathNode now refers to the reply's nodes.
            this.LsPathNode = new List<MCPathNode>();
            for (int i = 0; i < nl.Count; i++)
            { //解析List数组，“LinearNode” 参考自MCGetSystemFontNameListService.cs：  

                int iNodeId = Int32.Parse(nl[i].SelectSingleNode("NODE_ID").InnerText);
                int iNodeX = Int32.Parse(nl[i].SelectSingleNode("X").InnerText);
                int iNodeY = Int32.Parse(nl[i].SelectSingleNode("Y").InnerText);
                int iLinear = Int32.Parse(nl[i].SelectSingleNode("LINEAR").InnerText);
                MCPathNode mcPathNode = new MCPathNode(iNodeId,iNodeX,iNodeY,iLinear) ;             
                //将每一个解析的node（结点类型）add到数组里面，其次在子函数中分析。 
                               
                this.LsPathNode.Add(mcPathNode);
            }
            return 1; 
        }

        /// <summary>
        /// 添加路径
        /// </summary>
        /// <param name="_iPathId"></param>
        /// <param name="_strPathName"></param>
        /// <param name="_iPathFrameCount"></param>
        /// <param name="_lsPathNode"></param>
        /// <returns></returns>
        public int Add(int _iPathId, string _strPathName,int _iPathFrameCount, List<MCPathNode> _lsPathNode)
        {
            //下层类，序列化，通过socket连接发送，答复处理 

            this.m_iPathType = 0;//初始化固有状态参数
            // Add sends state ADD and, unlike execute, also sets the frame count. It returns 0
            // while the other calls return 1; neither value depends on the reply.
            this.m_iPathId = _iPathId;
            this.m_strPathName = _strPathName;
            this.LsPathNode = _lsPathNode;
            this.IPathFrameCount = _iPathFrameCount;
            this.m_strServiceState = "ADD";

            string strService = this.generateServicePackage();
            string strResult = ServiceNetRequester.getInstance().sendRequest(strService);
            this.spliteServicePackage(strResult);

            return 0;
        }

        /// <summary>
        /// Sets only id, name and state DELETE. Path type, frame count and node list are sent as
        /// earlier calls or the last reply left them.
        /// </summary>
        public int Delete(int _iPathId, string _strPathName)
        {
            //下层类，序列化，通过socket连接发送，答复处理 
            this.m_iPathId = _iPathId;
            this.m_strPathName = _strPathName;
            this.m_strServiceState = "DELETE";

            string strService = this.generateServicePackage();
            string strResult = ServiceNetRequester.getInstance().sendRequest(strService);
            this.spliteServicePackage(strResult);

            return 1;
        }

        public int Update(int _iPathId, string _strPathName, int _iPathFrameCount, List<MCPathNode> _lsPathNode)
        {
            //下层类，序列化，通过socket连接发送，答复处理 

            this.m_iPathType = 0;//初始化固有状态参数
            this.m_iPathId = _iPathId;
            this.m_strPathName = _strPathName;
            this.LsPathNode = _lsPathNode;
            // Same fields as Add, sent with state UPDATE.
            this.m_iPathFrameCount = _iPathFrameCount;
            this.m_strServiceState = "UPDATE";

            string strService = this.generateServicePackage();
            string strResult = ServiceNetRequester.getInstance().sendRequest(strService);
            this.spliteServicePackage(strResult);

            return 1;
        }
        
        /// <summary>
        /// Sends id, name and state GET with the stored frame count and nodes. After the reply is
        /// parsed, LsPathNode and IPathFrameCount hold the reply's path.
        /// </summary>
        public int Get(int _iPathId, string _strPathName)
        {
            //下层类，序列化，通过socket连接发送，答复处理 

            this.m_iPathType = 0;//初始化固有状态参数
            this.m_iPathId = _iPathId;
            this.m_strPathName = _strPathName;
            this.m_strServiceState = "GET";

            string strService = this.generateServicePackage();
            string strResult = ServiceNetRequester.getInstance().sendRequest(strService);
            this.spliteServicePackage(strResult);
            
            return 1;
        } 
    } 
}
