/*
 * Holds a game's settings as private fields with defaults, exposes each one through a get/set
 * property, and renders them all into one XML service request in ToString. Setting a property
 * builds and sends nothing; the XML reflects the field values at the moment ToString runs. The
 * constructor gives the inherited response a plain BaseResponse. MenuFactory hands out one cached
 * instance of this class, so values set by one caller remain for the next.
 */
using System.Globalization;
using System.Security;
using SyleTec.MiveNor.MiveNorConfigService.Response;

namespace SyleTec.MiveNor.MiveNorConfigService
{
    public class GameConfigMenu : BaseRequest
    {
        #region 成员变量
        /// <summary>
        /// 服务类型
        /// </summary>
        private const string SERVICE_TYPE = "MiveNorConfigService";
        /// <summary>
        /// 服务名称
        /// </summary>
        private const string SERVICE_NAME = "GameConfig";
        /// <summary>
        /// 服务参数
        /// </summary>
        // 游戏名称
        private string _game_name = "null";
        // 游戏图标图片绝对路径
        private string _game_icon_fullpath = "null";
        // 游戏配置界面上出入的图片路径
        private string _loadimg_path = "null";
        // 图片中的红色在游戏中的实际的那个红色
        private int _r = 31;
        // 图片中绿色以及透明色的转换关系 g>=_a 隔g时透明  
        private int _g = 45;
        // 图片中液晶色的转换关系 g<=_b
        private int _b = 59;
        // 透亮系数 -- 药水瓶颈部的那个音叉 
        private int _a = 0;
        // 游戏每秒刷新的次数，建议值：30
        private int _game_fps = 30;
        // 游戏模式 ENUM::GAMEMODE  FULLSCREEN:全屏 WINDOWED:窗口
        private GAMEMODE _game_mode;
        // 视野距离，-1：表示没有视野,建议值：20
        private int _overvision_range = 20;
        // 游戏过程中鼠标是否显示，横屏时
        private bool _mose_show = true;
        // 当鼠标离开游戏窗口时，挂起游戏
        private bool _lostfouce_supendgame = true;
        // ESC推出游戏
        private bool _exitgame_esckey = true;
        // 动态帮助信息，看游戏过场前是否出入帮助信息
        private bool _dyn_help = true;
        // 游戏窗口的宽度
        private int _width = 320;
        // 游戏窗口的高度
        private int _height = 480;
        // 音频播放频率 libog中设定的枚举类型
        private FREQUENCY _frequency = FREQUENCY.HZ44100;
        // 立体声类型 MONO：单声道 STEREO：双声道 QUADROPHONIC：四声道
        private TRACK _track = TRACK.STEREO;
        // 支持的最大音频播放量
        private int _maxplay_num = 8;
        // 是否支持多人游戏，TRUE：支持，FALSE：不支持
        private bool _auto_connect = false;
        // 支持的协议类型 TCP，UDP
        private NET_PROTOCOL _net_protocol;
        // 服务起地址 多人游戏时使用
        private string _server_address = "localhost";
        // 服务起端口 多人游戏时使用
        private int _server_port = 7777;

        // 是否允许BOX2D物理引擎
        private bool _enable_box2d = false;
        // BOX2D物理世界中的重力X
        private float _gravity_x = 0;
        // BOX2D物理世界中的重力Y
        private float _gravity_y = 10;
        // 地板的VERT::Y坐标 相对于服务器而言的 当屏幕分辨率发生变化时，显然Y坐标不再管用
        // 解决办法：当你手工输入游戏窗口宽度和高度时这个值也会按对应关系填入 所以会有一个手工改变统一的过程
        private int _floor_y = 480;
        #endregion

        #region 构造函数
        /// <summary>
        /// 创建请求结构
        /// </summary>
        public GameConfigMenu()
        {
            // Gives the inherited response a plain BaseResponse; no operation in this class
            // replaces it with a specialised type.
            response = new BaseResponse();
        }
        #endregion

