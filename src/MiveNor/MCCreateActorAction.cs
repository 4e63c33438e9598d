/*
 * Describes one create-actor action as XML for the event services and reads it back from their
 * replies. The constructor sets the action name and type, registers the instance with
 * MCEventActionManager and defines an ACTION_PARAS template. generateServicePackage fills that
 * template from the fields, and an event service inserts the result unescaped into its
 * EVENT_ACTION element. After a reply, the service passes a node to spliteServicePackage, which
 * overwrites every field from the ACTION_PARAS child of that node. Fields are set through the
 * SetParas overloads or the read/write properties; a second group of properties only reads the
 * same fields.
 */
using System;
using System.Linq;
using SyleTec.MiveNor.ServiceList;
using System.Security;
using System.Xml;

namespace MiveNor
{
    /// <summary>
    /// MCCreateActorAction是Action的一派，当服务事件被触发时，可调用Action类中
    /// 的动作，利用Action提供的相应接口，实现创建Actor的动作，该Action可实现
    /// 根据参数选项的不同使用创建子Actor和顶级Actor，根据用户的需求选择参数
    /// 选项的配置
    /// </summary>
    public class MCCreateActorAction : MCEventServiceAction
    {

        public string ActorName
        {
            // Read-only views of the same fields that the read/write properties further down
            // expose.
            get { return this.m_strActorName; }
        }
        public int CloneIndex
        {
            get { return this.m_iCloneIndex; }
        }
        public string AnimaName
        {
            get { return this.m_strAnimaName; }
        }
        public string ParentActorName
        {
            get { return this.m_strParentActorName; }
        }
        public int ParentCloneIndex
        {
            get { return this.m_iParentCloneIndex; }
        }
        public string PathName
        {
            get { return this.m_strPathName; }
        }
        public int LocalX
        {
            get { return this.m_iLocalX; }
        }
        public int LocalY
        {
            get { return this.m_iLocalY; }
        }

        public bool CreatedRelative
        {
            // Any nonzero m_iCreatedRelative counts as true, so 2 reads as true and 0 as false.
            get { return (this.m_iCreatedRelative != 0); }
        }

        /// <summary>
        /// 用来设定action的id
        /// </summary>
        /// <version>MCDemo[v1.5.v1](2012-02-15)</version>
        /// <param name="_iActionId">要设定的action的id</param>
        public void SetParas(
              int _iActionId
            )
        {
            // Sets only the action id; every other field keeps its value.
            this.m_iEventActionId = _iActionId;
        }

        /// <summary>
        /// 用来设定所有传进来的值，可以初始化action
        /// </summary>
        /// <version>MCDemo[v1.5.v1](2012-02-15)</version>
        /// <param name="_iActionId"></param>
        /// <param name="_iActorId"></param>
        /// <param name="_strCreatedActorName"></param>
        /// <param name="_iCreatedActorCloneIndex"></param>
        /// <param name="_strAnimaName"></param>
        /// <param name="_iParentActorId"></param>
        /// <param name="_strParentActorName"></param>
        /// <param name="_iParentCloneIndex"></param>
        /// <param name="_strPathName"></param>
        /// <param name="_iLocalX"></param>
        /// <param name="_iLocalY"></param>
        /// <param name="_iCreatedRelative"></param>
        public void SetParas(
              int _iActionId,
              int _iActorId,
              string _strCreatedActorName,
              int _iCreatedActorCloneIndex,
              string _strAnimaName,
              int _iParentActorId,
              string _strParentActorName,
              int _iParentCloneIndex,
              string _strPathName,
              int _iLocalX,
              int _iLocalY,
              int _iCreatedRelative
        )
        {
            // Copies every argument into its field. The actor and parent types are not parameters
            // and keep NORMALEDIT_ACTOR unless a reply changes them.
            this.m_iEventActionId = _iActionId;
            this.m_iActorId = _iActorId;
            this.m_strActorName = _strCreatedActorName;
            this.m_iCloneIndex = _iCreatedActorCloneIndex;
            this.m_strAnimaName = _strAnimaName;
            this.m_iParentActorId = _iParentActorId;
            this.m_strParentActorName = _strParentActorName;
            this.m_iParentCloneIndex = _iParentCloneIndex;
            this.m_strPathName = _strPathName;
            this.m_iLocalX = _iLocalX;
            this.m_iLocalY = _iLocalY;
            this.m_iCreatedRelative = _iCreatedRelative;
        }

