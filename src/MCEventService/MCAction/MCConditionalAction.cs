/*
 * Serializes a conditional action to and from an XML ACTION_PARAS block. The block holds two
 * operands, each given by an actor and a variable name, a condition string, and a nested action
 * that runs when the condition holds. SetParas fills the operands and condition, and SetAction
 * attaches the nested action. The nested action must be set before either generateServicePackage
 * or spliteServicePackage is called, because both call into it. Generating embeds the nested
 * action's XML inside CONACTION, and parsing hands that element back to the same nested object.
 * Chains of conditionals therefore recurse through each level.
 */
namespace SyleTec.MiveNor.MCEventService.MCAction
{
    /// <summary>
    /// Conditional Action
    /// </summary>
    public class MCConditionalAction : global::MiveNor.MCEventServiceAction
    {
        #region Declarations

        //第一个表达式
        string m_strExpression1 = "null";
        int m_iActorId1;
        string m_strActorName1 = "null";
        ServiceList.enumActorType m_enumActorType1;
        int m_iCloneIndex1;
        string m_strVariableName1 = "null";
        //条件
        string m_strCondition = "null";
        //第二个表达式
        string m_strExpression2 = "null";
        int m_iActorId2;
        string m_strActorName2 = "null";
        ServiceList.enumActorType m_enumActorType2;
        int m_iCloneIndex2;
        string m_strVariableName2 = "null";

        //条件满足时执行的Action
        global::MiveNor.MCEventServiceAction m_action;

        /// <summary>
        /// Starts at 0. SetAction on a parent conditional raises it by one each time this action is
        /// passed in, and the public setter can also overwrite it.
        /// </summary>
        int m_iNestCount;

        /// <summary>
        /// Prefix for each parameter's XPath, relative to the node given to spliteServicePackage.
        /// </summary>
        private string m_strPath = "ACTION_PARAS/";

        #region Set&Get

        /// <summary>
        /// 获取条件表达式
        /// </summary>
        public string Expression1
        {
            // Returns the last parsed text, or the derived actor.variable text once
            // generateServicePackage has run.
            get { return m_strExpression1; }
        }

        public int ActorId1
        {
            get { return m_iActorId1; }
        }

        public string ActorName1
        {
            get { return m_strActorName1; }
        }

        public int CloneIndex1
        {
            get { return m_iCloneIndex1; }
        }

        public string VariableName1
        {
            get { return m_strVariableName1; }
        }

        public string Condition
        {
            get { return m_strCondition; }
        }

        public string Expression2
        {
            get { return m_strExpression2; }
        }

        public int ActorId2
        {
            get { return m_iActorId2; }
        }

        public string ActorName2
        {
            get { return m_strActorName2; }
        }

        public int CloneIndex2
        {
            get { return m_iCloneIndex2; }
        }

        public string VariableName2
        {
            get { return m_strVariableName2; }
        }

        /// <summary>
        /// 获取条件满足时执行的Action
        /// </summary>
        public global::MiveNor.MCEventServiceAction Action
        {
            get { return m_action; }
        }

        public int INestCount
        {
            get
            {
                return m_iNestCount;
            }

            set
            {
                m_iNestCount = value;
            }
        }

        #endregion
        #endregion

        #region 构造与初始化

        public MCConditionalAction()
        {
            m_iNestCount = 0;
            this.StrActionName = "ConditionalAction";
            this.m_enumActionType = MiveNor.ServiceList.enumEventAction.CONDITIONAL_ACTION;
            // SetParas sets neither clone indices nor actor types, so these defaults stay unless a
            // parsed package replaces them.
            m_iCloneIndex1 = 0;
            m_enumActorType1 = ServiceList.enumActorType.NORMALEDIT_ACTOR;
            m_iCloneIndex2 = 0;
            m_enumActorType2 = ServiceList.enumActorType.NORMALEDIT_ACTOR;

            // Registers the instance with the shared action manager during construction.
            global::MiveNor.MCEventActionManager.getInstance().addMCEventAction(this);

            // Placeholders {0} to {12} carry the two operands and the condition. {13} to {15}
            // carry the nested action's id, name and XML. ACTIONNAME_LIST is fixed text that
            // spliteServicePackage does not read.
            this.m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
              <EXPRESSION1>{0}</EXPRESSION1>
              <ACTOR_TYPE1>{1}</ACTOR_TYPE1>
              <ACTOR_ID1>{2}</ACTOR_ID1>
              <ACTOR_NAME1>{3}</ACTOR_NAME1>
              <ACTOR_CLONEINDEX1>{4}</ACTOR_CLONEINDEX1>
              <VARIABLE_NAME1>{5}</VARIABLE_NAME1>
            	
              <CONDITIONAL>{6}</CONDITIONAL>
              
              <EXPRESSION2>{7}</EXPRESSION2>
              <ACTOR_TYPE2>{8}</ACTOR_TYPE2>
              <ACTOR_ID2>{9}</ACTOR_ID2>
              <ACTOR_NAME2>{10}</ACTOR_NAME2>
              <ACTOR_CLONEINDEX2>{11}</ACTOR_CLONEINDEX2>
              <VARIABLE_NAME2>{12}</VARIABLE_NAME2>
              
              <ACTIONNAME_LIST>
                <ACTION_NAME>null</ACTION_NAME>
              </ACTIONNAME_LIST>

              <CONACTION_ID>{13}</CONACTION_ID>
              <CONACTION_NAME>{14}</CONACTION_NAME>
              <CONACTION>
                  {15}
              </CONACTION>
            </ACTION_PARAS>
            ";
        }

        #endregion

        #region 方法

