namespace SyleTec.MiveNor.ServiceList
{
    /// <summary>
    /// 播放优先级参考值
    /// </summary>
    public class PlayPriorityListEn
    {
        // 优先级别“高”
        public const string HIGN = "High";

        // 优先级别“中”
        public const string MEDIUM = "Medium";

        // 优先级别“低”
        public const string LOW = "Low";
    }
    /// <summary>
    /// 播放优先级参考脚本值
    /// </summary>
    public class ScriptPlayPriorityListEn
    {
        // 脚本-优先级高
        public const string HIGN = "HIGH_PRIORITY_MUSIC";

        // 脚本-优先级中
        public const string MEDIUM = "MEDIUM_PRIORITY_MUSIC";

        // 脚本-优先级低
        public const string LOW = "LOW_PRIORITY_MUSIC";
    }
    /// <summary>
    /// 能见条件状态参考值
    /// </summary>
    public class VisibilityStateList
    {
        // 能见性开启
        public const string ENABLE = "Enable";

        // 能见性关闭
        public const string DISABLE = "Disable";

        // 能见性不显示，但是接受事件
        public const string DONT_DRAW_BUT_ALLOW_EVENTS = "Don't draw, but allow events";
    }
    /// <summary>
    /// 能见条件状态参考值中文
    /// </summary>
    public class CH_VisibilityStateList
    { 
        // 能见性开启
        public const string ENABLE = "开启";

        // 能见性关闭
        public const string DISABLE = "关闭";

        // 能见性不显示，但是接受事件
        public const string DONT_DRAW_BUT_ALLOW_EVENTS = "不显示，但是接受事件。";
    }
    /// <summary>
    /// 动画播放参考值
    /// </summary>
    public class AnimationPlayListEn
    {
        // 正向播放
        public const string FORWARD = "Forward";

        // 反向播放
        public const string BACKWARD = "Backward";

        // 停止播放
        public const string STOPPED = "Stopped";

        // 不变化
        public const string NOCHANGE = "No change";
    }

    /// <summary>
    /// 事件列表参考值
    /// </summary>
    public class EventListEn
    {
        // 事件－绘图事件
        public const string EV_DRAW_ACTOR = "Draw Actor";

        // 事件－动画结束事件
        public const string EV_ANIMATION_FINISH = "Animation Finish";

        // 事件－到达路径终点事件
        public const string EV_PATH_FINISH = "Path Finish";

        // 事件－角色建立事件
        public const string EV_CREATE_ACTOR = "Create Actor";

        // 事件－按键按下事件
        public const string EV_KEY_DOWN = "Key Down";

        // 事件－按键弹起事件
        public const string EV_KEY_UP = "Key Up";

        // 事件－碰撞事件
        public const string EV_COLLISION = "Collision";

        // 事件－碰撞结束事件
        public const string EV_COLLISION_FINISH = "Collision Finish";

        // 事件－计时器事件
        public const string EV_TIMER = "Timer";

        // 事件－消息事件
        public const string EV_MESSAGE = "Message";

        // 事件－错误事件
        public const string EV_ERROR = "Error";

        // 事件－鼠标按键按下事件
        public const string EV_MOUSE_BUTTON_DOWN = "Mouse Button Down";

        // 事件－鼠标按键弹起事件
        public const string EV_MOUSE_BUTTON_UP = "Mouse Button Up";

        // 事件－鼠标进入事件
        public const string EV_MOUSE_ENTER = "Mouse Enter";

        // 事件－鼠标离开事件
        public const string EV_MOUSE_LEAVE = "Mouse Leave";

        // 事件－移动结束事件
        public const string EV_MOVE_FINISH = "Move Finish";

        // 事件－角色摧毁事件
        public const string EV_DESTROY_ACTOR = "Destroy Actor";

        // 事件－超出视野事件
        public const string EV_OUT_OF_VISION = "Out of Vision";

        // 事件－主动事件
        public const string EV_ACTIVATION_EVENT = "Activation Event";

        // 事件－多点触控事件
        public const string EV_MULTIGESTURE = "Multi Gesture";

        // 事件－长按事件
        public const string EV_LONGPRESS = "Long Press";

        // 事件－接触事件
        public const string EV_CONTACT = "Contact";

        // 事件－以上所有
        public const string EV_ALL_EVENT = "All Events";
    }

    /// <summary>
    /// 鼠标按键参考值
    /// </summary>
    public class MouseBttonPressTypeListEn
    {
        // 左键
        public const string LEFT = "Left";

        // 右键
        public const string RIGHT = "Right";

        // 中键
        public const string MIDDLE = "Middle";
    }

    /// <summary>
    /// 位置参考值
    /// </summary>
    public class MovePhaseToListEn
    {
        // 创建者
        public const string CREATOR_ACTOR = "Creator Actor";

        // 事件源
        public const string EVENT_ACTOR = "Event Actor";

        // 游戏中心
        public const string GAME_CENTER = "Game Center";

        // 鼠标位置
        public const string MOUSE_POSITON = "Mouse Position";

        // 父角色
        public const string PARENT_ACTOR = "Parent Actor";

        // 无
        public const string NONE = "(none)";
    }

    /// <summary>
    /// 碰撞角色范围参考值
    /// </summary>
    public class CollisionActorListEn
    {
        // 事件源
        public const string EVENT_ACTOR_ONLY = "Event Actor Only";

        // 事件接收方
        public const string COLLIDE_ACTOR_ONLY = "Collide Actor Only";

        // 事件源与事件接受方
        public const string BOTH_ACTORS = "Both Actors";
    }

    /// <summary>
    /// 质量计算方式参考值
    /// </summary>
    public class MassCalcListEn
    {
        // 采用计算值
        public const string USE_CALC = "Use Calculated";

        // 设定值
        public const string SPECIFY = "Specify";
    }

    /// <summary>
    /// 按键类型参考值
    /// </summary>
    public class KeyTypeListEn
    {
        // 任一按键按下
        public const string AT_LEAST_ONE_KEY_DOWN = "At least one key is pressed";

        // 全部按键按下
        public const string ALL_KEY_DOWN = "All keys are pressed";

        // 按键按特定顺序按下
        public const string KEY_PRESS_ORDER = "Keys are pressed in order";
    }

    /// <summary>
    /// 计算条件参考值
    /// </summary>
    public class CalcuCondtionListEn
    {
        // 等于
        public const string EQUAL = "Equal";

        // 大于
        public const string GREATER_THAN = "Greater Than";

        // 小于
        public const string LESS_THAN = "Less Than";

        // 大于或等于
        public const string GREATER_OR_EQUAL_TO = "Greater or Equal To";

        // 小于或等于
        public const string LESS_OR_EQUAL_TO = "Less or Equal To";
    }
}
