/*
 * Parses the script-check reply from RESPONSE/RESULT; the INFO text is read only when that code is
 * 0, so for any other code StrRet stays empty.
 */
using SyleTec.Common;


namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
	public class CheckScriptResponse:BaseResponse
	{
		private string m_strRet;
		private int m_iRet;
		
		public string StrRet
		{
			get{return m_strRet;}
			set{m_strRet = value;}
		}
		public int IRet
		{
			get{return m_iRet;}
			set{m_iRet = value;}
		}

		public CheckScriptResponse()
		{
			this._service_name = "CheckScriptResponse";
		}
		
		public override void parseXml(string xmlString)
		{
			m_strRet = "";
			m_iRet = 0;
			
			m_iRet = int.Parse(XmlHelper.Read(xmlString, "RESPONSE/RESULT", ""));
			if(m_iRet == 0)
			{
				m_strRet = XmlHelper.Read(xmlString, "RESPONSE/INFO", "");
			}
		}
	}
}
