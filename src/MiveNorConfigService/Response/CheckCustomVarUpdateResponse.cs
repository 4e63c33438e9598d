/*
 * Parses the check-update reply for a custom variable: an integer code from SERVICE/RESULT and
 * text from SERVICE/INFO.
 */
using SyleTec.Common;

namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
	public class CheckCustomVarUpdateResponse:BaseResponse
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
		
		public CheckCustomVarUpdateResponse()
		{
			this._service_name = "CheckCustomVarUpdateResponse";
		}
		
		public override void parseXml(string xmlString)
		{
			// Cleared before reading, so if int.Parse throws the object holds 0 and empty text,
			// not a previous reply.
			m_iResult = 0;
			m_strResult = "";
			
			m_iResult = int.Parse(XmlHelper.Read(xmlString, "SERVICE/RESULT", ""));
			m_strResult = XmlHelper.Read(xmlString, "SERVICE/INFO", "");
		}
	}
}
