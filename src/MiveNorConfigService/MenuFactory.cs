/*
 * Hands out one request object for each MENUS value from a single shared factory. GetInstance
 * builds the factory on its first call and returns the same object afterwards. GetMenu switches on
 * the value and calls a private getter, which returns the cached object for that key or
 * constructs, stores and returns a new one. Callers therefore share one request instance per kind
 * for the rest of the process, and any fields a request keeps persist between calls. A value with
 * no case throws.
 */
using System;
using System.Collections.Generic;

namespace SyleTec.MiveNor.MiveNorConfigService
{
    /// <summary>
    /// 功能菜单工产类
    /// </summary>
    public class MenuFactory
    {
        #region 消息常量
        /// <summary>
        /// Message for the exception GetMenu throws when a MENUS value has no case.
        /// </summary>
        private const string errinfo = "没有这个类型，客户端实例创建失败！";
        #endregion
        #region 静态工厂模式的实例
        /// <summary>
        /// 静态实例
        /// </summary>
        private static MenuFactory m_instance = null;
        #endregion
        #region 核心数据
        /// <summary>
        /// Cache keyed by menu kind. Each key is added once, by the getter for that kind, and no
        /// code here removes entries.
        /// </summary>
        private Dictionary<MENUS, BaseRequest> m_config_map;
        #endregion
        #region 构造(私有)
        /// <summary>
        /// 构造函数
        /// </summary>
        private MenuFactory()
        {
            // Starts empty, so each kind's object is built the first time it is asked for.
            m_config_map = new Dictionary<MENUS, BaseRequest>();
        }
        #endregion
        #region 静态工厂--创建一个()类
        /// <summary>
        /// 用静态工厂创建类
        /// </summary>
        public static MenuFactory GetInstance()
        {
            // Lazy creation: the first call builds the factory and its empty cache, and every
            // later call gets that same object, so all callers share one cache.
            if (m_instance == null)
            {
                m_instance = new MenuFactory();
            }
            return m_instance;
        }
        #endregion
        #region 各种菜单工厂方法
        /// <summary>
        /// Every getter follows the same pattern: return the cached object if the key is present,
        /// otherwise create it, add it and return it. Checking ContainsKey first keeps Add from
        /// throwing ArgumentException on a duplicate key.
        /// </summary>
        private BaseRequest GetNewProjectMenu()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.NEWPROJECT))
            {
                br = m_config_map[MENUS.NEWPROJECT];
            }
            else
            {
                br = new NewProjectMenu();
                // The new object is stored before it is returned, so the second NEWPROJECT request
                // gets this same instance.
                m_config_map.Add(MENUS.NEWPROJECT, br);
            }
            return br;
        }

        private BaseRequest GetOpenProjectMenu()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.OPENPROJECT))
            {
                br = m_config_map[MENUS.OPENPROJECT];
            }
            else
            {
                br = new OpenProjectMenu();
                m_config_map.Add(MENUS.OPENPROJECT, br);
            }
            return br;
        }
        private BaseRequest GetSaveProjectMenu()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.SAVEPROJECT))
            {
                br = m_config_map[MENUS.SAVEPROJECT];
            }
            else
            {
                br = new SaveProjectMenu();
                m_config_map.Add(MENUS.SAVEPROJECT, br);
            }
            return br;
        }
        private BaseRequest GetExportGameMenu()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.EXPORTGAME))
            {
                br = m_config_map[MENUS.EXPORTGAME];
            }
            else
            {
                br = new ExportGameMenu();
                m_config_map.Add(MENUS.EXPORTGAME, br);
            }
            return br;
        }
        private BaseRequest GetExitEditorMenu()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.EXITEDITOR))
            {
                br = m_config_map[MENUS.EXITEDITOR];
            }
            else
            {
                br = new ExitEditorMenu();
                m_config_map.Add(MENUS.EXITEDITOR, br);
            }
            return br;
        }
        private BaseRequest GetCombinGameMenu()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.COMBINGAME))
            {
                br = m_config_map[MENUS.COMBINGAME];
            }
            else
            {
                // The COMBINGAME key is backed by a CombinMenu instance.
                br = new CombinMenu();
                m_config_map.Add(MENUS.COMBINGAME, br);
            }
            return br;
        }
        private BaseRequest GetGameConfigMenu()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.GAMECONFIG))
            {
                br = m_config_map[MENUS.GAMECONFIG];
            }
            else
            {
                br = new GameConfigMenu();
                m_config_map.Add(MENUS.GAMECONFIG, br);
            }
            return br;
        }
        private BaseRequest GetGlobalScriptMenu()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.GLOBALSCRIPT))
            {
                br = m_config_map[MENUS.GLOBALSCRIPT];
            }
            else
            {
                br = new GlobalScriptMenu();
                m_config_map.Add(MENUS.GLOBALSCRIPT, br);
            }
            return br;
        }
        private BaseRequest GetActorScriptMenu()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.ACTORSCRIPT))
            {
                br = m_config_map[MENUS.ACTORSCRIPT];
            }
            else
            {
                br = new ActorScriptMenu();
                m_config_map.Add(MENUS.ACTORSCRIPT, br);
            }
            return br;
        }
        private BaseRequest GetMCCustomVarService()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.CUSTOMVARSERVICE))
            {
                br = m_config_map[MENUS.CUSTOMVARSERVICE];
            }
            else
            {
                // CUSTOMVARSERVICE is served by MCCustomVarService.
                br = new MCCustomVarService();
                m_config_map.Add(MENUS.CUSTOMVARSERVICE, br);
            }
            return br;
        }
        private BaseRequest GetMCTestGameService()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.TESTGAME))
            {
                br = m_config_map[MENUS.TESTGAME];
            }
            else
            {
                // TESTGAME maps to MCTestGameService.
                br = new MCTestGameService();
                m_config_map.Add(MENUS.TESTGAME, br);
            }
            return br;
        }
        private BaseRequest GetMCUpdateCheck()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.MCUPDATECHECK))
            {
                br = m_config_map[MENUS.MCUPDATECHECK];
            }
            else
            {
                br = new MCUpdateCheck();
                m_config_map.Add(MENUS.MCUPDATECHECK, br);
            }
            return br;
        }
        private BaseRequest GetMCUndoService()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.MCUNDO))
            {
                br = m_config_map[MENUS.MCUNDO];
            }
            else
            {
                // Undo and redo each get their own cached object under separate keys.
                br = new MCUndoService();
                m_config_map.Add(MENUS.MCUNDO, br);
            }
            return br;
        }
        private BaseRequest GetMCRedoService()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.MCREDO))
            {
                br = m_config_map[MENUS.MCREDO];
            }
            else
            {
                br = new MCRedoService();
                m_config_map.Add(MENUS.MCREDO, br);
            }
            return br;
        }
        private BaseRequest GetMCGetMCDCRC()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.MCGETMCDCRC))
            {
                br = m_config_map[MENUS.MCGETMCDCRC];
            } 
            else
            {
                br = new MCGetMCDCRC();
                m_config_map.Add(MENUS.MCGETMCDCRC, br);
            }
            return br;
        }
        private BaseRequest GetMCGenerateTemp()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.MCGENERATETEMP))
            {
                br = m_config_map[MENUS.MCGENERATETEMP];
            }
            else
            {
                // MCGENERATETEMP is served by MCGenerateTempService.
                br = new MCGenerateTempService();
                m_config_map.Add(MENUS.MCGENERATETEMP, br);
            }
            return br;
        }
        private BaseRequest GetMCLoadTemp()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.MCLOADTEMP))
            {
                br = m_config_map[MENUS.MCLOADTEMP];
            }
            else
            {
                // MCLOADTEMP maps to MCLoadTempService.
                br = new MCLoadTempService();
                m_config_map.Add(MENUS.MCLOADTEMP, br);
            }
            return br;
        }
        private BaseRequest GetMCGlobalCheck()
        {
            BaseRequest br = null;
            if (m_config_map.ContainsKey(MENUS.MCGLOBALCHECK))
            {
                br = m_config_map[MENUS.MCGLOBALCHECK];
            }
            else
            {
                // MCGLOBALCHECK maps to MCGlobalCheckService.
                br = new MCGlobalCheckService();
                m_config_map.Add(MENUS.MCGLOBALCHECK, br);
            }
            return br;
        }
        #endregion
        #region 创建一个配置类
        /// <summary>
        /// 找到一个
        /// </summary>
        public BaseRequest GetMenu(MENUS config)
        {
            // Every case returns the cached object typed as BaseRequest. A caller that needs a
            // member such as Add has to cast to the concrete class, which for GLOBALSCRIPT is
            // GlobalScriptMenu.
            switch (config)
            {
                // NEWPROJECT yields a NewProjectMenu. Its SetAttribute must be called before
                // ToString returns any request text.
                case MENUS.NEWPROJECT: return GetNewProjectMenu();
                // OPENPROJECT yields an OpenProjectMenu, whose execute override installs its own
                // response type.
                case MENUS.OPENPROJECT: return GetOpenProjectMenu();
                case MENUS.SAVEPROJECT: return GetSaveProjectMenu();
                // EXPORTGAME maps to ExportGameMenu. ExportScriptMenu has no MENUS case in this
                // switch.
                case MENUS.EXPORTGAME: return GetExportGameMenu();
                case MENUS.EXITEDITOR: return GetExitEditorMenu();
                case MENUS.COMBINGAME: return GetCombinGameMenu();
                // GAMECONFIG yields the shared GameConfigMenu, so settings assigned by one caller
                // are seen by the next.
                case MENUS.GAMECONFIG: return GetGameConfigMenu();
                // GLOBALSCRIPT yields a GlobalScriptMenu. Because the instance is shared, its
                // stored state word, name and path carry over from one caller to the next.
                case MENUS.GLOBALSCRIPT: return GetGlobalScriptMenu();
                case MENUS.ACTORSCRIPT: return GetActorScriptMenu();
                case MENUS.CUSTOMVARSERVICE: return GetMCCustomVarService();
                case MENUS.TESTGAME: return GetMCTestGameService();
                case MENUS.MCUPDATECHECK: return GetMCUpdateCheck();
                case MENUS.MCUNDO: return GetMCUndoService();
                case MENUS.MCREDO: return GetMCRedoService();
                case MENUS.MCGETMCDCRC: return GetMCGetMCDCRC();
                case MENUS.MCGENERATETEMP: return GetMCGenerateTemp();
                case MENUS.MCLOADTEMP: return GetMCLoadTemp();
                case MENUS.MCGLOBALCHECK: return GetMCGlobalCheck();
                // Any MENUS value without a case, including one cast from an out-of-range integer,
                // throws a plain Exception carrying errinfo and creates nothing.
                default: throw new Exception(errinfo);
            }
        }
        #endregion
    }
}
