/*
 * Holds shared value types and sets of fixed names. MCDoDesc and MCDoDesc2 record a do's ID, UID,
 * name and type, and MCDoDesc2 also records its parent's. ActivationEventLine, MCFontDesc,
 * MCCCursorDesc and POSITION carry line ends, font settings, a color and a point. The remaining
 * classes hold only string names, as constants or static fields. Nothing here does more than store
 * and return values.
 */
using System;
using System.Drawing;

namespace SyleTec.MiveNor.ServiceList
{
    /// <summary>
    /// String comparison with == in C# is ordinal and case-sensitive, so callers must match this
    /// exact uppercase text.
    /// </summary>
    public class MCGestureType
    {

        //缩放/
        public const string FINGER_ALL = "FINGER_ALL";
        public const string FINGER_ZOOMOUT = "FINGER_ZOOMOUT";
        public const string FINGER_ZOOMIN = "FINGER_ZOOMIN";

        //翻页
        public const string FLIP_LEFT = "FLIP_LEFT";
        public const string FLIP_RIGHT = "FLIP_RIGHT";
        public const string FLIP_UP = "FLIP_UP";
        public const string FLIP_DOWN = "FLIP_DOWN";

    }

    /// <summary>
    /// Stores two end points as four integers, all 0 until Set is called.
    /// </summary>
    public class ActivationEventLine
    {
        int m_x1;
        int m_y1;
        int m_x2;
        int m_y2;

        public void Set(int _x1, int _y1, int _x2, int _y2)
        {
            m_x1 = _x1;
            m_y1 = _y1;
            m_x2 = _x2;
            m_y2 = _y2;
        }
        /// <summary>
        /// The ref parameters receive the stored values, and C# requires the caller's variables to
        /// be assigned before the call.
        /// </summary>
        public void Get(ref int _x1, ref int _y1, ref int _x2, ref int _y2)
        {
            _x1 = m_x1;
            _y1 = m_y1;
            _x2 = m_x2;
            _y2 = m_y2;
        }
    }

    /// <summary>
    /// [Serializable] lets runtime serialization write every field, including the private m_parent.
    /// </summary>
    [Serializable]
    public class MCDoDesc
    {

        /// <summary>
        /// With no constructor, m_id and m_type start at 0 and the strings at null. This differs
        /// from MCDoDesc2, whose defaults are -1 and empty text.
        /// </summary>
        public int m_id;

        public string m_uid;

        public string m_desc;
        public int m_type; //控制不同类型do的图示（目前未采用）

        MCDoDesc m_parent;  //do嵌套时记录父do的信息

        /// <summary>
        /// Changes only the UID and name; the ID and type keep their values.
        /// </summary>
        public void Set(string uuid, string doName)//记录每个do的名字和Uid
        {
            m_uid = uuid;
            m_desc = doName;

        }

        /// <summary>
        /// The parameter order differs from MCDoDesc2.SetDoDesc: here the ID comes first, while
        /// there it follows the name.
        /// </summary>
        public void SetDoDesc(int _id, string uuid, string doName, int _type)
        {
            m_uid = uuid;
            m_desc = doName;
            m_id = _id;
            m_type = _type;

        }

        /// <summary>
        /// The properties and the public fields reach the same storage, so either way of access
        /// gives the same value.
        /// </summary>
        public string Desc
        {
            set { m_desc = value; }
            get { return m_desc; }
        }
        
        public string UUID
        {
            set { m_uid = value; }
            get { return m_uid; }
        }

        public int ID
        {
            set { m_id = value; }
            get { return m_id; }
        }

        public int TYPE
        {
            set { m_type = value; }
            get { return m_type; }
        }
    }

    /// <summary>
    /// Keeps its own description and its parent's side by side. The constructor marks unset IDs and
    /// types with -1 and unset strings with empty text.
    /// </summary>
    [Serializable]
    public class MCDoDesc2
    {

        private string m_desc;
        private int m_id;
        private string m_uuid;
        private int m_type;  //控制不同类型do的图示（目前未采用）

        private string m_parentDesc;
        private int m_parentId;
        private string m_parentUuid;
        private int m_parentType;   //do嵌套时记录父do的信息

        public MCDoDesc2()
        {
            m_desc = "";
            m_id = -1;
            m_uuid = "";
            m_type = -1;

            m_parentDesc = "";
            m_parentId = -1;
            m_parentUuid = "";
            m_parentType = -1;

        }