        //<get, set>

        public int ICreatedRelative
        {
            get { return m_iCreatedRelative; }
            set { m_iCreatedRelative = value; }
        }
        public int ILocalX
        {
            get { return m_iLocalX; }
            set { m_iLocalX = value; }
        }
        public int ILocalY
        {
            get { return m_iLocalY; }
            set { m_iLocalY = value; }
        }
        public string StrPathName
        {
            get { return m_strPathName; }
            set { m_strPathName = value; }
        }
        public string StrParentActorName
        {
            get { return m_strParentActorName; }
            set { m_strParentActorName = value; }
        }
        public string StrCreatedActorName
        {
            // StrCreatedActorName and ActorName both read m_strActorName.
            get { return m_strActorName; }
            set { m_strActorName = value; }
        }
        public string StrAnimaName
        {
            get { return m_strAnimaName; }
            set { m_strAnimaName = value; }
        }
        //<end get, set>

        //<member data>

        enumActorType m_enumActorType;
        int m_iActorId;
        /// <summary>
        /// String fields start as the text null, so an unset name is packaged as null rather than
        /// as an empty element.
        /// </summary>
        string m_strActorName = "null";
        int m_iCloneIndex;

        string m_strAnimaName = "null";

        enumActorType m_enumParentActorType;
        int m_iParentActorId;
        string m_strParentActorName = "null";
        int m_iParentCloneIndex;

        string m_strPathName = "null";
        int m_iLocalX;
        int m_iLocalY;
        /// <summary>
        /// Written as a number to CREATE_RELATIVE; CreatedRelative reads it as a flag.
        /// </summary>
        int m_iCreatedRelative;
        //<end member data>

        ///<summary>Constructor</summary>
        public MCCreateActorAction()
        {
            // StrActionName is what the event services write into ACTION_NAME; a reply may
            // overwrite it.
            base.StrActionName = "CreateActorAction";
            base.m_enumActionType = enumEventAction.CREATE_ACTOR;

            m_enumActorType = enumActorType.NORMALEDIT_ACTOR;
            m_iCloneIndex   = 0;

            m_enumParentActorType = enumActorType.NORMALEDIT_ACTOR;
            m_iParentCloneIndex = 0;

            MCEventActionManager.getInstance().addMCEventAction(this);

            this.m_strAnimaName = "null";

            // Template with placeholders {0} to {12}; the leading XML comment and whitespace
            // travel with the fragment into the event's EVENT_ACTION element.
            m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
	            <ACTOR_TYPE>{0}</ACTOR_TYPE>
	            <ACTOR_ID>{1}</ACTOR_ID>
	            <ACTOR_NAME>{2}</ACTOR_NAME>
	            <ACTOR_CLONEINDEX>{3}</ACTOR_CLONEINDEX>
	            <ANIMATION_NAME>{4}</ANIMATION_NAME>
            	
            	
	            <PARENTACTOR_TYPE>{5}</PARENTACTOR_TYPE>
	            <PARENTACTOR_ID>{6}</PARENTACTOR_ID>
	            <PARENTACTOR_NAME>{7}</PARENTACTOR_NAME>
	            <PARENTACTOR_CLONEINDEX>{8}</PARENTACTOR_CLONEINDEX>
            	
	            <PATH_NAME>{9}</PATH_NAME>
	            <LOC_X>{10}</LOC_X>
	            <LOC_Y>{11}</LOC_Y>
	            <CREATE_RELATIVE>{12}</CREATE_RELATIVE>
            </ACTION_PARAS>
            ";
        }


