/*
 * Reads the result code and info text of a test-game reply. The code is read-only, while callers
 * can also set the text.
 */
using System;
using SyleTec.Common;

namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
    public class TestGameResponse : BaseResponse
    {
        public TestGameResponse()
            : base()
        {
            this._service_name = "TestGameResponse";
        }
        private int m_iResult;
        private string m_strResult;

        public override void parseXml(String xmlString)
        {
            // Clearing both fields first means an exception from int.Parse on a bad RESULT leaves
            // 0 and an empty string, not stale values.
            m_iResult = 0;
            m_strResult = "";
            m_iResult = int.Parse(XmlHelper.Read(xmlString, "SERVICE/RESULT", ""));//proTag
            m_strResult = XmlHelper.Read(xmlString, "SERVICE/INFO", "");
        }
        public int IResult
        {
            get
            {
                return m_iResult;
            }
        }
        public string StrResult
        {
            set
            {
                m_strResult = value;
            }
            get
            {
                return m_strResult;
            }
        }


    }
}
