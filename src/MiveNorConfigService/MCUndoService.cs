/*
 * Sends an undo request holding only the service type and name, and returns the reply as an
 * MCUndoResponse.
 */
using SyleTec.MiveNor.MiveNorConfigService.Response;

namespace SyleTec.MiveNor.MiveNorConfigService
{
	public class MCUndoService:BaseRequest
	{
		private const string SERVICE_TYPE = "MiveNorConfigService";
		private const string SERVICE_NAME	= "MCUndoService";
		  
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
		
		public MCUndoService()
		{
		}
		
		public override string ToString()
		{
			return request_string;
		}
		
		public MCUndoResponse execute()
		{
			base.response = new MCUndoResponse();
			
			request_string = string.Format(requestFormat, SERVICE_TYPE, SERVICE_NAME);
			// This method hides the inherited execute, so only base.execute reaches the sending
			// code without recursion.
			base.execute();
			
			// Valid only while base.response is still the MCUndoResponse created above.
			response = (MCUndoResponse)base.response;
			return response.ToMCUndoResponse();
		}
	}
}
