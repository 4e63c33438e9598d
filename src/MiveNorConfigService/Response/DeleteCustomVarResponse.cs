/*
 * Parses the delete reply; unlike the other custom-variable replies it reads RESULT and INFO under
 * RESPONSE rather than SERVICE.
 */
using SyleTec.Common;

namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
	public class DeleteCustomVarResponse:BaseResponse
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
		
		public DeleteCustomVarResponse()
		{
			this._service_name = "DeleteCustomVarResponse";
		}
		
		public override void parseXml(string xmlString)
		{
			// Reset first, so a failed int.Parse leaves 0 and empty text instead of an older
			// reply.
			m_iResult = 0;
			m_strResult = "";
			
			m_iResult = int.Parse(XmlHelper.Read(xmlString, "RESPONSE/RESULT", ""));
			m_strResult = XmlHelper.Read(xmlString, "RESPONSE/INFO", "");
		}
		
		public int CheckDelete(string _strCheckDelete)
		{
			return 1;
		}
    
	}
}
