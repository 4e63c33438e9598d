/*
 * Builds and sends the template-generation request. The execute overload stores every template
 * field, turns the enum and the share flag into numbers, escapes the free-text fields into the
 * twelve slots of the template and sends it. The reply is left in the public response field as a
 * plain BaseResponse.
 */
using System.Security;
using SyleTec.MiveNor.MiveNorConfigService.Response;

using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MiveNorConfigService
{
	public class MCGenerateTempService:BaseRequest
	{
		private const string SERVICE_TYPE = "MiveNorConfigService";
		private const string SERVICE_NAME	= "MCGenerateTemplate";
		  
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
		
		TEMPTYPE TEMP_CODE;
		string TEMPTYPE_NAME;
		string TEMP_NAME;
		string TEMP_INTRODUCE;
		string TEMP_AUTHOR;
		string TEMP_PRODUCTIONDATE;
		string TEMP_CRC;
		bool TEMP_SHARE;
		string TEMP_URL;
		string TEMP_LOCAL_PATH;
		
		private string request_string;

		public BaseResponse response;
		
		public MCGenerateTempService()
		{
		}
		
		public override string ToString()
		{
			return request_string;
		}
		
		/// <summary>
		/// This overload takes the template fields, while the call at its end goes to the
		/// parameterless execute, which parses the reply into the response set up here.
		/// </summary>
		public void execute(TEMPTYPE _enumTempCode, string _strTempName, string _strIntroduce,
		                            string _strAuthor, string _strProductionDate, string _strCRC,
		                            bool _bShare, string _strURL, string _strLocalPath)
		{
			base.response = new BaseResponse();
			
			TEMP_CODE = _enumTempCode;
			// Only BUTTON and WINDOW set a type name; for any other TEMPTYPE value TEMPTYPE_NAME
			// keeps what an earlier call left, or stays null on the first call, which
			// string.Format writes as empty text.
			if(TEMP_CODE == TEMPTYPE.BUTTON)
			{
				TEMPTYPE_NAME = "BUTTON";
			}
			else if(TEMP_CODE == TEMPTYPE.WINDOW)
			{
				TEMPTYPE_NAME = "WINDOW";
			}
			TEMP_NAME = _strTempName;
			TEMP_INTRODUCE = _strIntroduce;
			TEMP_PRODUCTIONDATE = _strProductionDate;
			TEMP_AUTHOR = _strAuthor;
			TEMP_CRC = _strCRC;
			TEMP_SHARE = _bShare;
			TEMP_URL = _strURL;
			TEMP_LOCAL_PATH = _strLocalPath;
			
			// The enum goes out as its numeric value and the share flag as 1 or 0, so _bShare true
			// gives SHARE 1.
			int iTempCode = (int)TEMP_CODE;
			int iTempShare = 0;
			if(TEMP_SHARE)
			{
				iTempShare = 1;
			}
			
			
			request_string = string.Format(requestFormat, SERVICE_TYPE, SERVICE_NAME, iTempCode, TEMPTYPE_NAME,
			                               SecurityElement.Escape(TEMP_NAME), SecurityElement.Escape(TEMP_INTRODUCE), SecurityElement.Escape(TEMP_AUTHOR), SecurityElement.Escape(TEMP_PRODUCTIONDATE), SecurityElement.Escape(TEMP_CRC), 
			                               iTempShare, SecurityElement.Escape(TEMP_URL), SecurityElement.Escape(TEMP_LOCAL_PATH));
			this.execute();
			
			// No downcast is needed here, because base.response was created as a plain
			// BaseResponse.
			response = base.response;
		}
	}
}
