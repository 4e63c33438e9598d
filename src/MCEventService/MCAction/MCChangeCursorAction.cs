/*
 * Carries the parameters of an action that changes the cursor. It is tied to an actor by type, ID,
 * name and clone index, and also holds a file path and the four integers HFrame, VFrame, XSpot and
 * YSpot. The constructor sets the action name and type, registers the instance with the event
 * action manager and stores a nine-placeholder ACTION_PARAS template. SetParas fills the fields,
 * generateServicePackage writes them into the template in placeholder order, and
 * spliteServicePackage reads the same elements back. Only the actor name and file path are
 * XML-escaped; every other value is an integer.
 */
using System;
using System.Security;
using System.Xml;
using MiveNor;
using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MCEventService.MCAction
{
    public class MCChangeCursorAction : MCEventServiceAction
    {
        //ActorActions
        private int m_iChangedActorId;	//角色ID
        /// <summary>
        /// Not a SetParas argument: it keeps NORMALEDIT_ACTOR until spliteServicePackage parses a
        /// value, and it is written out as its integer value.
        /// </summary>
        private SyleTec.MiveNor.ServiceList.enumActorType m_enumChangedActorType;//角色类型
        private int m_iChangedCloneIndex;	//角色索引
        private string m_strChangedActorName = "null";
        /// <summary>
        /// Holds the literal text "null" until set, so an unset path is written, and read back, as
        /// the word null rather than as empty text.
        /// </summary>
        private string m_strFilePath = "null";
        private int m_iHFrame;
        private int m_iVFrame;
        private int m_iXSpot;
        private int m_iYSpot;

        public string ActorName { get { return m_strChangedActorName; } }
        public int CloneIndex { get { return m_iChangedCloneIndex; } }
        public string FilePath { get { return m_strFilePath; } }
        public int HFrame { get { return m_iHFrame; } }
        public int VFrame { get { return m_iVFrame; } }
        public int XSpot { get { return m_iXSpot; } }
        public int YSpot { get { return m_iYSpot; } }

        public MCChangeCursorAction()
        {
            StrActionName = "ChangeCursorAction";
            m_enumActionType = enumEventAction.CHANGE_CURSOR;
            m_iChangedCloneIndex = 0;
            m_enumChangedActorType = enumActorType.NORMALEDIT_ACTOR;

            // Registration comes before the assignment of m_strActionFormat below, so this
            // constructor has not yet set the template when the manager receives the instance.
            MCEventActionManager.getInstance().addMCEventAction(this);

            m_strActionFormat = @"
                <!--Action Paras-->
                <ACTION_PARAS>
                  <CHANGEACTOR_TYPE>{0}</CHANGEACTOR_TYPE>
                  <CHANGEACTOR_ID>{1}</CHANGEACTOR_ID>
                  <CHANGEACTOR_NAME>{2}</CHANGEACTOR_NAME>
                  <CHANGEACTOR_CLONEINDEX>{3}</CHANGEACTOR_CLONEINDEX>
                  <CURSOR_FILEPATH>{4}</CURSOR_FILEPATH>
                  <HFRAME>{5}</HFRAME>
                  <VFRAME>{6}</VFRAME>
                  <XSPOT>{7}</XSPOT>
                  <YSPOT>{8}</YSPOT>
                </ACTION_PARAS>
            ";
        }

        /// <summary>
        /// The arguments follow the template order from {1} on, skipping the actor type at {0}. For
        /// example, SetParas(3, "Hero", 1, "c.cur", 4, 2, 0, 0) yields CHANGEACTOR_ID 3,
        /// CHANGEACTOR_CLONEINDEX 1, HFRAME 4, VFRAME 2, XSPOT 0 and YSPOT 0.
        /// </summary>
        public void SetParas(int _iChangedActorId, string _strChangedActorName, int _iChangedCloneIndex
                            , string _strFilePath, int _iHFrame, int _iVFrame, int _iXSpot, int _iYSpot)
        {
            m_iChangedActorId = _iChangedActorId;

            m_strChangedActorName = _strChangedActorName;
            m_iChangedCloneIndex = _iChangedCloneIndex;
            m_strFilePath = _strFilePath;
            m_iHFrame = _iHFrame;
            m_iVFrame = _iVFrame;
            m_iXSpot = _iXSpot;
            m_iYSpot = _iYSpot;
        }

        public override string generateServicePackage()
        {
            m_strActionService = string.Format(m_strActionFormat,
                                                (int)m_enumChangedActorType,
                                                m_iChangedActorId,
                                                SecurityElement.Escape(m_strChangedActorName),
                                                m_iChangedCloneIndex,
                                                SecurityElement.Escape(m_strFilePath),
                                                m_iHFrame,
                                                m_iVFrame,
                                                m_iXSpot,
                                                m_iYSpot);
            return m_strActionService;
        }

        /// <summary>
        /// Reads all nine elements under ACTION_PARAS in template order. A missing element or
        /// non-integer text throws and leaves the fields read so far changed. The name and path
        /// lose trailing whitespace only, and 0 is returned whenever parsing completes.
        /// </summary>
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            string strXPathPrefix = "ACTION_PARAS/";
            //action_paras
            m_enumChangedActorType = (enumActorType)int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_TYPE").InnerText);
            m_iChangedActorId = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_ID").InnerText);
            m_strChangedActorName = _actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_NAME").InnerText.TrimEnd();
            m_iChangedCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "CHANGEACTOR_CLONEINDEX").InnerText);
            m_strFilePath = _actionParasNode.SelectSingleNode(strXPathPrefix + "CURSOR_FILEPATH").InnerText.TrimEnd();
            m_iHFrame = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "HFRAME").InnerText);
            m_iVFrame = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "VFRAME").InnerText);
            m_iXSpot = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "XSPOT").InnerText);
            m_iYSpot = int.Parse(_actionParasNode.SelectSingleNode(strXPathPrefix + "YSPOT").InnerText);

            return 0;
        }
    }
}
