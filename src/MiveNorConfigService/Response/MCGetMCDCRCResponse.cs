/*
 * Reads the integer at SERVICE/RESULT of the service's reply and exposes it through the read-only
 * IResult.
 */
namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
    #region MCGetMCDCRCResponse
    public class MCGetMCDCRCResponse : BaseResponse
    {
        private int m_iResult;

        public MCGetMCDCRCResponse ():base()
        {

            this._service_name = "MCGetMCDCRCResponse";

        }
        
        public override void parseXml(string xmlString)
        {
            this.m_iResult = 0;
            // If the text is not an integer, int.Parse throws and m_iResult stays at the 0 set
            // just above.
            this.m_iResult = int.Parse (Common.XmlHelper.Read (xmlString, "SERVICE/RESULT", ""));
        }

        public int IResult
        {
            get
            {
                return this.m_iResult;
            }
        }
    }
    #endregion
}