        /// <summary>
        /// Leaves the ID and type as they were, which is -1 on a new object.
        /// </summary>
        public void Set(string _uuid, string _doName)//记录每个do的名字和Uid
        {
            m_uuid = _uuid;
            m_desc = _doName;

        }

        public void SetDoDesc(string _uuid, string _doName, int _id, int _type)
        {
            m_uuid = _uuid;
            m_desc = _doName;
            m_id = _id;
            m_type = _type;

        }

        /// <summary>
        /// Sets all four parent values in one call; each parent value also has its own setter
        /// method.
        /// </summary>
        public void SetParentDoDesc(string _uuid, string _doName, int _id, int _type)
        {
            m_parentUuid = _uuid;
            m_parentDesc = _doName;
            m_parentId = _id;
            m_parentType = _type;
        }


        #region 成员操作函数
        /// <summary>
        /// Each value has a pair of same-named methods: without an argument it returns the value,
        /// and with one it sets the value.
        /// </summary>
        public int Type()
        {
            return this.m_type;
        }

        public void Type(int val)
        {
            this.m_type = val;
        }

        public int Id()
        {
            return this.m_id;
        }

        /// <summary>
        /// Private, so outside code can set the ID only through SetDoDesc.
        /// </summary>
        private void Id(int val)
        {
            this.m_id = val;
        }

        public string Uuid()
        {
            return this.m_uuid;
        }

        public void Uuid(string val)
        {
            this.m_uuid = val;
        }


        public string Desc()
        {
            return this.m_desc;
        }

        public void Desc(string val)
        {
            this.m_desc = val;
        }

        public int ParentType()
        {
            return this.m_parentType;
        }

        public void ParentType(int val)
        {
            this.m_parentType = val;
        }

        public int ParentId()
        {
            return this.m_parentId;
        }

        public void ParentId(int val)
        {
            this.m_parentId = val;
        }

        public string ParentUuid()
        {
            return this.m_parentUuid;
        }

        public void ParentUuid(string val)
        {
            this.m_parentUuid = val;
        }


        public string ParentDesc()
        {
            return this.m_parentDesc;
        }

        public void ParentDesc(string val)
        {
            this.m_parentDesc = val;
        }

        #endregion

    }

    #region 概要: 文本显示需要记录的数据类型
    /// <summary>
    /// Plain holder with no defaults: the string starts null and the numbers start at 0. Nothing
    /// here checks the ranges of the style or smoothing values.
    /// </summary>
    public class MCFontDesc
    {
        public string m_strFontName;
        public int m_iFontSize;
        public int m_iRed;
        public int m_iGreen;
        public int m_iBlue;
        public int m_enumFontStyle;
        public int m_iFontSmooth;


    }
    #endregion
    #region 概要: 显示颜色数据类型
    /// <summary>
    /// Keeps only red, green and blue; the color's alpha is dropped.
    /// </summary>
    public class MCCCursorDesc
    {
        public int m_iRed;
        public int m_iGreen;
        public int m_iBlue;

        public MCCCursorDesc(Color c)
        {
            // Color channels are bytes, so each stored value lies between 0 and 255.
            m_iRed = c.R;
            m_iBlue = c.B;
            m_iGreen = c.G;
        }
    }
    #endregion

    #region 概要: 坐标点
    /// <summary>
    /// Mutable point: the properties can change both coordinates after construction.
    /// </summary>
    public class POSITION
    {
        private int m_iLocalX;
        private int m_iLocalY;

        public POSITION(int _iLocalX, int _iLocalY)
        {
            m_iLocalX = _iLocalX;
            m_iLocalY = _iLocalY;
        }

        public int ILocalX
        {
            set { m_iLocalX = value; }
            get { return m_iLocalX; }
        }

        public int ILocalY
        {
            set { m_iLocalY = value; }
            get { return m_iLocalY; }
        }
    }
    #endregion

    /// <summary>
    /// Instances carry no data. The values are static fields rather than constants, so they can be
    /// reassigned at runtime and cannot serve as switch case labels.
    /// </summary>
    public class enumCustomVarType
    {
        public enumCustomVarType()
        {
        }

        public static String INTEGER = "Integer";
        public static String REAL = "Real";
        public static String STRING = "String";
    }

    public class enumCustomVarScope
    {
        public enumCustomVarScope()
        {

        }

        public static String GLOBAL = "Global";
        public static String ACTORVAR = "Actor variable";
    }

    /// <summary>
    /// Three choices, each held as its display text.
    /// </summary>
    public class enumMovedActor
    {
        public enumMovedActor()
        {
        }

