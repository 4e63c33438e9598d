/*
 * Parses the add-variable reply into an integer code from SERVICE/RESULT and text from
 * SERVICE/INFO.
 */
using SyleTec.Common;

namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
	public class AddCustomVarResponse:BaseResponse
	{
		private int m_iResult;
		private string m_strResult;
		
		public int IResult
		{
			get{return m_iResult;}
		}
		public string StrResult
		{
			get{return m_strResult;}
			set{m_strResult = value;}
		}
		
		public AddCustomVarResponse()
		{
			this._service_name = "AddCustomVarResponse";
		}
		
		public override void parseXml(string xmlString)
		{
			// Reset first, so if int.Parse throws on non-numeric RESULT text such as an empty
			// string, the object holds 0 and empty text rather than an earlier reply.
			m_iResult = 0;
			m_strResult = "";
			
			m_iResult = int.Parse(XmlHelper.Read(xmlString, "SERVICE/RESULT", ""));
			m_strResult = XmlHelper.Read(xmlString, "SERVICE/INFO", "");
		}
	}
}
