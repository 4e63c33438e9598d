/*
 * Reads the result code and info text of an undo reply. The code is read-only, while callers can
 * also set the text.
 */
using System;
using SyleTec.Common;

namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
    public class MCUndoResponse : BaseResponse
    {
        public MCUndoResponse()
            : base()
        {
            this._service_name = "MCUndoResponse";
        }
        private int m_iResult;
        private string m_strResult;

        public override void parseXml(String xmlString)
        {
            // Resetting first means a RESULT that int.Parse rejects leaves 0 and an empty string
            // behind, not values from an earlier reply.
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
