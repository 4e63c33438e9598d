/*
 * Turns the project-XML generation reply into result, which is true only when SERVICE/RESULT is
 * exactly 1.
 */
using SyleTec.Common;


namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
	/// <summary>
	/// 生成工程XML
	/// </summary>
	public class GenerateProjectXmlResponse:BaseResponse
	{
		private int m_iResult;
		private string _filepath;

		public GenerateProjectXmlResponse()
		{
			this._service_name = "GenerateProjectXmlResponse";
		}
		
		public override void parseXml(string xmlString)
		{
			m_iResult = 0;
			
			m_iResult = int.Parse(XmlHelper.Read(xmlString, "SERVICE/RESULT", ""));
			
			// This is stricter than ConvertToBoolean: a code of 2 gives false here, where
			// ConvertToBoolean would give true.
			if(m_iResult == 1)
			{
				_result = true;
			}
			else
			{
				_result = false;
			}
		}
	}
}
