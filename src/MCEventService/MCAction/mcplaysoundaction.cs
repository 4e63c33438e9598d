/*
 * Describes a sound-effect action by file path, volume, interval between plays and repeat count,
 * and converts these to and from an ACTION_PARAS XML fragment. The properties are read-only, so
 * values come in only through SetParas or spliteServicePackage. generateServicePackage writes them
 * into the template that the constructor stores after registering the instance with the shared
 * action manager.
 */
using System;
using System.Globalization;
using System.Security;
using System.Xml;

using SyleTec.MiveNor.ServiceList;
using MiveNor;
using Common.Net;

namespace SyleTec.MiveNor.MCEventService.MCAction
{
    /// <summary>
    /// 【MCService】定时播放音效复用行为。
    /// </summary>
    public class MCPlaySoundAction : MCEventServiceAction
    {
        private string m_strFilePath = "null"; // 音乐文件路径
        private float m_fSoundVolume; // 音乐音量
        /// <summary>
        /// Written and read as a float with the invariant culture, like the volume.
        /// </summary>
        private float m_fSoundSpan; // 播放间隔时间
        private int m_iPlayCount; // 循环播放次数
        #region 属性封装
        /** 返回音乐文件路径 */
        public string FilePath
        { 
            get { return m_strFilePath; }
        }

         public float SoundVolume
		{
			get { return m_fSoundVolume; }
		}

		public float SoundSpan
		{
			get { return m_fSoundSpan; }
		}

		public int PlayCount
		{
			get { return m_iPlayCount; }
		}

        /// <summary>
        /// Apart from parsing, this is the only way to set the four fields, and it replaces all of
        /// them together.
        /// </summary>
        public void SetParas(string _strFilePath, float _fSoundVolume,
           float _fSoundSpan, int _iPlayCount)
        {
            m_strFilePath = _strFilePath;
            m_fSoundVolume = _fSoundVolume;
            m_fSoundSpan = _fSoundSpan;
            m_iPlayCount = _iPlayCount;
        }
        #endregion

        /**
         * 构造函数。
         */
        public MCPlaySoundAction()
        {
            StrActionName = "PlaySoundAction";
            m_enumActionType = enumEventAction.PLAY_SOUND;

            MCEventActionManager.getInstance().addMCEventAction( this );

            m_strActionFormat = @"
            <ACTION_PARAS>
                <SOUND_FILEPATH>{0}</SOUND_FILEPATH>
                <SOUND_VOLUME>{1}</SOUND_VOLUME>
                <SOUND_SPAN>{2}</SOUND_SPAN>
                <RECYCLE_PLAYCOUNT>{3}</RECYCLE_PLAYCOUNT>
            </ACTION_PARAS>";
		}
        /**
         * 生成动作业务包的virtual方法。
         */
        public override string generateServicePackage()
        {
            // Only the path is escaped; the numbers, formatted with the invariant culture, cannot
            // contain XML markup characters.
            m_strActionService = string.Format(CultureInfo.InvariantCulture, m_strActionFormat, SecurityElement.Escape(m_strFilePath), m_fSoundVolume, m_fSoundSpan, m_iPlayCount);
            return m_strActionService;
        }

        /**
         * 分隔动作业务包的virtual方法。
         */
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            // Paths are relative to the given node, which must contain ACTION_PARAS as a child.
            string strServicePrefix = "ACTION_PARAS/";
            m_strFilePath = _actionParasNode.SelectSingleNode(strServicePrefix + "SOUND_FILEPATH").InnerText.TrimEnd();
            m_fSoundVolume = float.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "SOUND_VOLUME").InnerText, CultureInfo.InvariantCulture);
            m_fSoundSpan = float.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "SOUND_SPAN").InnerText, CultureInfo.InvariantCulture);
            // Parsed with the current culture. A non-integer value throws, and the fields parsed
            // before it keep their new values.
            m_iPlayCount = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "RECYCLE_PLAYCOUNT").InnerText);

            return 0;
        }
    }
}
