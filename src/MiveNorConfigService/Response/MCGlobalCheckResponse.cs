/*
 * Parses a global-check reply into the integer at SERVICE/RESULT and, only when that code is 0,
 * the text at SERVICE/INFO.
 */
namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
    #region MCGlobalCheckeResponse
    public class MCGlobalCheckResponse : BaseResponse
    {
        #region Private Members

        private int m_iResult;
        private string m_strResult;

        #endregion

        public MCGlobalCheckResponse():base()
        {
           
            this._service_name = "MCGlobalCheckResponse";
            
        }
        
        public override void parseXml(string xmlString)
        {
            this.m_iResult = 0;
            // A non-integer RESULT makes int.Parse throw after m_iResult has been reset to 0, and
            // m_strResult keeps its earlier value.
            this.m_iResult = int.Parse(Common.XmlHelper.Read(xmlString, "SERVICE/RESULT", ""));

            // Any nonzero code sets StrResult to the empty string, so callers see INFO text only
            // together with result 0.
            if (m_iResult == 0)
            {
                this.m_strResult = Common.XmlHelper.Read(xmlString, "SERVICE/INFO", "");
            }
            else
            {
                m_strResult = "";
            }
        }

        #region public properties
        public int IResult
        {
            get { return this.m_iResult; }
        }

        public string StrResult
        {
            get { return this.m_strResult; }
        }
        #endregion
    }
    #endregion
}
