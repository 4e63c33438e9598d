/*
 * Describes a play-music action by a file path, a volume, a repeat count and a priority string,
 * and converts these to and from an ACTION_PARAS XML fragment. The constructor registers the
 * instance with the shared action manager and stores the template. The fields are filled through
 * the properties, SetParas or spliteServicePackage, and generateServicePackage writes them into
 * the template using the invariant culture.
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
    /// 【MCService】播放全场音乐复用行为。
    /// </summary>
    public class MCPlayMusicAction : MCEventServiceAction
    {
        private string m_strFilePath = "null"; // 音乐文件路径
        private float m_fMusicVolume; // 音乐音量
        private int m_iPlayCount; // 循环播放次数
        /// <summary>
        /// Kept as free text: it is escaped when written and trimmed at its end when read.
        /// </summary>
        private string m_strPlayPriority = "null";

        #region 属性封装
        /** 返回音乐文件路径 */
        public string FilePath
        { 
            get { return m_strFilePath; }
            set { m_strFilePath = value; }
        }

        public float MusicVolume
		{
			get { return m_fMusicVolume; }
			set { m_fMusicVolume = value; }
		}

		public int PlayCount
		{
			get { return m_iPlayCount; }
			set { m_iPlayCount = value; }
		}

        public string PlayPriority
        {
            get { return m_strPlayPriority; }
            set { m_strPlayPriority = value; }
        }


        public void SetParas(string _strFilePath, float _fMusicVolume,
           int _iPlayCount, string _strPlayPriority)
        {
            m_strFilePath = _strFilePath;
            m_fMusicVolume = _fMusicVolume;
            m_iPlayCount = _iPlayCount;
            m_strPlayPriority = _strPlayPriority;
        }
        #endregion

        /**
         * 构造函数。
         */
        public MCPlayMusicAction()
        {
            StrActionName = "PlayMusicAction";
            m_enumActionType = enumEventAction.PLAY_MUSIC;

            MCEventActionManager.getInstance().addMCEventAction( this );

            // Volume is written and read back with the invariant culture, so a value like 0.8
            // stays "0.8" in any locale.
            m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
              <MUSIC_FILEPATH>{0}</MUSIC_FILEPATH>
              <MUSIC_VOLUME>{1}</MUSIC_VOLUME>
              <RECYCLE_PLAYCOUNT>{2}</RECYCLE_PLAYCOUNT>
              <PLAY_PRIORITY>{3}</PLAY_PRIORITY>
            </ACTION_PARAS>
            ";
		}
        /**
         * 生成动作业务包的virtual方法。
         */
        public override string generateServicePackage()
        {
            // String fields are escaped, so characters such as '<' or '&' stay text.
            m_strActionService = string.Format(CultureInfo.InvariantCulture, m_strActionFormat, SecurityElement.Escape(m_strFilePath), m_fMusicVolume, m_iPlayCount, SecurityElement.Escape(m_strPlayPriority));
            return m_strActionService;
        }

        /**
         * 分隔动作业务包的virtual方法。
         */
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            // Expects ACTION_PARAS as a child of the given node. A missing tag causes a null
            // reference when InnerText is read.
            string strServicePrefix = "ACTION_PARAS/";
            m_strFilePath = _actionParasNode.SelectSingleNode(strServicePrefix + "MUSIC_FILEPATH").InnerText.TrimEnd();
            m_fMusicVolume = float.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "MUSIC_VOLUME").InnerText, CultureInfo.InvariantCulture);
            // The repeat count is parsed with the current culture and must be a whole number; text
            // such as "2.0" makes int.Parse throw.
            m_iPlayCount = int.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "RECYCLE_PLAYCOUNT").InnerText);
            m_strPlayPriority = _actionParasNode.SelectSingleNode(strServicePrefix + "PLAY_PRIORITY").InnerText.TrimEnd();

            // Returns 0 in every case that does not throw.
            return 0;
        }
    }
}
