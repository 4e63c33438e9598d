/*
 * Sends a request carrying only the service type and name, and returns the reply as an
 * MCGetMCDCRCResponse.
 */
using SyleTec.MiveNor.MiveNorConfigService.Response;

namespace SyleTec.MiveNor.MiveNorConfigService
{
	public class MCGetMCDCRC:BaseRequest
	{
		private const string SERVICE_TYPE = "MiveNorConfigService";
		private const string SERVICE_NAME	= "MCGetMCDCRCService";
		  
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
		
		public MCGetMCDCRC()
		{
		}
		
		public override string ToString()
		{
			return request_string;
		}
		
		public MCGetMCDCRCResponse execute()
		{
			base.response = new MCGetMCDCRCResponse();
			
			request_string = string.Format(requestFormat, SERVICE_TYPE, SERVICE_NAME);
			// Calls base.execute explicitly; this.execute would resolve to this method, which
			// hides the inherited one, and recurse without end.
			base.execute();
			
			// The cast relies on base.response still being the object created above.
			response = (MCGetMCDCRCResponse)base.response;
			return response.ToMCGetMCDCRCResponse();
		}
	}
}
