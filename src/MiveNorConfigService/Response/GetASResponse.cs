/*
 * Parses the get-script reply from nested SERVICE/SERVICE_PARAS elements into a result code, a
 * script file path and a function name.
 */
using SyleTec.Common;

namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
	public class GetASResponse:BaseResponse
	{
		private string _filepath;
		private int _iResult;
		private string _funname;

		public GetASResponse()
		{
			this._service_name = "GetASResponse";
		}
		
		public override void parseXml(string xmlString)
		{
			// Cleared first, so a reused object does not keep a previous path and name, even when
			// int.Parse then throws.
			_filepath = "";
			_funname = "";
			_iResult = int.Parse(XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/RESULT", ""));
			// When RESULT is not 1, the path and funname stay empty.
			if(_iResult == 1)
			{
				_filepath = XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/SCRIPTFILE_PATH", "");
				_funname = XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/FUNCTIONNAME", "");
			}
		}
		public string filepath
		{
			get{return _filepath;}
		}
		public string funname
		{
			get{return _funname;}
		}
		public int iResult
		{
			get{return _iResult;}
			// The setter lets a caller change the code after parsing; filepath and funname are not
			// cleared when it does.
			set{_iResult = value;}
		}
	}
}