        /// <summary>
        /// Sets this conditional's own event id along with both operands and the condition. The
        /// expressions are not set here; they are derived when the package is generated.
        /// </summary>
        public void SetParas(int _iActionId, int _iActionActorId1, string _strActionActorName1, string _strActionVarName1, string _strCondition, int _iActionActorId2, string _strActionActorName2, string _strActionVarName2)
        {
            this.IEventActionId = _iActionId;

            this.m_iActorId1 = _iActionActorId1;
            this.m_strActorName1 = _strActionActorName1;

            this.m_iActorId2 = _iActionActorId2;
            this.m_strActorName2 = _strActionActorName2;

            this.m_strCondition = _strCondition;

            this.m_strVariableName1 = _strActionVarName1;
            this.m_strVariableName2 = _strActionVarName2;
        }

        /// <summary>
        /// 设置条件满足时执行的Action
        /// </summary>
        public void SetAction(global::MiveNor.MCEventServiceAction _serviceAction)
        {
            // Both generateServicePackage and spliteServicePackage dereference this field, so it
            // must be assigned before either is called.
            m_action = _serviceAction;

            // A nested conditional gets its nest count raised once per call. Passing the same
            // conditional in twice takes its count from 0 to 2.
            if (m_action.EnumActionType == MiveNor.ServiceList.enumEventAction.CONDITIONAL_ACTION)
            {
                ((MCConditionalAction)m_action).INestCount = ((MCConditionalAction)m_action).INestCount + 1;
            }
        }

        #endregion

        #region implement MiveNor.MCEventServiceAction virtual func

        /// <summary>
        /// 生成条件事件服务信息
        /// </summary>
        public override string generateServicePackage()
        {
            // The nested action's XML is produced first so it can fill {15}. For a nested
            // conditional this recurses down the chain.
            string strContent = m_action.generateServicePackage();

            // Both expressions are rebuilt on every call, overwriting any parsed value. For
            // example, actor "Ball" with variable "speed" gives "Ball.speed".
            m_strExpression1 = m_strActorName1 + "." + m_strVariableName1;
            m_strExpression2 = m_strActorName2 + "." + m_strVariableName2;
            // The element text is escaped. The nested action's XML is inserted as child
            // markup, which is what lets spliteServicePackage read it back as a node.
            m_strActionService = string.Format(this.m_strActionFormat,
                System.Security.SecurityElement.Escape(m_strExpression1), (int)m_enumActorType1, m_iActorId1, System.Security.SecurityElement.Escape(m_strActorName1), m_iCloneIndex1, System.Security.SecurityElement.Escape(m_strVariableName1),
                System.Security.SecurityElement.Escape(m_strCondition), System.Security.SecurityElement.Escape(m_strExpression2), (int)m_enumActorType2, m_iActorId2, System.Security.SecurityElement.Escape(m_strActorName2), m_iCloneIndex2, System.Security.SecurityElement.Escape(m_strVariableName2),
                m_action.IEventActionId, m_action.StrActionName, strContent);

            return m_strActionService;
        }

        /// <summary>
        /// 解析条件事件服务信息
        /// </summary>
        public override int spliteServicePackage(System.Xml.XmlNode _actionParasNode)
        {
            #region ActionParas parse

            // Names, expressions and the condition are read unchanged, without the
            // trailing-whitespace trim the other actions apply.
            m_strExpression1 = _actionParasNode.SelectSingleNode(m_strPath + "EXPRESSION1").InnerText;
            // Non-numeric text in the type, id or clone index throws from int.Parse. Fields read
            // before that point keep their new values.
            m_enumActorType1 = (ServiceList.enumActorType)int.Parse(_actionParasNode.SelectSingleNode(m_strPath + "ACTOR_TYPE1").InnerText);
            m_iActorId1 = int.Parse(_actionParasNode.SelectSingleNode(m_strPath + "ACTOR_ID1").InnerText);
            m_strActorName1 = _actionParasNode.SelectSingleNode(m_strPath + "ACTOR_NAME1").InnerText;
            m_iCloneIndex1 = int.Parse(_actionParasNode.SelectSingleNode(m_strPath + "ACTOR_CLONEINDEX1").InnerText);
            m_strVariableName1 = _actionParasNode.SelectSingleNode(m_strPath + "VARIABLE_NAME1").InnerText;
            m_strCondition = _actionParasNode.SelectSingleNode(m_strPath + "CONDITIONAL").InnerText;
            m_strExpression2 = _actionParasNode.SelectSingleNode(m_strPath + "EXPRESSION2").InnerText;
            m_enumActorType2 = (ServiceList.enumActorType)int.Parse(_actionParasNode.SelectSingleNode(m_strPath + "ACTOR_TYPE2").InnerText);
            m_iActorId2 = int.Parse(_actionParasNode.SelectSingleNode(m_strPath + "ACTOR_ID2").InnerText);
            m_strActorName2 = _actionParasNode.SelectSingleNode(m_strPath + "ACTOR_NAME2").InnerText;
            m_iCloneIndex2 = int.Parse(_actionParasNode.SelectSingleNode(m_strPath + "ACTOR_CLONEINDEX2").InnerText);
            m_strVariableName2 = _actionParasNode.SelectSingleNode(m_strPath + "VARIABLE_NAME2").InnerText;

            // 跳转到Action
            _actionParasNode = _actionParasNode.SelectSingleNode(m_strPath + "CONACTION");
            // The nested action treats CONACTION as its root and finds the ACTION_PARAS block it
            // generated there. Its type is not read from the XML, so m_action must already be an
            // instance of the matching class. CONACTION_ID and CONACTION_NAME are not read back.
            m_action.spliteServicePackage(_actionParasNode);
            #endregion

            // The nested action's return value is ignored. This method returns 0 whenever no
            // exception is thrown.
            return 0;
        }

        #endregion
    }
}
