/*
 * Sends a bare request naming the global check service and returns the typed reply; RESULT and
 * INFO go out as the text null.
 */
using SyleTec.MiveNor.MiveNorConfigService.Response;

namespace SyleTec.MiveNor.MiveNorConfigService
{
	/// <summary>
	/// 全局测试
	/// </summary>
	public class MCGlobalCheckService:BaseRequest
	{
		private const string SERVICE_TYPE = "MiveNorConfigService";
		private const string SERVICE_NAME	= "MCGlobalCheckService";
		  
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
		
		public MCGlobalCheckService()
		{
		}
		
		public override string ToString()
		{
			return request_string;
		}
		
		public MCGlobalCheckResponse execute()
		{
			base.response = new MCGlobalCheckResponse();
			
			request_string = string.Format(requestFormat, SERVICE_TYPE, SERVICE_NAME);
			// base.execute is needed because this method hides the inherited execute; calling
			// this.execute would recurse.
			base.execute();
			
			response = (MCGlobalCheckResponse)base.response;
			// The cast holds only while base.response is still the MCGlobalCheckResponse set
			// above.
			return response.ToMCGlobalCheckResponse();
		}
	}
}
