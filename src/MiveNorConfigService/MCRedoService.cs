/*
 * Sends a redo request holding only the service type and name, and returns the reply as an
 * MCRedoResponse.
 */
using SyleTec.MiveNor.MiveNorConfigService.Response;

namespace SyleTec.MiveNor.MiveNorConfigService
{
	public class MCRedoService:BaseRequest
	{
		private const string SERVICE_TYPE = "MiveNorConfigService";
		private const string SERVICE_NAME	= "MCRedoService";
		  
		//请求数据模版
		const string requestFormat = 
		@"
        <SERVICE>
            <SERVICE_TYPE>{0}</SERVICE_TYPE>
            <SERVICE_NAME>{1}</SERVICE_NAME>

            <RESULT>null</RESULT>
            <INFO>null</INFO>
        </SERVICE>
        ";
		
		private string request_string;

		public BaseResponse response;
		
		public MCRedoService()
		{
		}
		
		public override string ToString()
		{
			return request_string;
		}
		
		public MCRedoResponse execute()
		{
			base.response = new MCRedoResponse();
			
			request_string = string.Format(requestFormat, SERVICE_TYPE, SERVICE_NAME);
			// Must be base.execute: this method hides the inherited one, so this.execute would
			// call itself.
			base.execute();
			
			// Works only while base.response is still the MCRedoResponse created above.
			response = (MCRedoResponse)base.response;
			return response.ToMCRedoResponse();
		}
	}
}
