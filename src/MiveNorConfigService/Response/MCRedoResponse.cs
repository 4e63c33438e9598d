/*
 * Reads the result code and info text of a redo reply. The code is read-only, while callers can
 * also set the text.
 */
using System;
using SyleTec.Common;

namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
    public class MCRedoResponse : BaseResponse
    {
        public MCRedoResponse()
            : base()
        {
            this._service_name = "MCRedoResponse";
        }
        private int m_iResult;
        private string m_strResult;

        public override void parseXml(String xmlString)
        {
            // Both fields are reset first. If int.Parse then throws on an empty or non-numeric
            // RESULT, the object holds 0 and an empty string, not values left from an earlier
            // reply.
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
