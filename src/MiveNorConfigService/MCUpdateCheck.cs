/*
 * Sends the update-check request and reduces the typed reply to a yes or no answer.
 */
using SyleTec.MiveNor.MiveNorConfigService.Response;

namespace SyleTec.MiveNor.MiveNorConfigService
{
	public class MCUpdateCheck:BaseRequest
	{
		private const string SERVICE_TYPE = "MiveNorConfigService";
		private const string SERVICE_NAME	= "MCUpdateCheck";
		  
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
		
		public MCUpdateCheck()
		{
		}
		
		public override string ToString()
		{
			return request_string;
		}
		
		public bool execute()
		{
			base.response = new MCUpdateCheckResponse();
			
			request_string = string.Format(requestFormat, SERVICE_TYPE, SERVICE_NAME);
			// base.execute is required; this.execute would resolve to this method and recurse.
			base.execute();
			
			response = (MCUpdateCheckResponse)base.response;
			MCUpdateCheckResponse rsp = response.ToMCUpdateCheckResponse();
			// Only an IResult of exactly 1 yields true; 0, 2 or -1 all give false.
			if(rsp.IResult == 1)
			{
				return true;
			}
			return false;
		}
	}
}
