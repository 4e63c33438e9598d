/*
 * Sends the test-game request, which carries only type and name, and hands back the reply as a
 * TestGameResponse.
 */
using SyleTec.MiveNor.MiveNorConfigService.Response;

namespace SyleTec.MiveNor.MiveNorConfigService
{
	public class MCTestGameService:BaseRequest
	{
		private const string SERVICE_TYPE = "MiveNorConfigService";
		private const string SERVICE_NAME	= "TestGameService";
		  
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
		
		public MCTestGameService()
		{
		}
		
		public override string ToString()
		{
			return request_string;
		}
		
		public TestGameResponse execute()
		{
			base.response = new TestGameResponse();
			
			request_string = string.Format(requestFormat, SERVICE_TYPE, SERVICE_NAME);
			// base.execute avoids calling this method again, since this execute hides the
			// inherited one.
			base.execute();
			
			// The cast depends on base.response being left as the TestGameResponse set before
			// sending.
			response = (TestGameResponse)base.response;
			return response.ToTestGameResponse();
		}
	}
}