        public static String EventActorOnly = "Event Actor Only";
        public static String CollideActorOnly = "Collide Actor Only";
        public static String BothActors = "Both Actors";
    }

    public class enumMassCalcType
    {
        public enumMassCalcType()
        {

        }

        public static String USECALCULATED = "Use Calculated";

        public static String SPECIFY = "Specify";
    }

    /// <summary>
    /// Mixed case is kept as written, e.g. "x" and "Both", so comparisons must use the same case.
    /// </summary>
    public class enumEffectAxis
    {
        public enumEffectAxis()
        {

        }

        public static String X = "x";
        public static String Y = "y";
        public static String BOTH = "Both";
        public static String NONE = "none";
    }
    /// <summary>
    /// Declares no values.
    /// </summary>
    public class enumPlayMode
    {
        public enumPlayMode()
        {
        }

    }

    /// <summary>
    /// Seven side choices; the combined ones, such as "Top Or Bottom Side", are separate strings
    /// rather than combinations of the single sides.
    /// </summary>
    public class enumCollisionCondition
    {
        public enumCollisionCondition()
        {
        }

        public static string strAnySide = "Any Side";
        public static string strLeftSide = "Left Side";
        public static string strTopSide = "Top Side";
        public static string strBottomSide = "Bottom Side";
        public static string strRightSide = "Right Side";
        public static string strTopOrBottom = "Top Or Bottom Side";
        public static string strLeftOrRight = "Left Or Right Side";
    }

    public class enumMouseButton
    {
        public enumMouseButton()
        {
        }

        public static string Left = "Left";
        public static string Right = "Right";
        public static string Middle = "Middle";
    }

    /// <summary>
    /// Unlike the sets above, these are const. They can therefore appear in switch case labels, and
    /// their values are copied into calling code at compile time.
    /// </summary>
    public class enumEventName
    {
        public enumEventName()
        {
        }

        /// <summary>
        /// The values contain spaces and mixed case, e.g. "Draw Actor", so a match needs the exact
        /// text.
        /// </summary>
        public const string EV_DRAWACTOR = "Draw Actor";
        public const string EV_ANIMATION_FINISH = "Animation Finish";
        public const string EV_PATH_FINISH = "Path Finish";
        public const string EV_CREATE = "Create Actor";
        public const string EV_KEY_DOWN = "Key Down";
        public const string EV_KEY_UP = "Key Up";
        public const string EV_COLLISION = "Collision";
        public const string EV_COLLISION_FINISH = "Collision Finish";
        public const string EV_TIMER = "Timer";
        public const string EV_MESSAGE = "Message";
        public const string EV_ERROR = "Error";
        public const string EV_MULTIGESTURE = "Multi Gesture";
        public const string EV_LONGPRESS = "Long Press";
        public const string EV_MOUSE_BUTTON_DOWN = "Mouse Button Down";
        public const string EV_MOUSE_BUTTON_UP = "Mouse Button Up";
        public const string EV_MOUSE_ENTER = "Mouse Enter";
        public const string EV_MOUSE_LEAVE = "Mouse Leave";
        public const string EV_MOVE_FINISH = "Move Finish";
        public const string EV_DESTROY_ACTOR = "Destroy Actor";
        public const string EV_OUT_OF_VISION = "Out of Vision";
        public const string EV_ACTIVATION_EVENT = "Activation Event";
        public const string EV_ACTIVATION_EVENT_SEND = "Activation Event(Send)";
        public const string EV_CONTACT = "Contact";
        public const string EV_NETFINISH = "NetFinish";

        public const string EV_Click = "Click";
        public const string EV_ON_FLING = "Fliping Event";
        public const string EV_CUST_MESSAGE = "Custom Message";
        public const string EV_FOCUS = "GetFocus";  //获得焦点
        public const string EV_LOST_FOCUS = "LostFocus";  //失去焦点
        public const string EV_ALLEVENT = "All Events";
    }

    /// <summary>
    /// Static strings like the other sets; PERIODIC and RANDOM are its only two values.
    /// </summary>
    public class enumTimerType
    {
        public enumTimerType()
        {
        }

        public static string PERIODIC = "Periodic";

        public static string RANDOM = "Random";
    }

    /// <summary>
    /// FOREVER and SPECIFY are its only two values, also held as reassignable static strings.
    /// </summary>
    public class enumTimerRunType
    {
        public enumTimerRunType()
        {
        }

        public static string FOREVER = "Forever";

        public static string SPECIFY = "Specify Quantity";
    }
    
}
