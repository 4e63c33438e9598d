/*
 * A concrete action that changes the scale and angle of a named actor. It registers itself with
 * the action manager when constructed. It writes its fields into an ACTION_PARAS fragment that the
 * event classes embed in EVENT_ACTION, and reads them back from the ACTION_PARAS node of a reply.
 * Writing and reading use the same element names, so each field sent comes back in the same slot.
 */
using System;
using System.Globalization;
using System.Security;
using System.Xml;
using SyleTec.MiveNor.ServiceList;
using MiveNor;

namespace SyleTec.MiveNor.MCEventService.MCAction
{
    public class MCChangeScaleAngleAction : MCEventServiceAction
    {
        private int m_iChangedActorId = 0;
        /// <summary>
        /// The text null stands in for an actor name until SetParas or a reply fills one in.
        /// </summary>
        private string m_strChangedActorName = "null";

        public string ActorName
        {
            get { return this.m_strChangedActorName; }
            set { this.m_strChangedActorName = value; }
        }
        /// <summary>
        /// Written as its integer value, so spliteServicePackage can cast the parsed number
        /// straight back to the enum.
        /// </summary>
        private enumActorType m_enumChangedActorType;
        private int m_iChangedCloneIndex;
        public int CloneIndex
        {
            get { return this.m_iChangedCloneIndex; }
            set { this.m_iChangedCloneIndex = value; }
        }

        private float scalex;
        public float Scalex
        {
            get { return scalex; }
            set { scalex = value; }
        }
        private float scaley;
        public float Scaley
        {
            get { return scaley; }
            set { scaley = value; }
        }
        private int angle;
        public int Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        //设置服务参数
        public void SetParas(
            int _iChangedActorId,
            string _strChangedActorName,
            int _iChangedCloneIndex,
            float _scalex,
            float _scaley,
            int _angle
        )
        {
            // Overwrites all parameter fields at once. The actor type is left as the constructor
            // or the last parsed reply set it.
            m_iChangedActorId = _iChangedActorId;
            m_strChangedActorName = _strChangedActorName;
            m_iChangedCloneIndex = _iChangedCloneIndex;
            scalex = _scalex;
            scaley = _scaley;
            angle = _angle;
        }

        //构造函数
        public MCChangeScaleAngleAction()
        {
            //初始化父类成变量
            this.StrActionName = "ChangeScaleAngleAction";
            m_enumActionType = enumEventAction.CHANGE_SCALE_ANGLE;  //动作服务

            //初始化参数
            m_iChangedCloneIndex = 0;
            // Defaults are clone index 0 and a normal edit actor, set before the instance hands
            // itself to the action manager.
            m_enumChangedActorType = enumActorType.NORMALEDIT_ACTOR;

            //将自身添加到Action管理列表
            MCEventActionManager.getInstance().addMCEventAction(this);

            //动作参数头
            m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
	            <CHANGEACTOR_TYPE>{0}</CHANGEACTOR_TYPE>
	            <CHANGEACTOR_ID>{1}</CHANGEACTOR_ID>
	            <CHANGEACTOR_NAME>{2}</CHANGEACTOR_NAME>
	            <CHANGEACTOR_CLONEINDEX>{3}</CHANGEACTOR_CLONEINDEX>
	            <SCALEX>{4}</SCALEX>
                <SCALEY>{5}</SCALEY>
                <ANGLE>{6}</ANGLE>
            </ACTION_PARAS>";
        }

        /// <summary>
        /// Fills the format with the current fields and keeps the result in m_strActionService. The
        /// name is escaped, so a name containing '&lt;' or '&amp;' stays text.
        /// </summary>
        public override string generateServicePackage()
        {
            // The floats are formatted with the invariant culture, so a comma-decimal locale also
            // writes 1.5.
            m_strActionService = string.Format(CultureInfo.InvariantCulture, m_strActionFormat,
                ((int)m_enumChangedActorType),
                m_iChangedActorId,
                SecurityElement.Escape(m_strChangedActorName),
                m_iChangedCloneIndex,
                scalex,
                scaley,
                angle
            );
            // The event's generateServicePackage places this fragment unescaped inside
            // EVENT_ACTION, so it travels as child elements. Example: scale 1.5 and 2 with angle
            // 90 give <SCALEX>1.5</SCALEX>, <SCALEY>2</SCALEY>, <ANGLE>90</ANGLE>.
            return m_strActionService;
        }

        /// <summary>
        /// Expects the EVENT_ACTION node, so each lookup is relative to it, for example
        /// ACTION_PARAS/SCALEX. A missing element makes SelectSingleNode return null and the
        /// InnerText access throw. A non-numeric value makes the parse throw, and the fields read
        /// before it stay changed.
        /// </summary>
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            string prefix = "ACTION_PARAS/";

            this.m_enumChangedActorType = (enumActorType)(int.Parse(_actionParasNode.SelectSingleNode(prefix + "CHANGEACTOR_TYPE").InnerText));
            m_iChangedActorId = int.Parse(_actionParasNode.SelectSingleNode(prefix + "CHANGEACTOR_ID").InnerText);
            // Trailing whitespace is cut from the name; leading whitespace stays.
            m_strChangedActorName = _actionParasNode.SelectSingleNode(prefix + "CHANGEACTOR_NAME").InnerText.TrimEnd();
            m_iChangedCloneIndex = int.Parse(_actionParasNode.SelectSingleNode(prefix + "CHANGEACTOR_CLONEINDEX").InnerText);
            // Parsed with the invariant culture, the same way the values are written, whatever the
            // locale of either end.
            scalex = Convert.ToSingle(_actionParasNode.SelectSingleNode(prefix + "SCALEX").InnerText, CultureInfo.InvariantCulture);
            scaley = Convert.ToSingle(_actionParasNode.SelectSingleNode(prefix + "SCALEY").InnerText, CultureInfo.InvariantCulture);
            // The angle must be a whole number; a value such as 45.5 throws a FormatException.
            angle = Convert.ToInt32(_actionParasNode.SelectSingleNode(prefix + "ANGLE").InnerText);

            // Always 0; failures surface only as exceptions.
            return 0;
        }
    }
}
