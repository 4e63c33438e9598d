/*
 * Sends the template-load request, which has the same twelve slots as the generate request but
 * fills only the local path from the caller. Every other slot comes from fields this class never
 * assigns, so they always go out as their initial values.
 */
using System.Security;
using SyleTec.MiveNor.MiveNorConfigService.Response;

using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MiveNorConfigService
{
	public class MCLoadTempService:BaseRequest
	{
		private const string SERVICE_TYPE = "MiveNorConfigService";
		private const string SERVICE_NAME	= "MCLoadTemplate";
		  
		//请求数据模版
		const string requestFormat = 
		@"
		<SERVICE>
		  <SERVICE_TYPE>{0}</SERVICE_TYPE>
		  <SERVICE_NAME>{1}</SERVICE_NAME>
		  <SERVICE_PARAS>
		    <TEMP_CODE>{2}</TEMP_CODE>
		    <TEMPTYPE_NAME>{3}</TEMPTYPE_NAME>
		    
		    <TEMP_PARAM>
		    	<NAME>{4}</NAME>
		    	<INTRODUCE>{5}</INTRODUCE>
		    	<AUTHOR>{6}</AUTHOR>
		    	<PRODUCTIONDATE>{7}</PRODUCTIONDATE>
		    	<CRC>{8}</CRC>
		    	<SHARE>{9}</SHARE>
		    	<URL>{10}</URL>
		    	<LOCAL_PATH>{11}</LOCAL_PATH>
		    </TEMP_PARAM>
		    
		  </SERVICE_PARAS>
			
		  <RESULT>null</RESULT>
		</SERVICE>
        ";
		
		/// <summary>
		/// Never assigned, so it stays at the enum's default value 0 and is formatted with the
		/// enum's own ToString, not as a number.
		/// </summary>
		TEMPTYPE TEMP_CODE;
		string	TEMPTYPE_NAME = "null";
		string TEMP_NAME = "null";
		string TEMP_INTRODUCE = "null";
		string TEMP_AUTHOR = "null";
		string TEMP_PRODUCTIONDATE = "null";
		string TEMP_CRC = "null";
		/// <summary>
		/// Also never assigned: string.Format writes it as False, not as the 1 or 0 the generate
		/// request sends.
		/// </summary>
		bool TEMP_SHARE;
		string TEMP_URL = "null";
		string TEMP_LOCAL_PATH  = "null";
		
		private string request_string;

		public BaseResponse response;
		
		public MCLoadTempService()
		{
		}
		
		public override string ToString()
		{
			return request_string;
		}
		
		public void execute(string _strLocalPath)
		{
			base.response = new MCLoadTempResponse();
			
			TEMP_LOCAL_PATH = _strLocalPath;
			
			// Only the path is escaped; the other slots hold fixed values.
			request_string = string.Format(requestFormat, SERVICE_TYPE, SERVICE_NAME, TEMP_CODE, TEMPTYPE_NAME,
			                               TEMP_NAME, TEMP_INTRODUCE, TEMP_AUTHOR, TEMP_PRODUCTIONDATE, TEMP_CRC, 
			                               TEMP_SHARE, TEMP_URL, SecurityElement.Escape(TEMP_LOCAL_PATH));
			this.execute();
			
			response = (MCLoadTempResponse)base.response;
		}
	}
}