        #region 系统函数 ToString()
        /// <summary>
        /// ToString fills these 29 slots, {0} to {28}, in order: first the two constants, then the
        /// fields in the groups the elements show. The name, the two paths and server_address go
        /// through SecurityElement.Escape. Ints use their default ToString. Every bool except
        /// _enable_box2d is written by bool.ToString as True or False, while _enable_box2d becomes
        /// 1 or 0. Enums are written as Enum.ToString gives them, the member name for a defined
        /// value. The two gravity floats use the invariant culture, so 9.5 is written as 9.5 and
        /// not 9,5.
        /// </summary>
        const string requestFormat = @"
        <SERVICE>
	        <SERVICE_TYPE>{0}</SERVICE_TYPE>
	        <SERVICE_NAME>{1}</SERVICE_NAME>
	        <SERVICE_PARAS>
		        <BASEPROPS>
			        <GAME_NAME>{2}</GAME_NAME>
			        <GAMEICON_FULLPATH>{3}</GAMEICON_FULLPATH>
                    <BGIMG>{4}</BGIMG>
                    <COLOR_R>{5}</COLOR_R>
			        <COLOR_G>{6}</COLOR_G>
                    <COLOR_B>{7}</COLOR_B>
                    <COLOR_A>{8}</COLOR_A>
		        </BASEPROPS>
		        <ADVANCE_PROPS>
                    <GAME_FPS>{9}</GAME_FPS>
			        <GAME_MODE>{10}</GAME_MODE>
			        <OVERVISION_RANGE>{11}</OVERVISION_RANGE>
			        <MOUSE_SHOW>{12}</MOUSE_SHOW>
			        <LOSTFOUCE_SUPENDGAME>{13}</LOSTFOUCE_SUPENDGAME>
			        <EXITGAME_ESCKEY>{14}</EXITGAME_ESCKEY>
			        <DYN_HELP>{15}</DYN_HELP>
		        </ADVANCE_PROPS>
		        <RESOLUTION>
			        <WIDTH>{16}</WIDTH>
			        <HEIGHT>{17}</HEIGHT>
		        </RESOLUTION>
		        <AUDIO>
			        <FREQUENCY>{18}</FREQUENCY>
			        <TRACK>{19}</TRACK>
			        <MAXPLAY_NUM>{20}</MAXPLAY_NUM>
		        </AUDIO>
		        <NET_PROPS>
			        <AUTO_CONNECT>{21}</AUTO_CONNECT>
			        <NET_PROTOCOL>{22}</NET_PROTOCOL>
			        <SERVER_ADDRESS>{23}</SERVER_ADDRESS>
			        <SERVER_PORT>{24}</SERVER_PORT>
		        </NET_PROPS>
                <BOX2D>
                    <ENABLE_BOX2D>{25}</ENABLE_BOX2D>
                    <GRAVITY_X>{26}</GRAVITY_X>
                    <GRAVITY_Y>{27}</GRAVITY_Y>
                    <FLOOR_Y>{28}</FLOOR_Y>
                </BOX2D>
	        </SERVICE_PARAS>
        </SERVICE>
        ";
        #endregion

        #region 系统函数 ToString()
        /// <summary>
        /// 属性转换
        /// </summary>
        /// <returns>Xml格式的字符串</returns>
        public override string ToString()
        {
            // The caller-given texts are escaped as XML text.
            return string.Format(
                requestFormat, 
                SERVICE_TYPE, 
                SERVICE_NAME, 
                SecurityElement.Escape(_game_name), 
                SecurityElement.Escape(_game_icon_fullpath), 
                SecurityElement.Escape(_loadimg_path), 
                _r.ToString(),
                _g.ToString(),
                _b.ToString(),
                _a.ToString(),
                _game_fps.ToString(),
                _game_mode.ToString(),
                _overvision_range.ToString(),
                _mose_show.ToString(),
                _lostfouce_supendgame.ToString(),
                _exitgame_esckey.ToString(),
                _dyn_help.ToString(),
                _width.ToString(),
                _height.ToString(),
                _frequency.ToString(),
                _track.ToString(),
                _maxplay_num.ToString(),
                _auto_connect.ToString(),
                _net_protocol.ToString(),
                SecurityElement.Escape(_server_address.ToString()),
                _server_port.ToString(), 
                _enable_box2d == true ? "1" : "0",
                _gravity_x.ToString(CultureInfo.InvariantCulture),
                _gravity_y.ToString(CultureInfo.InvariantCulture),
                _floor_y.ToString());
        }
        #endregion

