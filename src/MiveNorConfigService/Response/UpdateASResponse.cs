/*
 * Reads an update reply made of a result code and, when that code is 1, a script file path.
 */
using SyleTec.Common;

namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
    public class UpdateASResponse : BaseResponse
    {
        public UpdateASResponse()
            : base()
        {
            this._service_name = "UpdateASResponse";
        }
        private string _filepath;

        public string filepath
        {
            get { return _filepath; }
        }
        private int _iResult;
        public int iResult
        {
            get { return _iResult; }
            set { _iResult = value; }
        }

        public override void parseXml(string xmlString)
        {
           // The path is cleared first, so any result other than 1, or a parse failure, leaves
           // filepath empty. Example: RESULT 1 fills it from SCRIPTFILE_PATH, while RESULT 0
           // leaves it empty.
           _filepath = "";
           _iResult = int.Parse(XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/RESULT", ""));
            if (_iResult == 1)
            {
                _filepath = XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/SCRIPTFILE_PATH", "");
            }
           
        }
    }
}
