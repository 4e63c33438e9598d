/*
 * Gives the rest of the program one shared entry point for actor operations. Each public method
 * creates a fresh service object for a single request and calls its execute with the caller's
 * arguments. It then returns either that call's return code or, when reading properties, the
 * service object itself.
 */
using System;
using MiveNor.MCActorControlService;

namespace MiveNor.MCActorControlService
{
    class MCActorProps
    {
        //输入属性参数名称和输入值Pair对数 
        private String m_strParamName;
        //输入属性参数值 
        private String m_strParamValue;
        public MCActorProps()
        {

        }

    }

    /**
       * 人物角色的封装层
       * 
       * 组成
       * 人物角色类型 基本参数， 包括ID,NAME,CloneIndex,ActorType;
       * 人物角色属性参数
       * 
       * 功能定义
       * 新建人物角色，增加不同的属性
       * 显示属性列表
       * 
       * 根据属性参数 基本参数更改人物角色类型
       */
    public class MCActorControl
    {
        #region 初始化设置(单实例模式)
        private static MCActorControl static_instance = null;

        /// <summary>
        /// Creates the single instance on the first call; the class holds no other state.
        /// </summary>
        public static MCActorControl GetInstance()
        {
            if (static_instance == null)
            {
                static_instance = new MCActorControl();
            }
            return static_instance;
        }
        #endregion

        #region MCActorControlService
        /**
         * 创建一个ACOR实例
         * @param _iActorType
         * @param _iActorId
         * @param _strActorName
         * @return 创建是否成功
         */
        public int createActor(int _iActorType, int _iActorId, String _strActorName)
        {
            // Unlike the services below, MCCreateActorService is resolved from this file's own
            // namespace rather than the SyleTec one.
            MCCreateActorService createActorService = new MCCreateActorService();
            int iRetcode = createActorService.execute(_iActorType, _iActorId, _strActorName, 0, 0);
            return iRetcode;
        }

        /**
         * 删除一个ACTOR实例
         * @param _iActorId
         * @param _strActorName
         * @param _iCloneIndex
         */
        public int deleteActor(int _iActorId, String _strActorName, int _iCloneIndex)
        {
            SyleTec.MiveNor.MCActorControlService.MCDeleteActorService deleteActorService = new SyleTec.MiveNor.MCActorControlService.MCDeleteActorService();
            int iRetcode = deleteActorService.execute(_iActorId, _strActorName, _iCloneIndex);
            // Returns whatever execute reports, unchanged.
            return iRetcode;
        }

        /**
         * 更新一批属性
         * @param _iActorId
         * @param _strActorName
         * @param _iCloneIndex
         * @param _paramPairs
         */
        public int updateActorProps(int _iActorId, String _strActorName, int _iCloneIndex, params Object[] _paramPairs)
        {
            SyleTec.MiveNor.MCActorControlService.MCUpdateActorPropsService updateActorPropsService = new SyleTec.MiveNor.MCActorControlService.MCUpdateActorPropsService();
            // The params array goes on to execute as a single array; a call with no pairs passes
            // an empty array, not null.
            int iRetcode = updateActorPropsService.execute(_iActorId, _strActorName, _iCloneIndex, _paramPairs);
            return iRetcode;
        }
        
        /**
     * 获取一个Actor实例的属性列表
     */
        public SyleTec.MiveNor.MCActorControlService.MCGetActorPropsService getActorProps(int _iActorId,String _strActorName, int _iCloneIndex)
        {
            SyleTec.MiveNor.MCActorControlService.MCGetActorPropsService getActorPropsService = new SyleTec.MiveNor.MCActorControlService.MCGetActorPropsService();
            // The return code is discarded; callers read the outcome from the returned service
            // object.
            getActorPropsService.execute(_iActorId, _strActorName, _iCloneIndex);
            return getActorPropsService;
        }
        #endregion
    }

}