        #region 访问器
        #region 基本游戏信息
        /// <summary>
        /// 游戏名称
        /// </summary>
        public string game_name
        {
            // None of these properties checks or clamps its value. Whatever is set, out-of-range
            // numbers included, is written as it is the next time ToString runs.
            get { return _game_name; }
            // Defaults to the literal text null, which the request carries if no name is ever set.
            // The value is XML-escaped on output.
            set { _game_name = value; }
        }
        /// <summary>
        /// 游戏图标图片绝对路径
        /// </summary>
        public string game_icon_fullpath
        {
            get { return _game_icon_fullpath; }
            // Sent in GAMEICON_FULLPATH, escaped, and like the name it defaults to the text null.
            set { _game_icon_fullpath = value; }
        }
        /// <summary>
        /// 游戏配置界面上——出入的图片路径
        /// </summary>
        public string Loadimg_path
        {
            get { return _loadimg_path; }
            // This value goes into the BGIMG element, not an element named after the property. It
            // defaults to the text null.
            set { _loadimg_path = value; }
        }
        /// <summary>
        /// 图片中的红色在游戏中的实际的那个红色
        /// </summary>
        public int r
        {
            get { return _r; }
            // Default 31, written to COLOR_R as a plain integer.
            set { _r = value; }
        }
        /// <summary>
        /// 图片中绿色以及透明色的转换关系 g{>}_a 隔g时透明  
        /// </summary>
        public int g
        {
            get { return _g; }
            // Default 45, sent as COLOR_G.
            set { _g = value; }
        }
        /// <summary>
        /// 图片中液晶色的转换关系 g{<}_b
        /// </summary>
        public int b
        {
            get { return _b; }
            // Default 59, sent as COLOR_B.
            set { _b = value; }
        }
        /// <summary>
        /// 透亮系数 -- 药水瓶颈部的那个音叉
        /// </summary>
        public int a
        {
            get { return _a; }
            // Default 0, sent as COLOR_A.
            set { _a = value; }
        }
        #endregion
        #region 高级属性 
        /// <summary>
        /// 游戏每秒 FPS 刷新的次数，建议值：30
        /// </summary>
        public int game_fps
        {
            get { return _game_fps; }
            // Default 30, sent as GAME_FPS. Zero or negative values pass through unchanged.
            set { _game_fps = value; } 
        }
        /// <summary>
        /// 游戏模式 ENUM::GAMEMODE  FULLSCREEN:全屏 WINDOWED:窗口
        /// </summary>
        public GAMEMODE game_mode
        {
            get { return _game_mode; }
            // The backing field has no initializer, so until it is set it holds the GAMEMODE value
            // numbered 0, and GAME_MODE carries that value's name.
            set { _game_mode = value; }
        }
        /// <summary>
        /// 视野距离 -1：表示没有视野,建议值：20
        /// </summary>
        public int overvision_range
        {
            get { return _overvision_range; }
            // Default 20, sent as OVERVISION_RANGE.
            set { _overvision_range = value; }
        }
        /// <summary>
        /// 游戏过程中鼠标是否显示 横屏时
        /// </summary>
        public bool mose_show
        {
            get { return _mose_show; }
            // Written into the MOUSE_SHOW element as True or False; the default is true.
            set { _mose_show = value; }
        }
        /// <summary>
        /// 当鼠标离开游戏窗口时 挂起游戏
        /// </summary>
        public bool lostfouce_supendgame
        {
            get { return _lostfouce_supendgame; }
            // Sent as LOSTFOUCE_SUPENDGAME, True by default.
            set { _lostfouce_supendgame = value; }
        }
        /// <summary>
        /// ESC推出游戏
        /// </summary>
        public bool exitgame_esckey
        {
            get { return _exitgame_esckey; }
            // Sent as EXITGAME_ESCKEY, True by default.
            set { _exitgame_esckey = value; }
        }
        /// <summary>
        /// 动态帮助信息 
        /// 看游戏过场前是否出入帮助信息
        /// </summary>
        public bool dyn_help
        {
            get { return _dyn_help; }
            // Sent as DYN_HELP, True by default.
            set { _dyn_help = value; }
        }
        #endregion
        #region 分辨率
        /// <summary>
        /// 游戏窗口宽度
        /// </summary>
        public int width
        {
            get { return _width; }
            // Default 320, sent as WIDTH.
            set { _width = value; }
        }
        /// <summary>
        /// 游戏窗口高度
        /// </summary>
        public int height
        {
            get { return _height; }
            // Default 480, the same as Floor_y's default. Setting the height does not touch
            // Floor_y, so a caller who changes the resolution has to update Floor_y as well to
            // keep the two in step.
            set { _height = value; }
        }
        #endregion
        #region 声音信息ding
        /// <summary>
        /// 音频播放频率
        /// libog中设定的枚举类型
        /// </summary>
        public FREQUENCY frequency
        {
            get { return _frequency; }
            // Default FREQUENCY.HZ44100, sent as its member name in FREQUENCY.
            set { _frequency = value; }
        }
        /// <summary>
        /// 立体声类型
        /// MONO：单声道 STEREO：双声道 QUADROPHONIC：四声道
        /// </summary>
        public TRACK track
        {
            get { return _track; }
            // Default TRACK.STEREO, sent as its member name in TRACK.
            set { _track = value; }
        }
        /// <summary>
        /// 支持的最大音频播放量
        /// </summary>
        public int maxplay_num
        {
            get { return _maxplay_num; }
            // Default 8, sent as MAXPLAY_NUM.
            set { _maxplay_num = value; }
        }
        #endregion
        #region 多人网络信息
        /// <summary>
        /// 是否支持多人游戏
        /// TRUE：支持，FALSE：不支持
        /// </summary>
        public bool auto_connect
        {
            get { return _auto_connect; }
            // Default false, written to AUTO_CONNECT as True or False.
            set { _auto_connect = value; }
        }
        /// <summary>
        /// 支持的协议类型
        /// TCP，UDP
        /// </summary>
        public NET_PROTOCOL net_protocol
        {
            get { return _net_protocol; }
            // Like game_mode, the field starts at the enum's zero value, and NET_PROTOCOL carries
            // that value's name until a protocol is set.
            set { _net_protocol = value; }
        }
        /// <summary>
        /// 服务起地址 多人游戏时使用
        /// </summary>
        public string server_address
        {
            get { return _server_address; }
            // Default localhost. ToString calls ToString on this value before escaping it, so
            // setting it to null makes ToString throw NullReferenceException.
            set { _server_address = value; }
        }
        /// <summary>
        /// 服务起端口 多人游戏时使用
        /// </summary>
        public int server_port
        {
            get { return _server_port; }
            // Default 7777, written as a plain integer with no check on the port range.
            set { _server_port = value; }
        }
        #endregion
        #region Box2d属性
        /// <summary>
        /// 允许BOX2D物理引擎
        /// </summary>
        public bool Enable_box2d
        {
            get { return _enable_box2d; }
            // This is the only flag rendered as 1 or 0 rather than True or False, so ENABLE_BOX2D
            // is 0 by default.
            set { _enable_box2d = value; }
        }
        /// <summary>
        /// BOX2D物理世界中的重力X
        /// </summary>
        public float Gravity_x
        {
            get { return _gravity_x; }
            // Default 0, written with the invariant culture, so -2.5 is sent as -2.5 whatever the
            // machine's locale.
            set { _gravity_x = value; }
        }
        /// <summary>
        /// BOX2D物理世界中的重力Y
        /// </summary>
        public float Gravity_y
        {
            get { return _gravity_y; }
            // Default 10, written in the same invariant way as Gravity_x.
            set { _gravity_y = value; }
        }
        /// <summary>
        /// 地板的VERT::Y坐标
        /// 相对于服务器而言的
        /// 当屏幕分辨率发生变化时，显然Y坐标不再管用
        /// 解决办法：当你手工输入游戏窗口宽度和高度时这个值也会按对应关系填入
        /// 所以会有一个手工改变统一的过程
        /// </summary>
        public int Floor_y
        {
            get { return _floor_y; }
            // Default 480, written to FLOOR_Y as an integer. It is not derived from height.
            set { _floor_y = value; }
        }
        #endregion
        #endregion
    }
}
