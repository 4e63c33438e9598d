/*
 * Reads the result code and info text of an update-check reply. The code is read-only, while
 * callers can also set the text.
 */
using System;
using SyleTec.Common;

namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
    public class MCUpdateCheckResponse : BaseResponse
    {
        public MCUpdateCheckResponse()
            : base()
        {
            this._service_name = "MCUpdateCheckResponse";
        }
        private int m_iResult;
        private string m_strResult;

        public override void parseXml(String xmlString)
        {
            // The reset comes before parsing. A RESULT that int.Parse cannot read leaves 0 and an
            // empty string, not the values of an earlier reply.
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
