/*
 * Holds one event action that changes an actor's physical settings and turns it into an XML
 * fragment and back. The settings are three body flags, density, friction, restitution, linear and
 * angular damping, and X and Y velocity. Construction registers the instance with
 * MCEventActionManager and stores the template. SetParas or the properties fill the fields,
 * generateServicePackage writes them into the template, and spliteServicePackage reads them back.
 * The flags travel as 1 or 0, and the floats use the invariant culture in both directions.
 */
using MiveNor.MCEventService;
using System.Globalization;
using System.Security;
using System.Xml;
using SyleTec.MiveNor.ServiceList;
namespace SyleTec.MiveNor.MCEventService.MCAction
{
    public class MCChangePhysicalAttributesAction : global::MiveNor.MCEventServiceAction
    {
        /// <summary>
        /// Written into CHANGEACTOR_NAME. It holds the literal text "null" until a name is given.
        /// </summary>
        private string m_strChangedActorName = "null";
        private int m_iChangedActorId;
        /// <summary>
        /// Stored as its integer value in CHANGEACTOR_TYPE. SetParas leaves it alone, so only the
        /// constructor and spliteServicePackage set it.
        /// </summary>
        private enumActorType m_enumChangedActorType;
        private int m_iChangedCloneIndex;
        
        public MCChangePhysicalAttributesAction()
            : base()
        {
            StrActionName = "ChangePhysicalAttributesAction";
            this.m_enumActionType = enumEventAction.CHANGE_PHYSICAL_ATTRIBUTES;
            m_iChangedCloneIndex = 0;
            m_enumChangedActorType = enumActorType.NORMALEDIT_ACTOR;
            // Every construction adds the instance to the shared manager, whether it is built to
            // be written or only to parse a package. This happens before the template below is
            // assigned.
            global::MiveNor.MCEventActionManager.getInstance().addMCEventAction(this);
            // Placeholders {0} to {13} must stay in the same order as the fourteen arguments in
            // generateServicePackage. The element names must match the XPaths in
            // spliteServicePackage for a written package to read back.
            m_strActionFormat =
                "\r\n            <!--Action Paras-->"
                + "\r\n            <ACTION_PARAS>"
                + "\r\n\t            <CHANGEACTOR_TYPE>{0}</CHANGEACTOR_TYPE>"
                + "\r\n\t            <CHANGEACTOR_ID>{1}</CHANGEACTOR_ID>"
                + "\r\n\t            <CHANGEACTOR_NAME>{2}</CHANGEACTOR_NAME>"
                + "\r\n\t            <CHANGEACTOR_CLONEINDEX>{3}</CHANGEACTOR_CLONEINDEX>"
                + "\r\n\t            <ENABLEBOX2DBODY>{4}</ENABLEBOX2DBODY>"
                + "\r\n                <ISSTATICBODY>{5}</ISSTATICBODY>"
                + "\r\n                <ISCIRCLEBODY>{6}</ISCIRCLEBODY>"
                + "\r\n                <DENSITY>{7}</DENSITY>"
                + "\r\n                <FRICTION>{8}</FRICTION>"
                + "\r\n                <RESTITUTION>{9}</RESTITUTION>"
                + "\r\n                <LINEARDAMPING>{10}</LINEARDAMPING>"
                + "\r\n                <ANGULARDAMPING>{11}</ANGULARDAMPING>"
                + "\r\n                <XVELOCITY>{12}</XVELOCITY>"
                + "\r\n                <YVELOCITY>{13}</YVELOCITY>"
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
        /// <summary>
        /// This flag and the two below it have no boolean form in the template. They are written as
        /// 1 for true and 0 for false.
        /// </summary>
        private bool enableBox2dBody;
        public bool EnableBox2dBody
        {
            set
            {
                enableBox2dBody = value;
            }
            get
            {
                return enableBox2dBody;
            }
        }
        private bool isstaticBody;
        public bool IsstaticBody
        {
            set
            {
                isstaticBody = value;
            }
            get
            {
                return isstaticBody;
            }
        }
        private bool iscircleBody;
        public bool IscircleBody
        {
            set
            {
                iscircleBody = value;
            }
            get
            {
                return iscircleBody;
            }
        }
        /// <summary>
        /// Density and the six float fields after it are written with the invariant culture, so 0.5
        /// is written as 0.5 whatever the machine's settings.
        /// </summary>
        private float density;
        public float Density
        {
            set
            {
                density = value;
            }
            get
            {
                return density;
            }
        }
        private float friction;
        public float Friction
        {
            set
            {
                friction = value;
            }
            get
            {
                return friction;
            }
        }
        private float restitution;
        public float Restitution
        {
            set
            {
                restitution = value;
            }
            get
            {
                return restitution;
            }
        }
        private float linearDamping;
        public float LinearDamping
        {
            set
            {
                linearDamping = value;
            }
            get
            {
                return linearDamping;
            }
        }
        private float angularDamping;
        public float AngularDamping
        {
            set
            {
                angularDamping = value;
            }
            get
            {
                return angularDamping;
            }
        }
        private float xvelocity;
        public float Xvelocity
        {
            set
            {
                xvelocity = value;
            }
            get
            {
                return xvelocity;
            }
        }
        private float yvelocity;
        public float Yvelocity
        {
            set
            {
                yvelocity = value;
            }
            get
            {
                return yvelocity;
            }
        }
        //*参数ID查找较慢
        //*参数字符串一般空白，调用处位于上而下，编辑器下空白直接用所选的动画
        public void SetParas(int _iChangedActorId, string _strChangedActorName, int _iChangedCloneIndex,bool _enableBox2dBody,bool _isstaticBody,bool _iscircleBody,float _density,float _friction,float _restitution,float _linearDamping,float _angularDamping,float _xvelocity,float _yvelocity)
        {
            // Sets all thirteen values passed in. The actor type is not among them and keeps its
            // constructor default or the last parsed value.
            this.m_iChangedActorId = _iChangedActorId;
            this.m_strChangedActorName = _strChangedActorName;
            this.m_iChangedCloneIndex = _iChangedCloneIndex;
            this.enableBox2dBody = _enableBox2dBody;
            this.isstaticBody = _isstaticBody;
            this.iscircleBody = _iscircleBody;
            this.density = _density;
            this.friction = _friction;
            this.restitution = _restitution;
            this.linearDamping = _linearDamping;
            this.angularDamping = _angularDamping;
            this.xvelocity = _xvelocity;
            this.yvelocity = _yvelocity;


        }
        /// <summary>
        /// Fills the template and keeps the result in m_strActionService as well as returning it.
        /// Example: with enableBox2dBody true, isstaticBody false and density 1.5, the output holds
        /// &lt;ENABLEBOX2DBODY&gt;1&lt;/ENABLEBOX2DBODY&gt;,
        /// &lt;ISSTATICBODY&gt;0&lt;/ISSTATICBODY&gt; and &lt;DENSITY&gt;1.5&lt;/DENSITY&gt;. The
        /// name is escaped so characters such as &lt; and &amp; survive as XML.
        /// </summary>
        public override string generateServicePackage()
        {
            m_strActionService = string.Format(CultureInfo.InvariantCulture,
                m_strActionFormat
                , (int)m_enumChangedActorType
                , m_iChangedActorId
                , SecurityElement.Escape(m_strChangedActorName)
                , m_iChangedCloneIndex
                , (enableBox2dBody ? 1 : 0)
                , (isstaticBody ? 1 : 0)
                , (iscircleBody ? 1 : 0)
                , density
                , friction
                , restitution
                , linearDamping
                , angularDamping
                , xvelocity
                , yvelocity
                );
            return m_strActionService;

        }
        /// <summary>
        /// Expects the node that contains ACTION_PARAS, since every XPath begins with that element.
        /// Each of the fourteen elements must be present; a missing one makes SelectSingleNode
        /// return null and the InnerText access throw.
        /// </summary>
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            string strPackageBase = "ACTION_PARAS/";
            // The cast accepts any integer, even one that matches no enumActorType member.
            this.m_enumChangedActorType = (enumActorType)(int.Parse(_actionParasNode.SelectSingleNode(strPackageBase + "CHANGEACTOR_TYPE").InnerText));
            this.m_iChangedActorId = int.Parse(_actionParasNode.SelectSingleNode(strPackageBase + "CHANGEACTOR_ID").InnerText);
            // TrimEnd drops trailing whitespace from the name, so a name that ends in spaces does
            // not come back unchanged.
            this.m_strChangedActorName = _actionParasNode.SelectSingleNode(strPackageBase + "CHANGEACTOR_NAME").InnerText.TrimEnd();
            this.m_iChangedCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(strPackageBase + "CHANGEACTOR_CLONEINDEX").InnerText);
            // Convert.ToInt32 accepts only whole numbers. 0 gives false, any other integer such as
            // 2 gives true, and text such as true throws FormatException.
            this.enableBox2dBody =(System.Convert.ToInt32( _actionParasNode.SelectSingleNode(strPackageBase + "ENABLEBOX2DBODY").InnerText)==0?false:true);
            this.isstaticBody = (System.Convert.ToInt32(_actionParasNode.SelectSingleNode(strPackageBase + "ISSTATICBODY").InnerText) == 0 ? false : true);
            this.iscircleBody = (System.Convert.ToInt32(_actionParasNode.SelectSingleNode(strPackageBase + "ISCIRCLEBODY").InnerText) == 0 ? false : true);
            // float.Parse uses the invariant culture, which matches how string.Format wrote the
            // value whatever the machine settings.
            this.density = float.Parse(_actionParasNode.SelectSingleNode(strPackageBase + "DENSITY").InnerText, CultureInfo.InvariantCulture);
            // Each float element must hold a plain number. An empty element makes float.Parse
            // throw FormatException.
            this.friction = float.Parse(_actionParasNode.SelectSingleNode(strPackageBase + "FRICTION").InnerText, CultureInfo.InvariantCulture);
            this.restitution = float.Parse(_actionParasNode.SelectSingleNode(strPackageBase + "RESTITUTION").InnerText, CultureInfo.InvariantCulture);
            this.linearDamping = float.Parse(_actionParasNode.SelectSingleNode(strPackageBase + "LINEARDAMPING").InnerText, CultureInfo.InvariantCulture);
            this.angularDamping = float.Parse(_actionParasNode.SelectSingleNode(strPackageBase + "ANGULARDAMPING").InnerText, CultureInfo.InvariantCulture);
            this.xvelocity = float.Parse(_actionParasNode.SelectSingleNode(strPackageBase + "XVELOCITY").InnerText, CultureInfo.InvariantCulture);
            this.yvelocity = float.Parse(_actionParasNode.SelectSingleNode(strPackageBase + "YVELOCITY").InnerText, CultureInfo.InvariantCulture);
            // Returns 0 whenever every element parses. Failures show up as exceptions, not as
            // another return value.
            return 0;
        }
    }
}
