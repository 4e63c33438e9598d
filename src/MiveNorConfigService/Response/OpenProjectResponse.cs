/*
 * Parses the XML reply to opening a project into properties: game settings, physics settings,
 * editor settings, and lists of actors, paths, scripts and regions. parseXml loads the text into
 * an XmlDocument and reads each RESPONSE/GAME_SET value through getNodeValue and small
 * code-to-enum converters. It then copies the game settings into the GameConfigMenu from
 * MenuFactory, and after that reads EDITOR_SET and the four lists in that order. Any exception
 * ends parsing silently, so fields read before the failure keep their new values. The lists are
 * created in the constructor and are only appended to during parsing.
 */
using System.Globalization;
using System;
using System.IO;
using System.Xml;
using SyleTec.MiveNor.ServiceList;
using System.Collections.Generic;

namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
    #region OpenProjectResponse类
    public class OpenProjectResponse : BaseResponse
    {
        
        /// <summary>
        /// Filled from GAME_SET/BGIMG and copied into the game config menu's Loadimg_path.
        /// </summary>
        private string _loadimg_path;
        public string Loadimg_path
        {
            get { return _loadimg_path; }
            set { _loadimg_path = value; }
        }

        //是否开启DC
        private bool _enablebox2d;
        /// <summary>
        /// True when ENABLEBOX2D holds any nonzero integer, for example 2 or -1.
        /// </summary>
        public bool Enablebox2d
        {
            get { return _enablebox2d; }
            set { _enablebox2d = value; }
        }

        //地面高度
        private int _floory;
        /// <summary>
        /// Read from GAME_SET/FLOORY as a whole number, so a decimal value such as 10.5 makes the
        /// parse stop.
        /// </summary>
        public int Floory
        {
            get { return _floory; }
            set { _floory = value; }
        }

        //重力x
        private float _gravityx;
        /// <summary>
        /// Parsed with the invariant culture, so the XML must use a dot as the decimal separator,
        /// as in 9.8, whatever the system locale is.
        /// </summary>
        public float Gravityx
        {
            get { return _gravityx; }
            set { _gravityx = value; }
        }

        //重力y
        private float _gravityy;
        public float Gravityy
        {
            get { return _gravityy; }
            set { _gravityy = value; }
        }

        #region game mode
        //游戏标题
        private string _game_name;
        public string game_name
        {
            get { return _game_name; }
            set { _game_name = value; }
        }

        //图标全路径
        private string _gameicon_fullpath;
        public string gameicon_fullpath
        {
            get { return _gameicon_fullpath; }
            set { _gameicon_fullpath = value; }
        }

        //颜色,red
        private int _color_r;
        public int color_r
        {
            get { return _color_r; }
            set { _color_r = value; }
        }

        //颜色,green
        private int _color_g;
        public int color_g
        {
            get { return _color_g; }
            set { _color_g = value; }
        }

        //颜色,blue
        private int _color_b;
        public int color_b
        {
            get { return _color_b; }
            set { _color_b = value; }
        }

        //颜色, alpha
        private int _color_a;
        public int color_a
        {
            get { return _color_a; }
            set { _color_a = value; }
        }

        //fps
        private int _game_fps;
        /// <summary>
        /// Read as a plain integer. No range check is applied before it is copied to the menu.
        /// </summary>
        public int game_fps
        {
            get { return _game_fps; }
            set { _game_fps = value; }
        }

        //运行模式
        private GAMEMODE _game_mode;
        public GAMEMODE game_mode
        {
            get { return _game_mode; }
            set { _game_mode = value; }
        }

        //开启显示区域
        private int _overvision_range;
        public int overvision_range
        {
            get { return _overvision_range; }
            set { _overvision_range = value; }
        }

        //鼠标显示
        private bool _mouse_show;
        public bool mouse_show
        {
            get { return _mouse_show; }
            set { _mouse_show = value; }
        }

        //游戏脱离焦点则暂停
        private bool _lostfouce_supendgame;
        public bool lostfouce_supendgame
        {
            get { return _lostfouce_supendgame; }
            set { _lostfouce_supendgame = value; }
        }

        //按ESC键退出游戏
        private bool _exitgame_esckey;
        public bool exitgame_esckey
        {
            get { return _exitgame_esckey; }
            set { _exitgame_esckey = value; }
        }

        //动态帮助
        private bool _dyn_help;
        public bool dyn_help
        {
            get { return _dyn_help; }
            set { _dyn_help = value; }
        }

        //屏幕宽度
        private int _width;
        public int width
        {
            get { return _width; }
            set { _width = value; }
        }

        //屏幕高度
        private int _height;
        public int height
        {
            get { return _height; }
            set { _height = value; }
        }

        //音频品质
        private FREQUENCY _frequency;
        public FREQUENCY frequency
        {
            get { return _frequency; }
            set { _frequency = value; }
        }

        //音频通道
        private TRACK _track;
        public TRACK track
        {
            get { return _track; }
            set { _track = value; }
        }

        //最大连接数
        private int _maxplay_num;
        public int maxplay_num
        {
            get { return _maxplay_num; }
            set { _maxplay_num = value; }
        }

        //自动注册成为玩家
        private bool _auto_connect;
        public bool auto_connect
        {
            get { return _auto_connect; }
            set { _auto_connect = value; }
        }

        //通信协议类型
        private NET_PROTOCOL _net_protocol;
        public NET_PROTOCOL net_protocol
        {
            get { return _net_protocol; }
            set { _net_protocol = value; }
        }

        //服务器的IP
        private string _server_address;
        public string server_address
        {
            get { return _server_address; }
            set { _server_address = value; }
        }

        //服务器的端口
        private int _server_port;
        public int server_port
        {
            get { return _server_port; }
            set { _server_port = value; }
        }
        #endregion

        #region Actor List
        /// <summary>
        /// Holds one entry per run of consecutive ACTOR_LIST nodes that share a name. The later
        /// nodes of each run are kept in that entry's cloneList.
        /// </summary>
        protected List<SimpleActor> _actor_list;
        public List<SimpleActor> actor_list
        {
            get { return _actor_list; }
            set { _actor_list = value; }
        }
        #endregion

        #region Path List
        /// <summary>
        /// Holds the inner text of each PATH_LIST child in document order, with the literal text
        /// null turned into an empty string.
        /// </summary>
        protected List<string> _path_list;
        public List<string> path_list
        {
            get { return _path_list; }
            set { _path_list = value; }
        }
        #endregion

        #region Script List
        /// <summary>
        /// Filled the same way as the path list, from the children of SCRIPT_LIST.
        /// </summary>
        protected List<string> _script_list;
        public List<string> script_list
        {
            get { return _script_list; }
            set { _script_list = value; }
        }
        #endregion

        #region Region List
        /// <summary>
        /// Holds one SimpleRegion per REGINOS_LIST child, in document order.
        /// </summary>
        protected List<SimpleRegion> _reginos_list;
        public List<SimpleRegion> reginos_list
        {
            get { return _reginos_list; }
            set { _reginos_list = value; }
        }
        #endregion

        #region   EDITOR
        /// <summary>
        /// This flag and the three below come from EDITOR_SET integers: 0 means false and any other
        /// value true. An empty or non-numeric value stops the parse.
        /// </summary>
        private bool _bGridShow;
        public bool BGridShow
        {
            get { return _bGridShow; }
            set { _bGridShow = value; }
        }

        private bool _bGridSnap;
        public bool BGridSnap
        {
            get { return _bGridSnap; }
            set { _bGridSnap = value; }
        }

        private bool _bEnableToolTips;
        public bool BEnableToolTips
        {
            get { return _bEnableToolTips; }
            set { _bEnableToolTips = value; }
        }

        private bool _bPersistentUndo;
        public bool BPersistentUndo
        {
            get { return _bPersistentUndo; }
            set { _bPersistentUndo = value; }
        }

        /// <summary>
        /// The main and resolution colours are stored as separate integer channels. No range is
        /// enforced, so values outside 0 to 255 pass through unchanged.
        /// </summary>
        private int _nMainColorR;
        public int NMainColorR
        {
            get { return _nMainColorR; }
            set { _nMainColorR = value; }
        }

        private int _nMainColorG;
        public int NMainColorG
        {
            get { return _nMainColorG; }
            set { _nMainColorG = value; }
        }

        private int _nMainColorB;
        public int NMainColorB
        {
            get { return _nMainColorB; }
            set { _nMainColorB = value; }
        }

        private int _nResolutionColorR;
        public int NResolutionColorR
        {
            get { return _nResolutionColorR; }
            set { _nResolutionColorR = value; }
        }

        private int _nResolutionColorG;
        public int NResolutionColorG
        {
            get { return _nResolutionColorG; }
            set { _nResolutionColorG = value; }
        }

        private int _nResolutionColorB;
        public int NResolutionColorB
        {
            get { return _nResolutionColorB; }
            set { _nResolutionColorB = value; }
        }

        /// <summary>
        /// Grid spacing on each axis, read as integers from GRIDX and GRIDY.
        /// </summary>
        private int _nGridX;
        public int NGridX
        {
            get { return _nGridX; }
            set { _nGridX = value; }
        }

        private int _nGridY;
        public int NGridY
        {
            get { return _nGridY; }
            set { _nGridY = value; }
        }

        /// <summary>
        /// Read from MAXUNDOLEVELS. No bound is applied here.
        /// </summary>
        private int _nMaxUndoLevels;
        public int NMaxUndoLevels
        {
            get { return _nMaxUndoLevels; }
            set { _nMaxUndoLevels = value; }
        }
        #endregion

        #region 构造函数

        /// <summary>
        /// Creates the four lists so parseXml can append to them without null checks. parseXml
        /// never clears them, so parsing two replies into one instance puts the second reply's
        /// items after the first.
        /// </summary>
        public OpenProjectResponse()
            : base()
        {

            this._service_name = "OpenProjectResponse";

            //actor
            this._actor_list = new List<SimpleActor>();
            //path
            this._path_list = new List<string>();
            //script
            this._script_list = new List<string>();
            //region
            this._reginos_list = new List<SimpleRegion>();
        }
        #endregion

        #region 重写parseXml
        /// <summary>
        /// Reads in this order: GAME_SET, then EDITOR_SET, then ACTOR_LIST, PATH_LIST, SCRIPT_LIST
        /// and REGINOS_LIST, and finally RESULT. A missing required element or a malformed number
        /// raises an exception that the empty catch absorbs. The method then returns normally,
        /// holding whatever was read up to that point.
        /// </summary>
        public override void parseXml(string xmlString)
        {
            try
            {

                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, DTDs or external entities referenced by the text are not
                // fetched while loading.
                xmlDoc.XmlResolver = null;
                // Malformed XML throws here, before any field is changed.
                xmlDoc.LoadXml(xmlString);

                //--------------------game set
                this._game_name = ConverToString(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/GAME_NAME"));
                // Text fields pass through ConverToString, so a value written literally as null
                // becomes an empty string.
                this._gameicon_fullpath = ConverToString(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/GAMEICON_FULLPATH"));

                this._loadimg_path = ConverToString(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/BGIMG"));

                // A missing node comes back from getNodeValue as an empty string, and
                // Convert.ToInt32 rejects that with a FormatException. Every numeric GAME_SET
                // element must therefore exist, and a value such as 12.5 also fails.
                this._color_r = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/COLOR_R"));
                this._color_g = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/COLOR_G"));
                this._color_b = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/COLOR_B"));
                this._color_a = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/COLOR_A"));

                this._game_fps = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/GAME_FPS"));
                this._game_mode = ConvertToGamemode(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/GAME_MODE"));

                this._overvision_range = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/OVERVISION_RANGE"));
                this._mouse_show = ConvertToBoolean(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/MOUSE_SHOW"));
                this._lostfouce_supendgame = ConvertToBoolean(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/LOSTFOUCE_SUPENDGAME"));
                this._exitgame_esckey = ConvertToBoolean(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/EXITGAME_ESCKEY"));
                this._dyn_help = ConvertToBoolean(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/DYN_HELP"));

                this._width = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/WIDTH"));
                this._height = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/HEIGHT"));

                this._frequency = ConvertToFrequency(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/FREQUENCY"));
                this._track = ConvertToTrack(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/TRACK"));

                // MAXPLAY_NUM and SERVER_PORT are plain integers with no range check, so a port
                // above 65535 is kept as given.
                this._maxplay_num = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/MAXPLAY_NUM"));

                this._auto_connect = ConvertToBoolean(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/AUTO_CONNECT"));
                this._net_protocol = ConvertToNetprotocol(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/NET_PROTOCOL"));
                this._server_address = ConverToString(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/SERVER_ADDRESS"));
                this._server_port = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/SERVER_PORT"));

                // Any nonzero integer turns the physics flag on. An empty value throws instead of
                // giving false.
                this._enablebox2d = (Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/ENABLEBOX2D")) == 0) ? false : true;
                this._floory = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/FLOORY"));
                this._gravityx = Convert.ToSingle(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/GRAVITYX"), CultureInfo.InvariantCulture);
                this._gravityy = Convert.ToSingle(getNodeValue(xmlDoc, @"RESPONSE/GAME_SET/GRAVITYY"), CultureInfo.InvariantCulture);

                #region load menus gameconfig

                // The parsed game settings are pushed into the menu held by MenuFactory under
                // MENUS.GAMECONFIG, so that menu reflects the opened project.
                MenuFactory menus = MenuFactory.GetInstance();
                // The cast assumes this menu is a GameConfigMenu. Any other type throws
                // InvalidCastException, which the outer catch absorbs, and parsing stops.
                GameConfigMenu menu_gameconfig = (GameConfigMenu)menus.GetMenu(MENUS.GAMECONFIG);

                // This copy runs before EDITOR_SET and the lists are read. A failure later in the
                // parse therefore still leaves the menu updated with these game settings.
                menu_gameconfig.game_name = this._game_name;
                menu_gameconfig.game_icon_fullpath = this._gameicon_fullpath;
                menu_gameconfig.Loadimg_path = this._loadimg_path;

                menu_gameconfig.r = this._color_r;
                menu_gameconfig.g = this._color_g;
                menu_gameconfig.b = this._color_b;
                menu_gameconfig.a = this._color_a;
                menu_gameconfig.game_fps = this._game_fps;
                menu_gameconfig.game_mode = this._game_mode;

                menu_gameconfig.overvision_range = this._overvision_range;

                menu_gameconfig.mose_show = this._mouse_show;
                menu_gameconfig.lostfouce_supendgame = this._lostfouce_supendgame;
                menu_gameconfig.exitgame_esckey = this._exitgame_esckey;
                menu_gameconfig.dyn_help = this._dyn_help;

                menu_gameconfig.width = this._width;
                menu_gameconfig.height = this._height;

                menu_gameconfig.frequency = this._frequency;
                menu_gameconfig.track = this._track;

                menu_gameconfig.maxplay_num = this._maxplay_num;
                menu_gameconfig.auto_connect = this._auto_connect;
                menu_gameconfig.net_protocol = this._net_protocol;
                menu_gameconfig.server_address = this._server_address;
                menu_gameconfig.server_port = this._server_port;

                // The physics values are copied too, using the menu's differently named
                // Enable_box2d, Floor_y and Gravity_x/Gravity_y members.
                menu_gameconfig.Enable_box2d = this._enablebox2d;
                menu_gameconfig.Floor_y = this._floory;
                menu_gameconfig.Gravity_x = this._gravityx;
                menu_gameconfig.Gravity_y = this._gravityy;

                #endregion

                #region   EDITOR
                // The editor values are read only after the menu copy, and they are kept on this
                // object; they are not pushed into the menu.
                this._bGridShow = (Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/EDITOR_SET/GRID_SHOW")) == 0) ? false : true;
                this._bGridSnap = (Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/EDITOR_SET/GRID_SNAP")) == 0) ? false : true;
                this._bEnableToolTips = (Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/EDITOR_SET/ENABLETOOLTIPS")) == 0) ? false : true;
                this._bPersistentUndo = (Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/EDITOR_SET/PERSISTENTUNDO")) == 0) ? false : true;

                this._nMainColorR = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/EDITOR_SET/MAINCOLORR"));
                this._nMainColorG = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/EDITOR_SET/MAINCOLORG"));
                this._nMainColorB = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/EDITOR_SET/MAINCOLORB"));
                this._nResolutionColorR = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/EDITOR_SET/RESOLUTIONCOLORR"));
                this._nResolutionColorG = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/EDITOR_SET/RESOLUTIONCOLORG"));
                this._nResolutionColorB = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/EDITOR_SET/RESOLUTIONCOLORB"));

                this._nGridX = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/EDITOR_SET/GRIDX"));
                this._nGridY = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/EDITOR_SET/GRIDY"));
                this._nMaxUndoLevels = Convert.ToInt32(getNodeValue(xmlDoc, @"RESPONSE/EDITOR_SET/MAXUNDOLEVELS"));

                #endregion

                //--------------------actor list
                XmlNodeList actorNodeList = xmlDoc.SelectSingleNode("RESPONSE/ACTOR_LIST").ChildNodes;
                // actor is the head of the current run of same-named nodes, and preActorName is
                // the name of the node just handled. Both start null, so the first node always
                // opens a new group.
                SimpleActor actor = null;
                string preActorName = null;
                foreach (XmlNode node in actorNodeList)
                {

                    // ACTOR_INDEX 0 builds a SimpleActor and any other index builds a CloneActor.
                    // The variable is typed CloneActor so that both share the parsing below, which
                    // compiles because SimpleActor is assignable to CloneActor.
                    CloneActor nodeActor;
                    if (Convert.ToInt32(node.SelectSingleNode("ACTOR_INDEX").InnerText) == 0)
                    {
                        nodeActor = new SimpleActor();
                    }
                    else
                    {
                        nodeActor = new CloneActor();
                    }

                    // Each element in this block read with SelectSingleNode(...).InnerText is
                    // required. A missing one yields null, which causes a NullReferenceException
                    // that ends the whole parse.
                    nodeActor.actorName = ConverToString(node.SelectSingleNode("ACTOR_NAME").InnerText);
                    nodeActor.actorIndex = Convert.ToInt32(node.SelectSingleNode("ACTOR_INDEX").InnerText);
                    nodeActor.actorType = ConvertToActorType(node.SelectSingleNode("ACTOR_TYPE").InnerText);
                    nodeActor.x = Convert.ToInt32(node.SelectSingleNode("ACTOR_X").InnerText);
                    nodeActor.y = Convert.ToInt32(node.SelectSingleNode("ACTOR_Y").InnerText);
                    nodeActor.width = Convert.ToInt32(node.SelectSingleNode("ACTOR_W").InnerText);
                    nodeActor.height = Convert.ToInt32(node.SelectSingleNode("ACTOR_H").InnerText);
                    nodeActor.originalFrameSizeX = Convert.ToInt32(node.SelectSingleNode("ORIGINAL_FRAME_SIZEX").InnerText);
                    nodeActor.originalFrameSizeY = Convert.ToInt32(node.SelectSingleNode("ORIGINAL_FRAME_SIZEY").InnerText);
                    nodeActor.originalHotSpotX = Convert.ToInt32(node.SelectSingleNode("ORIGINAL_HOT_SPOTX").InnerText);
                    nodeActor.originalHotSpotY = Convert.ToInt32(node.SelectSingleNode("ORIGINAL_HOT_SPOTY").InnerText);
                    nodeActor.deltaHotToOriginX = Convert.ToInt32(node.SelectSingleNode("DELTA_HOTTO_ORIGINX").InnerText);
                    nodeActor.deltaHotToOriginY = Convert.ToInt32(node.SelectSingleNode("DELTA_HOTTO_ORIGINY").InnerText);
                    // Transparency and depth are parsed as floats with the invariant culture.
                    // Scale and angle below must be whole numbers, so a SCALE_X of 1.5 throws.
                    nodeActor.transparency = Convert.ToSingle(node.SelectSingleNode("TRANSPARENCY").InnerText, CultureInfo.InvariantCulture);
                    nodeActor.zdeep = Convert.ToSingle(node.SelectSingleNode("ZDEPTH").InnerText, CultureInfo.InvariantCulture);
                    nodeActor.scaleX = Convert.ToInt32(node.SelectSingleNode("SCALE_X").InnerText);
                    nodeActor.scaleY = Convert.ToInt32(node.SelectSingleNode("SCALE_Y").InnerText);
                    nodeActor.angle = Convert.ToInt32(node.SelectSingleNode("ANGLE").InnerText);
                    // FILLTYPE is cast straight to EnumFillType, so an integer with no matching
                    // member is stored as that raw value.
                    nodeActor.fillType = (EnumFillType)Convert.ToInt32(node.SelectSingleNode("FILLTYPE").InnerText);
                    // IS_LOCK of 0 means unlocked, and any other integer means locked.
                    nodeActor.isLocked = (Convert.ToInt32(node.SelectSingleNode("IS_LOCK").InnerText) == 0) ? false : true;

                    // CURRENT_ANIM, FONT, TILE and ANIMATION_LIST are optional. When one is
                    // absent, the matching member keeps the value the new actor started with.
                    XmlNode currentAnimNode = node.SelectSingleNode("CURRENT_ANIM");
                    if (currentAnimNode != null)
                    {
                        nodeActor.currentAnim = new SimpleCurrentAnim();
                        nodeActor.currentAnim.name = currentAnimNode.SelectSingleNode("ANIM_NAME").InnerText;
                        nodeActor.currentAnim.index = Convert.ToInt32(currentAnimNode.SelectSingleNode("ANIM_IDX").InnerText);
                    }

                    XmlNode fontNode = node.SelectSingleNode("FONT");
                    if (fontNode != null)
                    {
                        nodeActor.font = new SimpleFont();
                        // Once FONT is present, all of its child elements are required.
                        nodeActor.font.full_name = fontNode.SelectSingleNode("FONT_FULL_NAME").InnerText;
                        nodeActor.font.name = fontNode.SelectSingleNode("FONT_NAME").InnerText;
                        // START_CHAR is kept as raw text rather than converted to a number.
                        nodeActor.font.startChar = fontNode.SelectSingleNode("START_CHAR").InnerText;
                        nodeActor.font.type = Convert.ToInt32(fontNode.SelectSingleNode("FONT_TYPE").InnerText);
                        nodeActor.font.size = Convert.ToInt32(fontNode.SelectSingleNode("FONT_SIZE").InnerText);
                        nodeActor.font.charNum = Convert.ToInt32(fontNode.SelectSingleNode("CHAR_NUM").InnerText);
                        nodeActor.font.r = Convert.ToInt32(fontNode.SelectSingleNode("FONT_R").InnerText);
                        nodeActor.font.g = Convert.ToInt32(fontNode.SelectSingleNode("FONT_G").InnerText);
                        nodeActor.font.b = Convert.ToInt32(fontNode.SelectSingleNode("FONT_B").InnerText);
                        nodeActor.font.smooth = ConvertToBoolean(fontNode.SelectSingleNode("FONT_SMOOTH").InnerText);
                        nodeActor.font.ttf = ConvertToBoolean(fontNode.SelectSingleNode("FONT_TTF").InnerText);

                        // FONT_TEXT is stored as-is, without the null-to-empty mapping used for
                        // names.
                        nodeActor.font.text = fontNode.SelectSingleNode("FONT_TEXT").InnerText;
                    }

                    XmlNode tileNode = node.SelectSingleNode("TILE");
                    if (tileNode != null)
                    {
                        nodeActor.tile = new SimpleTile();
                        nodeActor.tile.tileSize = Convert.ToInt32(tileNode.SelectSingleNode("TILE_SIZE").InnerText);
                        nodeActor.tile.tileInix = Convert.ToInt32(tileNode.SelectSingleNode("TILE_INIX").InnerText);
                        nodeActor.tile.tileIniy = Convert.ToInt32(tileNode.SelectSingleNode("TILE_INIY").InnerText);
                        nodeActor.tile.actualx = Convert.ToInt32(tileNode.SelectSingleNode("ACTUAL_X").InnerText);
                        nodeActor.tile.actualy = Convert.ToInt32(tileNode.SelectSingleNode("ACTUAL_Y").InnerText);
                        nodeActor.tile.imouse = Convert.ToInt32(tileNode.SelectSingleNode("IMOUSE").InnerText);
                        nodeActor.tile.jmouse = Convert.ToInt32(tileNode.SelectSingleNode("JMOUSE").InnerText);

                        // TILE_ELEMENTS_LIST is required once TILE is present. Each child becomes
                        // a SimpleTileElem, appended in order to tile.elemList, which this code
                        // adds to but does not create.
                        XmlNodeList eleNodeList = tileNode.SelectSingleNode("TILE_ELEMENTS_LIST").ChildNodes;
                        foreach (XmlNode eleNode in eleNodeList)
                        {
                            SimpleTileElem ele = new SimpleTileElem();
                            ele.x = Convert.ToInt32(eleNode.SelectSingleNode("ELEMENTS_X").InnerText);
                            ele.y = Convert.ToInt32(eleNode.SelectSingleNode("ELEMENTS_Y").InnerText);
                            ele.animName = ConverToString(eleNode.SelectSingleNode("ELEMENTS_ANIM_NAME").InnerText);
                            ele.slot = Convert.ToInt32(eleNode.SelectSingleNode("ELEMENTS_SLOT").InnerText);

                            nodeActor.tile.elemList.Add(ele);
                        }
                    }

                    XmlNode animListNode = node.SelectSingleNode("ANIMATION_LIST");

                    if (animListNode != null)
                    {

                        XmlNodeList animNodeList = animListNode.ChildNodes;
                        foreach (XmlNode animNode in animNodeList)
                        {
                            // The list is created when the first child is handled, so an empty
                            // ANIMATION_LIST leaves animationList as the new actor had it.
                            if (nodeActor.animationList == null)
                            {
                                nodeActor.animationList = new List<SimpleAnimation>();
                            }

                            SimpleAnimation sAnimation = new SimpleAnimation();
                            sAnimation.anim_name = animNode.SelectSingleNode("ANIM_NAME").InnerText;
                            sAnimation.name = animNode.SelectSingleNode("SEQU_NAME").InnerText;
                            sAnimation.frames_str = animNode.SelectSingleNode("FRAMES_STR").InnerText;
                            sAnimation.filePath = animNode.SelectSingleNode("FILE_PATH").InnerText;

                            // ANIMPATH_LIST is optional. The inner text of each child is appended
                            // in order to listAnimPath, which this code does not create.
                            XmlNode animpathListNode = animNode.SelectSingleNode("ANIMPATH_LIST");
                            if (animpathListNode != null)
                            {

                                XmlNodeList animpathNodeList = animpathListNode.ChildNodes;
                                foreach (XmlNode animpathNode in animpathNodeList)
                                {
                                    sAnimation.listAnimPath.Add(animpathNode.InnerText);
                                }
                            }

                            // SINGLE_FILE, AUTO_TRANS and SEQUENCE are required in every animation
                            // node, while ANIMPATH_LIST above may be absent.
                            sAnimation.singleFile = ConvertToBoolean(animNode.SelectSingleNode("SINGLE_FILE").InnerText);

                            sAnimation.autoTrans = ConvertToBoolean(animNode.SelectSingleNode("AUTO_TRANS").InnerText);
                            sAnimation.sequence = ConvertToBoolean(animNode.SelectSingleNode("SEQUENCE").InnerText);
                            sAnimation.hFrame = Convert.ToInt32(animNode.SelectSingleNode("H_FRAME").InnerText);
                            sAnimation.vFrame = Convert.ToInt32(animNode.SelectSingleNode("V_FRAME").InnerText);
                            sAnimation.frameRate = Convert.ToInt32(animNode.SelectSingleNode("FRAME_RATE").InnerText);

                            nodeActor.animationList.Add(sAnimation);
                        }
                    }



                    // Grouping compares only with the previous node, so only adjacent equal names
                    // merge. For example, names A, A, B, A give three entries: A with one clone,
                    // then B, then a second A with no clones. Each head is a new SimpleActor
                    // filled by CopyFromCloneActor from the first node of its run.
                    if (preActorName != nodeActor.actorName)
                    {
                        actor = new SimpleActor();
                        actor.CopyFromCloneActor(nodeActor);

                        _actor_list.Add(actor);
                    }
                    else
                    {
                        // Later nodes of a run go into the head's cloneList, which is created on
                        // first use. Each node is added as parsed, whether it was built as a
                        // SimpleActor or a CloneActor.
                        if (actor.cloneList == null)
                        {
                            actor.cloneList = new List<CloneActor>();
                        }

                        actor.cloneList.Add(nodeActor);
                    }

                    // Updated after every node, so the next node is compared with this one, not
                    // with the head of the run.
                    preActorName = nodeActor.actorName;

                }

                //--------------------path list

                XmlNodeList pathNodeList = xmlDoc.SelectSingleNode("RESPONSE/PATH_LIST").ChildNodes;
                foreach (XmlNode node in pathNodeList)
                {
                    // Literal null text becomes an empty string, and the entry is still added.
                    string str = ConverToString(node.InnerText);
                    _path_list.Add(str);
                }

                //--------------------script list

                XmlNodeList scriptNodeList = xmlDoc.SelectSingleNode("RESPONSE/SCRIPT_LIST").ChildNodes;
                foreach (XmlNode node in scriptNodeList)
                {
                    string str = ConverToString(node.InnerText);
                    _script_list.Add(str);
                }

                //--------------------reginos list

                XmlNodeList reginosNodeList = xmlDoc.SelectSingleNode("RESPONSE/REGINOS_LIST").ChildNodes;
                foreach (XmlNode node in reginosNodeList)
                {
                    // Every REGION_* element is required. A missing one stops the parse with the
                    // regions read so far already in the list.
                    SimpleRegion region = new SimpleRegion();
                    region.regionName = ConverToString(node.SelectSingleNode("REGION_NAME").InnerText);
                    region.regionIndex = Convert.ToInt32(node.SelectSingleNode("REGION_INDEX").InnerText);
                    region.x = Convert.ToInt32(node.SelectSingleNode("REGION_X").InnerText);
                    region.y = Convert.ToInt32(node.SelectSingleNode("REGION_Y").InnerText);
                    region.width = Convert.ToInt32(node.SelectSingleNode("REGION_W").InnerText);
                    region.height = Convert.ToInt32(node.SelectSingleNode("REGION_H").InnerText);

                    _reginos_list.Add(region);
                }

                // The result flag is assigned last, so it changes only when every section above
                // parsed without an exception.
                this._result = ConvertToBoolean(getNodeValue(xmlDoc, @"RESPONSE/RESULT"));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the inner text of the first node matching nodePath, or an empty string when
        /// nothing matches. In that case SelectSingleNode returns null, and the
        /// NullReferenceException from reading InnerText is caught. An invalid XPath expression
        /// also ends with the empty string.
        /// </summary>
        public string getNodeValue(XmlDocument doc, string nodePath)
        {
            string rtnstr = "";
            try
            {
                XmlNode xnode;
                xnode = doc.SelectSingleNode(nodePath);
                rtnstr = xnode.InnerText;
            }
            catch
            {

            }
            return rtnstr;
        }

        /// <summary>
        /// Codes 0 to 9 map to named types; an empty string and any unknown code fall through to
        /// TEXT.
        /// </summary>
        public enumActorType ConvertToActorType(string constr)
        {
            // Matching is an exact string comparison, so 01 or a value with surrounding spaces
            // falls through to TEXT.
            if (constr == "0")
            {
                return enumActorType.NORMALEDIT_ACTOR;
            }
            else if (constr == "1")
            {
                return enumActorType.CANVAS_ACTOR;
            }
            else if (constr == "2")
            {
                return enumActorType.SLOW_CANVAS;
            }
            else if (constr == "3")
            {
                return enumActorType.VIEW_ACTOR;
            }
            else if (constr == "4")
            {
                return enumActorType.WIREREGION_ACTOR;
            }
            else if (constr == "5")
            {
                return enumActorType.FILLEDREGION_ACTOR;
            }
            else if (constr == "6")
            {
                return enumActorType.MCCONTROL;
            }
            else if (constr == "7")
            {
                return enumActorType.MCSINGLE_CONTROL;
            }
            else if (constr == "8")
            {
                return enumActorType.MCMULITI_CONTROL;
            }
            else if (constr == "9")
            {
                return enumActorType.MCPASSWORD_CONTROL;
            }
            else
            {
                return enumActorType.TEXT;
            }
        }

        /// <summary>
        /// Only the exact text null is replaced with an empty string. A null argument is returned
        /// as null, and NULL in upper case is kept.
        /// </summary>
        public string ConverToString(string constr)
        {
            if (constr == "null")
            {
                constr = "";
            }
            return constr;
        }

        /// <summary>
        /// Only 0 gives WINDOW. Any other text, including the empty string getNodeValue returns for
        /// a missing node, gives FULLSCREEN.
        /// </summary>
        public GAMEMODE ConvertToGamemode(string constr)
        {
            if (constr == "0")
            {
                return GAMEMODE.WINDOW;
            }
            else
            {
                return GAMEMODE.FULLSCREEN;
            }

        }

        /// <summary>
        /// 0 gives HZ11024 and 1 gives HZ22050. Any other text, including an empty string, falls to
        /// HZ44100.
        /// </summary>
        public FREQUENCY ConvertToFrequency(string constr)
        {
            if (constr == "0")
            {
                return FREQUENCY.HZ11024;
            }
            else if (constr == "1")
            {
                return FREQUENCY.HZ22050;
            }
            else
            {
                return FREQUENCY.HZ44100;
            }
        }

        /// <summary>
        /// 0 gives MONO. Anything else, including an empty string, gives STEREO.
        /// </summary>
        public TRACK ConvertToTrack(string constr)
        {
            if (constr == "0")
            {
                return TRACK.MONO;
            }
            else
            {
                return TRACK.STEREO;
            }
        }

        /// <summary>
        /// 0 gives TCP and anything else gives UDP, so a missing NET_PROTOCOL reads as UDP.
        /// </summary>
        public NET_PROTOCOL ConvertToNetprotocol(string constr)
        {
            if (constr == "0")
            {
                return NET_PROTOCOL.TCP;
            }
            else
            {
                return NET_PROTOCOL.UDP;
            }
        }
        #endregion
    }
    #endregion
}
