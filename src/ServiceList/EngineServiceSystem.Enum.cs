namespace SyleTec.MiveNor.ServiceList
{
    /// <summary>
    /// 服务列表编号
    /// </summary>
    public enum enumService
    {
        /// <summary>
        /// 创建角色编辑容器
        /// </summary>
        CREATE_ACTOR = 1000,
        /// <summary>
        /// 路径容器编号
        /// </summary>
        PATH_ACTOR = 1001,
        /// <summary>
        /// 删除角色编辑容器
        /// </summary>
        DELETE_ACTOR = 1002,
        /// <summary>
        /// 获取角色比例与角度
        /// </summary>
        GET_ACTORSCALEROTATE = 1003,
        /// <summary>
        /// 获取角色图片属性
        /// </summary>
        GET_ACTORPROPS = 1004,
        /// <summary>
        /// 获取事件运作动作
        /// </summary>
        GET_EVENTACTION = 1005,
        /// <summary>
        /// 获取事件运作动作（FOR 保存ini文件）
        /// </summary>
        GET_EVENTACTION2 = 1006,
        /// <summary>
        /// 获取事件运作动作 MULTI （FOR 保存ini文件）
        /// </summary>
        GET_EVENTSACTION2 = 1007,
        /// <summary>
        /// 更新图片属性
        /// </summary>
        UPDATE_ACTORPROPS = 1008,
        /// <summary>
        /// 添加图片动画
        /// </summary>
        ADD_ACTORANIMATION = 1009,
        /// <summary>
        /// 删除图片动画
        /// </summary>
        DELETE_ACTORANIMATION = 1010,
        /// <summary>
        /// 更新图片动画
        /// </summary>
        UPDATE_ACTORANIMATION = 1011,
        /// <summary>
        /// 获取图片动画
        /// </summary>
        GET_ACTORANIMATION = 1012,
        /// <summary>
        /// 新增序列动画
        /// </summary>
        ADD_ACTORANIMATIONSEQ = 1013,
        /// <summary>
        /// 更新序列动画
        /// </summary>
        UPDATE_ACTORANIMATIONSEQ = 1014,
        /// <summary>
        /// 获取序列动画
        /// </summary>
        GET_ACTORANIMATIONSEQ = 1015,
        /// <summary>
        /// 设定文字FONT
        /// </summary>
        SET_ACTORTEXTFONT = 1016,
        /// <summary>
        /// 复制角色
        /// </summary>
        CLONE_ACTOR = 1017,
        /// <summary>
        /// 复制角色
        /// </summary>
        SERIALCLONE_ACTOR = 1018,
        /// <summary>
        /// 复制角色
        /// </summary>
        PATHCLONE_ACTOR = 1019,
        /// <summary>
        /// 时间触发管理
        /// </summary>
        TIME_ACTOR = 1020,
        /// <summary>
        /// 更新角色名
        /// </summary>
        UPDATE_ACTORNAME = 1021,
        /// <summary>
        /// 更新角色大小
        /// </summary>
        UPDATE_ACTORSIZE = 1022,
        /// <summary>
        /// 获取角色列表
        /// </summary>
        GET_ACTORNAMELIST = 1023,
        /// <summary>
        /// 获取路径列表
        /// </summary>
        GET_PATHNAMELIST = 1024,
        /// <summary>
        /// 获取动画名称列表
        /// </summary>
        GET_ANIMATIONNAMELIST = 1025,
        /// <summary>
        /// 获取角色变数列表
        /// </summary>
        GET_ACTORMEMVARLIST = 1026,
        /// <summary>
        /// 获取自定义变数列表
        /// </summary>
        GET_CUSTOMVARLIST = 1027,
        /// <summary>
        /// 获取全局变数列表
        /// </summary>
        GET_GLOBALVARLIST = 1028,
        /// <summary>
        /// 获取系统函数列表
        /// </summary>
        GET_SYSTEMFUNCLIST = 1029,
        /// <summary>
        /// 获取自定义函数列表
        /// </summary>
        GET_CUSTOMFUNCLIST = 1030,
        /// <summary>
        /// 获取计时判断器列表
        /// </summary>
        GET_TIMERNAMELIST = 1031,
        /// <summary>
        /// 获取路径子点列表
        /// </summary>
        GET_PATHSUBPOINTLIST = 1032,
        /// <summary>
        /// 获取脚本列表
        /// </summary>
        GET_GLOBALCODEPAGENAMELIST = 1033,
        /// <summary>
        /// 获取脚本事件列表
        /// </summary>
        GET_ACTORSCRIPTACTIONDESCLIST = 1034,        
        /// <summary>
        /// 获取FONT列表
        /// </summary>
        GET_FONTNAMELIST = 1035,
        /// <summary>
        /// 获取SYSTEM FONT列表
        /// </summary>
        GET_SYSTEMFONTLIST = 1036,
        /// <summary>
        /// 获取自定义群组变数列表
        /// </summary>
        GET_CUSTOMVARGROUPNAMELIST = 1037,
        /// <summary>
        /// 获取Script所用到的音乐特效档列表
        /// </summary>
        GET_MULFILELIST = 1038,
        /// <summary>
        /// 获取角色所使用的动画列表
        /// </summary>
        GET_ALLACTORANIMATION = 1039,
        /// <summary>
        /// 获取角色所使用的克龙角色列表
        /// </summary>
        GET_ACTORCLONELIST = 1040,
        /// <summary>
        /// 取得角色的位置
        /// </summary>
        GET_ACTORPOSITION = 1041,
        /// <summary>
        /// 取得为该角色结果子角色的列表
        /// </summary>
        GET_CHILDACTORNAMELIST = 1042,
        /// <summary>
        /// 检查命名是否有重复的
        /// </summary>
        CHECK_NAME = 1043,
        /// <summary>
        /// 获取FUNC的描述
        /// </summary>
        GET_FUNCDESC = 1044,
        /// <summary>
        /// 获取Region名称列表
        /// </summary>
        GET_REGIONNAMELIST = 1045,
        /// <summary>
        /// 获取选择的模板信息,主要是单一控件的功能
        /// </summary>
        GET_TEMPINFO = 1046,
        /// <summary>
        /// 检查解压后的MCD里是否已经有了这些角色
        /// </summary>
        CHECK_TEMPCONFLICT = 1047,
        /// <summary>
        /// 检查MCT的文件是否在MCD里存在,是否有重复,有重复的去掉重复的内容
        /// </summary>
        CHECK_MCDCONFLICT = 1048,
        /// <summary>
        /// 获取角色位置大小属性
        /// </summary>
        GET_ACTORTRANS = 1049,
        /// <summary>
        /// 获取Event行数
        /// </summary>
        GET_ACTIVATIONEVENTLINES = 1050,
        /// <summary>
        /// 检查从SceneEditor传回的Actor是否是Group下的子Actor
        /// </summary>
        CHECK_HITLINE = 1051,

        /// <summary>
        /// 创建editbox控件
        /// </summary>
        SINGLE_EDITBOX = 1052,

        /// <summary>
        /// 创建eidtbox控件
        /// </summary>
        MULITI_EDITBOX = 1053,

         /// <summary>
        /// 创建password控件
        /// </summary>
        PASSWORD_EDITBOX = 1054,
#region 15. RESPONSE EVENT
        /// <summary>
        /// Create Actor
        /// </summary>
        EV_CREATE_ACTOR = 3000,
        /// <summary>
        /// Draw Actor
        /// </summary>
        EV_DRAW_ACTOR = 3001,
        /// <summary>
        /// Message
        /// </summary>
        EV_MESSAGE = 3002,
        /// <summary>
        /// Error
        /// </summary>
        EV_ERROR = 3003,
        /// <summary>
        /// Multi Gesture
        /// </summary>
        EV_MULTIGESTURE = 3004,
        /// <summary>
        /// 长按
        /// </summary>
        EV_LONG_PRESS = 3005,
        /// <summary>
        /// Destroy Actor 
        /// </summary>
        EV_DESTROY_ACTOR = 3006,
        /// <summary>
        /// Out of Vision
        /// </summary>
        EV_OUT_OF_VISION = 3007,

        /// <summary>
        /// Mouse Enter 
        /// </summary>
        EV_MOUSE_ENTER = 3008,

        /// <summary>
        /// Mouse Leave 
        /// </summary>
        EV_MOUSE_LEAVE = 3009,

        /// <summary>
        /// 移动结束
        /// </summary>
        EV_MOVE_FINISH = 3010,

        /// <summary>
        /// Collision
        /// </summary>
        EV_COLLISION = 3011,

        /// <summary>
        /// Key Down
        /// </summary>
        EV_KEY_DOWN = 3012,

        /// <summary>
        /// Key Up
        /// </summary>
        EV_KEY_UP = 3013,

        /// <summary>
        /// Collisiom Finish
        /// </summary>
        EV_COLLISION_FINISH = 3014,

        /// <summary>
        /// Timer
        /// </summary>
        EV_TIMER = 3015,

        /// <summary>
        /// Path
        /// </summary>
        EV_PATH_FINISH = 3016,

        /// <summary>
        /// Mouse Button Down
        /// </summary>
        EV_MOUSE_BUTTON_DOWN = 3017,

        /// <summary>
        /// Mouse Button Up
        /// </summary>
        EV_MOUSE_BUTTON_UP = 3018,

        /// <summary>
        /// Animation Finish
        /// </summary>
        EV_ANIMATION_FINISH = 3019,

        /// <summary>
        /// Activation Event
        /// </summary>
        EV_ACTIVATION_EVENT = 3020,

        /// <summary>
        /// EV_CONDITIONAL
        /// </summary>
        EV_CONDITIONAL = 3021,

        /// <summary>
        /// Contact
        /// </summary>
        EV_CONTACT = 3022,

        /// <summary>
        /// net
        /// </summary>
        EV_NETFINISH=3023,

        /// <summary>
        /// click base on the zorder_depth
        /// </summary>
        EV_CLICK = 3024,

        /// <summary>
        /// flip event for multi-images event
        /// </summary>
        EV_FLIPINGEVENT = 3025,

        /// <summary>
        /// 设定主动事件
        /// </summary>
        SET_ACTIVATION_EVENT = 3026,

        /// <summary>
        /// Custom Message event
        /// </summary>
        EV_CUSTMESSAGE = 3027,

        /// <summary>
        /// forceFocus
        /// </summary>
        EV_FOCUS = 3028,

        /// <summary>
        /// lostFocus
        /// </summary>
        EV_LOST_FOCUS = 3029

        #endregion
    }

    /// <summary>
    /// 事件行为
    /// </summary>
    public enum enumEventAction
    {
        /// <summary>
        /// 角色建立
        /// </summary>
        CREATE_ACTOR = 0,
        /// <summary>
        /// 改变动画
        /// </summary>
        CHANGE_ANIMATION = 1,
        /// <summary>
        /// 改变动画方向
        /// </summary>
        CHANGE_ANIMATIONDIRECTION = 2,
        /// <summary>
        /// 改变路径运动状态
        /// </summary>
        CHANGE_PATHACTION = 3,
        /// <summary>
        /// 跟随鼠标
        /// </summary>
        FOLLOW_MOUSE = 4,
        /// <summary>
        /// 改变透明度
        /// </summary>
        CHANGE_TRANSPARENCY = 5,
        /// <summary>
        /// 改变父角色
        /// </summary>
        CHANGE_PARENT = 6,
        /// <summary>
        /// 改变指标
        /// </summary>
        CHANGE_CURSOR = 7,
        /// <summary>
        /// 使用计时器
        /// </summary>
        USE_TIMER = 8,
        /// <summary>
        /// 删除角色
        /// </summary>
        DESTROY_ACTOR = 9,
        /// <summary>
        /// 取消计时器
        /// </summary>
        UNUSE_TIMER = 10,
        /// <summary>
        /// 表达式编辑
        /// </summary>
        EXPRESSION_EDITOR = 11,
        /// <summary>
        /// 碰撞状态
        /// </summary>
        COLLISION_STATE = 12,
        /// <summary>
        /// 能见条件
        /// </summary>
        VISIBILITY_STATE = 13,
        /// <summary>
        /// 脚本编辑
        /// </summary>
        SCRIPT_EDITOR = 14,
        /// <summary>
        /// 设定文字
        /// </summary>
        SET_TEXT = 15,
        /// <summary>
        /// 条件行为
        /// </summary>
        CONDITIONAL_ACTION=16,
        /// <summary>
        /// 图层深度
        /// </summary>
        CHANGE_ZDEPTH = 17,
        /// <summary>
        /// 播放音效
        /// </summary>
        PLAY_SOUND=18,
        /// <summary>
        /// 播放音乐
        /// </summary>
        PLAY_MUSIC=19,
        /// <summary>
        /// 允许完成事件
        /// </summary>
        EVENT_ENABLE=20,
        /// <summary>
        /// 不允许完成事件
        /// </summary>
        EVENT_DISABLE=21,
        /// <summary>
        /// 返回前一个位置
        /// </summary>
        TO_ANTERIOR_POSITION = 22,
        /// <summary>
        /// 移动到
        /// </summary>
        MOVE_TO=23,
        /// <summary>
        /// PHYSICAL_RESPONSE
        /// </summary>
        PHYSICAL_RESPONSE=24,
        /// <summary>
        /// 改变图片物理属性
        /// </summary>
        CHANGE_PHYSICAL_ATTRIBUTES=25,
        /// <summary>
        /// 改变比例角度
        /// </summary>
        CHANGE_SCALE_ANGLE = 26,
        /// <summary>
        /// 改变hsv
        /// </summary>
        CHANGE_HSV = 27
    }

    /// <summary>
    /// 碰撞条件
    /// </summary>
    public enum enumLinear
    {
        /// <summary>
        /// 无碰撞条件
        /// </summary>
        NONE = -1,
        /// <summary>
        /// 采用直线公式计算碰撞条件
        /// </summary>
        LINEAR = 0,
        /// <summary>
        /// 采用曲线公式计算碰撞条件
        /// </summary>
        CURVED = 1,
        /// <summary>
        /// 删除碰撞条件-不用
        /// </summary>
        DELETE = 2
    }
    /// <summary>
    /// 文字种类
    /// </summary>
    public enum enumFontType
    {
        /// <summary>
        /// TrueType字体
        /// </summary>
        TRUETYPE_FONT = 0,
        /// <summary>
        /// 图片字体
        /// </summary>
        IMAGE_FONT = 1
    }

    /// <summary>
    /// 文字样式
    /// </summary>
    public enum enumFontStyle
    {
        /// <summary>
        /// 普通
        /// </summary>
        TTF_STYLE_NORMAL = 0,
        /// <summary>
        /// 粗体
        /// </summary>
        TTF_STYLE_BOLD = 1,
        /// <summary>
        /// 斜体
        /// </summary>
        TTF_STYLE_ITALIC = 2,
        /// <summary>
        /// 下划线
        /// </summary>
        TTF_STYLE_UNDERLINE = 4
    }
    /// <summary>
    /// 节点位置
    /// </summary>
    public enum MCDoType
    {
        /// <summary>
        /// 没有覆盖节点
        /// </summary>
        NOVERRIDE,
        /// <summary>
        /// 节点被覆盖
        /// </summary>
        OVERRIDED,
        /// <summary>
        /// 节点覆盖
        /// </summary>
        OVERRIDING
    }
    /// <summary>
    /// 跟随行为作用轴
    /// </summary>
    public enum enumFollowAxis
    {
        /// <summary>
        /// 双轴
        /// </summary>
        BOTH_AXIS,
        /// <summary>
        /// 只限X轴运动
        /// </summary>
        X_AXIS,
        /// <summary>
        /// 只限Y轴运动
        /// </summary>
        Y_AXIS
    }
    /// <summary>
    /// 填充类型
    /// </summary>
    public enum enumFillType
    {
        /// <summary>
        /// Members take the implicit values 0 to 3 in declaration order. EnumFillType in the
        /// Response namespace lists the same names in the same order, so an integer cast between
        /// the two maps correctly only while both orders match. Inserting or reordering a member
        /// here shifts every later value. An unset field of this type reads as NO_INFINITE, since
        /// the default is 0.
        /// </summary>
        NO_INFINITE,
        /// <summary>
        /// X_INFINITE is 1. The Response copy describes it as infinite along the X axis.
        /// </summary>
        X_INFINITE,
        /// <summary>
        /// Y_INFINITE is 2. The Response copy describes it as infinite along the Y axis.
        /// </summary>
        Y_INFINITE,
        /// <summary>
        /// BOTH_INFINITE is 3, infinite along both axes. The number equals X_INFINITE | Y_INFINITE,
        /// but the type has no Flags attribute, so nothing here treats these values as bits.
        /// </summary>
        BOTH_INFINITE
    }

    /// <summary>
    /// 按键按下条件
    /// </summary>
    public enum enumKeyDownActionWhen
    { 
        /// <summary>
        /// 全部按键按下
        /// </summary>
        VK_ALL_KEYS_PRESSED,
        /// <summary>
        /// 按键按特定顺序按下
        /// </summary>
        VK_KEYS_PRESSED_IN_ORDER,
        /// <summary>
        /// 任一按键按下
        /// </summary>
        VK_AT_LEAST_ONE_KEY_IS_PRESSED
    }
    
    /// <summary>
    /// 模板类型
    /// </summary>
    public enum TEMPTYPE
    {
        /// <summary>
        /// 按钮模板
        /// </summary>
        BUTTON,
        /// <summary>
        /// 窗口模板
        /// </summary>
        WINDOW,
    }
    /// <summary>
    /// 角色类型
    /// </summary>
    public enum enumActorType
    {
        /// <summary>
        /// normaledit角色
        /// </summary>
        NORMALEDIT_ACTOR,
        /// <summary>
        /// IMAGE角色
        /// </summary>
        CANVAS_ACTOR,
        /// <summary>
        /// IMAGE角色(slow)
        /// </summary>
        SLOW_CANVAS,
        /// <summary>
        /// View角色
        /// </summary>
        VIEW_ACTOR,
        /// <summary>
        /// wireregion（空心区域）角色
        /// </summary>
        WIREREGION_ACTOR,
        /// <summary>
        /// filledregion（实心区域）
        /// </summary>
        FILLEDREGION_ACTOR,
        /// <summary>
        /// mccontrol控件角色
        /// </summary>
        MCCONTROL,
        /// <summary>
        /// mccontrol控件角色单一角色
        /// </summary>
        MCSINGLE_CONTROL,
        /// <summary>
        /// mccontrol控件角色多选单选角色
        /// </summary>
        MCMULITI_CONTROL,
        /// <summary>
        /// mccontrol控件password多选框角色
        /// </summary>
        MCPASSWORD_CONTROL,
        /// <summary>
        /// 计时器控件角色
        /// </summary>
        TIMER_ACTOR,
        /// <summary>
        /// 文字角色
        /// </summary>
        TEXT
    }
    /// <summary>
    /// 脚本检查类型
    /// </summary>
    public enum enumCheckScript
    {
        /// <summary>
        /// Values are implicit: CHECKSCRIPT_ADD is 0, CHECKSCRIPT_DELETE is 1 and
        /// CHECKSCRIPT_UPDATE is 2. A new kind must go at the end so that existing numbers keep
        /// their meaning. An unset field reads as CHECKSCRIPT_ADD.
        /// </summary>
        CHECKSCRIPT_ADD,
        CHECKSCRIPT_DELETE,
        CHECKSCRIPT_UPDATE
    }
    /// <summary>
    /// 自定义变量显示形式
    /// </summary>
    public enum enumCustomVarDescType
    {
        /// <summary>
        /// 显示全部
        /// </summary>
        DESC_FULL,
        /// <summary>
        /// 只显示名字
        /// </summary>
        DESC_ONLYNAME,
        /// <summary>
        /// 显示详细描述
        /// </summary>
        DESN_DETAIL
    }
    /// <summary>
    /// 虚拟键码（Windows 虚拟键值）
    /// </summary>
    public enum VirtualKeys
    {
        VK_CANCEL = 0x03,
        VK_BACK = 0x08,
        VK_TAB = 0x09,
        VK_CLEAR = 0x0C,
        VK_RETURN = 0x0D,
        VK_CAPITAL = 0x14,
        VK_SPACE = 0x20,
        VK_PRIOR = 0x21,
        VK_NEXT = 0x22,
        VK_END = 0x23,
        VK_HOME = 0x24,
        VK_LEFT = 0x25,
        VK_UP = 0x26,
        VK_RIGHT = 0x27,
        VK_DOWN = 0x28,
        VK_PRINT = 0x2A,
        VK_SNAPSHOT = 0x2C,
        VK_INSERT = 0x2D,
        VK_DELETE = 0x2E,
        VK_HELP = 0x2F,
        VK_0 = 0x30,
        VK_1 = 0x31,
        VK_2 = 0x32,
        VK_3 = 0x33,
        VK_4 = 0x34,
        VK_5 = 0x35,
        VK_6 = 0x36,
        VK_7 = 0x37,
        VK_8 = 0x38,
        VK_9 = 0x39,
        VK_A = 0x41,
        VK_B = 0x42,
        VK_C = 0x43,
        VK_D = 0x44,
        VK_E = 0x45,
        VK_F = 0x46,
        VK_G = 0x47,
        VK_H = 0x48,
        VK_I = 0x49,
        VK_J = 0x4A,
        VK_K = 0x4B,
        VK_L = 0x4C,
        VK_M = 0x4D,
        VK_N = 0x4E,
        VK_O = 0x4F,
        VK_P = 0x50,
        VK_Q = 0x51,
        VK_R = 0x52,
        VK_S = 0x53,
        VK_T = 0x54,
        VK_U = 0x55,
        VK_V = 0x56,
        VK_W = 0x57,
        VK_X = 0x58,
        VK_Y = 0x59,
        VK_Z = 0x5A,
        VK_LWIN = 0x5B,
        VK_RWIN = 0x5C,
        VK_APPS = 0x5D,
        VK_NUMPAD0 = 0x60,
        VK_NUMPAD1 = 0x61,
        VK_NUMPAD2 = 0x62,
        VK_NUMPAD3 = 0x63,
        VK_NUMPAD4 = 0x64,
        VK_NUMPAD5 = 0x65,
        VK_NUMPAD6 = 0x66,
        VK_NUMPAD7 = 0x67,
        VK_NUMPAD8 = 0x68,
        VK_NUMPAD9 = 0x69,
        VK_MULTIPLY = 0x6A,
        VK_ADD = 0x6B,
        VK_SUBTRACT = 0x6D,
        VK_DECIMAL = 0x6E,
        VK_DIVIDE = 0x6F,
        VK_F1 = 0x70,
        VK_F2 = 0x71,
        VK_F3 = 0x72,
        VK_F4 = 0x73,
        VK_F5 = 0x74,
        VK_F6 = 0x75,
        VK_F7 = 0x76,
        VK_F8 = 0x77,
        VK_F9 = 0x78,
        VK_F10 = 0x79,
        VK_F11 = 0x7A,
        VK_F12 = 0x7B,
        VK_F13 = 0x7C,
        VK_F14 = 0x7D,
        VK_F15 = 0x7E,
        VK_NUMLOCK = 0x90,
        VK_SCROLL = 0x91,
        VK_LSHIFT = 0xA0,
        VK_RSHIFT = 0xA1,
        VK_LCONTROL = 0xA2,
        VK_RCONTROL = 0xA3,
        VK_LMENU = 0xA4,
        VK_RMENU = 0xA5,
        VK_SEMICOLON = 0xBA,
        VK_EQUALS = 0xBB,
        VK_COMMA = 0xBC,
        VK_MINUS = 0xBD,
        VK_PERIOD = 0xBE,
        VK_SLASH = 0xBF,
        VK_GRAVE = 0xC0,
        VK_BACKTICK = 0xC0,
        VK_LBRACKET = 0xDB,
        VK_BACKSLASH = 0xDC,
        VK_RBRACKET = 0xDD,
        VK_APOSTROPHE = 0xDE
    }
}
