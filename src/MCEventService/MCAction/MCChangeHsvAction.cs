/*
 * Holds one event action that sets an actor's hue, saturation and value, and turns it into an XML
 * fragment and back. A new instance names itself, sets its action type, registers itself with the
 * shared MCEventActionManager and stores a composite format template. Callers then fill the target
 * and the colour through SetParas or the properties. generateServicePackage writes them into the
 * template, and spliteServicePackage reads the same elements back from a parsed node.
 */
using MiveNor.MCEventService;
using System.Globalization;
using System.Security;
using System.Xml;
using System;
using SyleTec.MiveNor.ServiceList;
namespace SyleTec.MiveNor.MCEventService.MCAction
{

    public class MCChangeHsvAction : global::MiveNor.MCEventServiceAction
    {
        /// <summary>
        /// Written into CHANGEACTOR_NAME. It holds the literal text "null" until a name is given.
        /// </summary>
        private string m_strChangedActorName = "null";
        private int m_iChangedActorId;
        /// <summary>
        /// Stored as its integer value in CHANGEACTOR_TYPE. Neither SetParas nor any property
        /// changes it; only the constructor and spliteServicePackage set it.
        /// </summary>
        private enumActorType m_enumChangedActorType;
        private int m_iChangedCloneIndex;
        
        public MCChangeHsvAction()
            : base()
        {
            StrActionName = "ChangeHsvAction";
            this.m_enumActionType = enumEventAction.CHANGE_HSV;
            m_iChangedCloneIndex = 0;
            m_enumChangedActorType = enumActorType.NORMALEDIT_ACTOR;
            // Registration runs on every construction, so each instance made is added to the
            // manager, including one made only to parse a package. It happens before
            // m_strActionFormat is assigned below.
            global::MiveNor.MCEventActionManager.getInstance().addMCEventAction(this);
            // Placeholders {0} to {6} must stay in the same order as the arguments in
            // generateServicePackage. The element names must match the XPaths in
            // spliteServicePackage, or a written package cannot be read back.
            m_strActionFormat =
                "\r\n            <!--Action Paras-->"
                + "\r\n            <ACTION_PARAS>"
                + "\r\n\t            <CHANGEACTOR_TYPE>{0}</CHANGEACTOR_TYPE>"
                + "\r\n\t            <CHANGEACTOR_ID>{1}</CHANGEACTOR_ID>"
                + "\r\n\t            <CHANGEACTOR_NAME>{2}</CHANGEACTOR_NAME>"
                + "\r\n\t            <CHANGEACTOR_CLONEINDEX>{3}</CHANGEACTOR_CLONEINDEX>"
                + "\r\n\t            <HSV_H>{4}</HSV_H>"
                + "\r\n                <HSV_S>{5}</HSV_S>"
                + "\r\n                <HSV_V>{6}</HSV_V>"
                + "\r\n            </ACTION_PARAS>"
                ;

        }
        public string ActorName
        {
            set { m_strChangedActorName = value; }
            get { return m_strChangedActorName; }
        }
        public int CloneIndex
        {
            set { m_iChangedCloneIndex = value; }
            get { return m_iChangedCloneIndex; }
        }
        private float hsv_h;
        public float Hsv_h
        {
            set
            {
                hsv_h = value;
            }
            get
            {
                return hsv_h;
            }
        }
        private float hsv_s;
        public float Hsv_s
        {
            set
            {
                hsv_s = value;
            }
            get
            {
                return hsv_s;
            }
        }
        private float hsv_v;
        public float Hsv_v
        {
            set
            {
                hsv_v = value;
            }
            get
            {
                return hsv_v;
            }
        }
        //*参数ID查找较慢
        //*参数字符串一般空白，调用处位于上而下，编辑器下空白直接用所选的动画
        public void SetParas(int _iChangedActorId, string _strChangedActorName, int _iChangedCloneIndex, float h, float s, float v)
        {
            // Sets every serialized value except the actor type, which keeps its constructor
            // default or the last parsed value.
            this.m_iChangedActorId = _iChangedActorId;
            this.m_strChangedActorName = _strChangedActorName;
            this.m_iChangedCloneIndex = _iChangedCloneIndex;
            this.hsv_h = h;
            this.hsv_s = s;
            this.hsv_v = v;


        }
        /// <summary>
        /// Fills the template and keeps the result in m_strActionService as well as returning it.
        /// The name is escaped so XML special characters survive: a name A&lt;B is written as
        /// A&amp;lt;B, and InnerText turns it back into A&lt;B when parsing. With h=0.5, s=1 and
        /// v=0.25, the colour elements hold 0.5, 1 and 0.25.
        /// </summary>
        public override string generateServicePackage()
        {
            // Floats are formatted with the invariant culture, so 0.5 is written as "0.5" on every
            // system; spliteServicePackage reads it back with the same culture.
            m_strActionService = string.Format(CultureInfo.InvariantCulture,
                m_strActionFormat
                , (int)m_enumChangedActorType
                , m_iChangedActorId
                , SecurityElement.Escape(m_strChangedActorName)
                , m_iChangedCloneIndex
                , hsv_h
                , hsv_s
                , hsv_v
                );
            return m_strActionService;

        }
        /// <summary>
        /// Expects the node that contains ACTION_PARAS, not ACTION_PARAS itself, because every
        /// XPath starts with that element. If an element is missing, SelectSingleNode returns null
        /// and the InnerText access throws. Otherwise the method returns 0.
        /// </summary>
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            string strPackageBase = "ACTION_PARAS/";
            // The cast accepts any integer, including one that matches no enumActorType member.
            this.m_enumChangedActorType = (enumActorType)(int.Parse(_actionParasNode.SelectSingleNode(strPackageBase + "CHANGEACTOR_TYPE").InnerText));
            this.m_iChangedActorId = int.Parse(_actionParasNode.SelectSingleNode(strPackageBase + "CHANGEACTOR_ID").InnerText);
            // TrimEnd drops trailing whitespace, so a name that ends in spaces comes back without
            // them.
            this.m_strChangedActorName = _actionParasNode.SelectSingleNode(strPackageBase + "CHANGEACTOR_NAME").InnerText.TrimEnd();
            this.m_iChangedCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strPackageBase + "CHANGEACTOR_CLONEINDEX").InnerText);
            this.hsv_h = Convert.ToSingle(_actionParasNode.SelectSingleNode(strPackageBase + "HSV_H").InnerText, CultureInfo.InvariantCulture);
            this.hsv_s = Convert.ToSingle(_actionParasNode.SelectSingleNode(strPackageBase + "HSV_S").InnerText, CultureInfo.InvariantCulture);
            this.hsv_v = Convert.ToSingle(_actionParasNode.SelectSingleNode(strPackageBase + "HSV_V").InnerText, CultureInfo.InvariantCulture);
            return 0;
        }
    }
}
