/*
 * Reads the result code and info text of a custom-variable update reply. Unlike the other
 * responses here, its paths start at a RESPONSE root element rather than SERVICE.
 */
using System;
using SyleTec.Common;

namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
    public class UpdateCustomVarResponse : BaseResponse
    {
        public UpdateCustomVarResponse()
            : base()
        {
            this._service_name = "UpdateCustomVarResponse";
        }
        private int m_iResult;
        private string m_strResult;

        public override void parseXml(String xmlString)
        {
            // Resetting first means a failing int.Parse leaves 0 and an empty string, not an
            // earlier reply's values. A reply rooted at SERVICE does not match these paths.
            m_iResult = 0;
            m_strResult = "";
            m_iResult = int.Parse(XmlHelper.Read(xmlString, "RESPONSE/RESULT", ""));//proTag
            m_strResult = XmlHelper.Read(xmlString, "RESPONSE/INFO", "");
        }
        
        public int CheckDelete(string _strCheckDelete)
        {
            return 1;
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