        /// <summary>
        /// Generate the service package(all service requests between client and server are packaged as Xml). <br/>
        /// In this function, all paras which related to this service are transformed to Xml file. <br/>
        /// each child class should implement this function, and the framework(MCService) will invoke 
        /// this  auto.<br/>
        /// </summary>
        /// <version>0.1</version>
        /// <returns>return the string of the data which is transformed form the paras in the function </returns>
        public override string generateServicePackage()
        {
            // Only the animation name gets this substitution: an empty animation name is stored
            // back as null, so it is packaged as null from then on, while other empty names are
            // written as empty elements.
            if (this.m_strAnimaName == "")
            {
                this.m_strAnimaName = "null";
            }
            // The actor types are cast to int, so each enum is written as its numeric value,
            // unlike the event services, which write their actor type by name. The four names are
            // escaped; for example a path named a&b becomes a&amp;b.
            this.m_strActionService = string.Format
                (
                    m_strActionFormat,
                    (int)m_enumActorType,
                    m_iActorId,
                    SecurityElement.Escape(m_strActorName),
                    m_iCloneIndex,

                    SecurityElement.Escape(m_strAnimaName),

                    (int)m_enumParentActorType,
                    m_iParentActorId,
                    SecurityElement.Escape(m_strParentActorName),
                    m_iParentCloneIndex,

                    SecurityElement.Escape(m_strPathName),
                    m_iLocalX,
                    m_iLocalY,
                    m_iCreatedRelative
                );
            return this.m_strActionService;
        }


        /// <summary>
        /// Splite the service response package<br/>
        /// In this function, all paras which related to this service are splited from the service response Xml. <br/>
        /// each child class should implement this function, and the framework will invoke
        /// this automatic.<br/>
        /// </summary>
        /// <version>MCDemo[v1.5.v1](2012-02-15)</version>
        /// <param name="_actionParasNode">node of the service response package(Xml) that holds the ACTION_PARAS element</param>
        /// <returns>
        /// 0:success<br/>
        /// other value: error code<br/>
        /// </returns>
        override public int spliteServicePackage(XmlNode _actionParasNode)
        {
            // All lookups are relative to the given node, so the ACTION_PARAS element must be its
            // direct child; passing the ACTION_PARAS element itself finds nothing.
            string strPath = "ACTION_PARAS/";

            // Each element must exist, or SelectSingleNode returns null and reading InnerText
            // throws; numeric ones must parse as int. The cast to enumActorType does not check
            // that the number is a defined member.
            this.m_enumActorType = (enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strPath + "ACTOR_TYPE").InnerText);
            this.m_iActorId = int.Parse(_actionParasNode.SelectSingleNode(strPath + "ACTOR_ID").InnerText);
            this.m_strActorName = _actionParasNode.SelectSingleNode(strPath + "ACTOR_NAME").InnerText;
            this.m_iCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strPath + "ACTOR_CLONEINDEX").InnerText);

            // The animation name is taken as sent, so a reply of null stays the text null.
            this.m_strAnimaName = _actionParasNode.SelectSingleNode(strPath + "ANIMATION_NAME").InnerText;

            this.m_enumParentActorType = (enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strPath + "PARENTACTOR_TYPE").InnerText);
            this.m_iParentActorId = int.Parse(_actionParasNode.SelectSingleNode(strPath + "PARENTACTOR_ID").InnerText);
            this.m_strParentActorName = _actionParasNode.SelectSingleNode(strPath + "PARENTACTOR_NAME").InnerText;
            this.m_iParentCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strPath + "PARENTACTOR_CLONEINDEX").InnerText);

            this.m_strPathName = _actionParasNode.SelectSingleNode(strPath + "PATH_NAME").InnerText;
            this.m_iLocalX = int.Parse(_actionParasNode.SelectSingleNode(strPath + "LOC_X").InnerText);
            this.m_iLocalY = int.Parse(_actionParasNode.SelectSingleNode(strPath + "LOC_Y").InnerText);
            // The action id is not read here; the event service sets IEventActionId from ACTION_ID
            // itself.
            this.m_iCreatedRelative = int.Parse(_actionParasNode.SelectSingleNode(strPath + "CREATE_RELATIVE").InnerText);

            // Returns 0 on every path that does not throw, leaving fields read before an exception
            // changed.
            return 0;
        }
    }
}
