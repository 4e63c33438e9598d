/*
 * Builds XML requests for the custom-variable service and sends them through the inherited
 * execute. Each public method sets SERVICE_STATE to one operation, fills the ten slots of
 * requestFormat with escaped arguments or literal "null" text, sends the request, then reads the
 * reply back from base.response. Before each send, base.response is set to the matching response
 * type, so the downcast after execute finds the type it expects. Update chains Delete and Add on
 * the same instance, so the stored request and response afterwards are those of the Add.
 */
using System.Security;
using SyleTec.MiveNor.MiveNorConfigService.Response;

namespace SyleTec.MiveNor.MiveNorConfigService
{
	public class MCCustomVarService:BaseRequest
	{
		private const string SERVICE_TYPE = "MiveNorConfigService";
		private const string SERVICE_NAME	= "CustomVarService";
		  
		//请求数据模版
		const string requestFormat = 
		@"
		<SERVICE>
		  <SERVICE_TYPE>{0}</SERVICE_TYPE>
		  <SERVICE_NAME>{1}</SERVICE_NAME>
		  <SERVICE_STATE>{2}</SERVICE_STATE>
		
		  <SERVICE_PARAS>
		  	<CUSTOMVAR_DESC>{3}</CUSTOMVAR_DESC>
		  	<CUSTOMVAR_NAME>{4}</CUSTOMVAR_NAME>
		  	<CUSTOMVAR_TYPE>{5}</CUSTOMVAR_TYPE>
		  	<CUSTOMVAR_ISARRAY>{6}</CUSTOMVAR_ISARRAY>
		  	<CUSTOMVAR_SIZE>{7}</CUSTOMVAR_SIZE>
		  	<CUSTOMVAR_SCOPE>{8}</CUSTOMVAR_SCOPE>
		  	<CUSTOMVAR_SAVETOGROUP>{9}</CUSTOMVAR_SAVETOGROUP>
		    
		  </SERVICE_PARAS>
			
		  <RESULT>0</RESULT>
		  <INFO>0</INFO>
		</SERVICE>
        ";
		
		//服务参数
		private string SERVICE_STATE = "";
		/// <summary>
		/// The m_ fields keep their values between calls, but each method builds its request only
		/// from fields it has just set or from literals, so a value left by an earlier call is
		/// never sent.
		/// </summary>
		private string m_strCustomVarDesc = "null";
		private string m_strCustomVarName = "null";
		private string m_strCustomVarType = "null";
		
		private bool m_bIsArray;
		private int m_iSize;
		private string m_strCustomVarScope = "null";
		private string m_strGroupName = "null";
		private string m_strDeleteInfo = "null";
		
		private string request_string;
		
		/// <summary>
		/// This public field hides the inherited response; each method copies base.response into it
		/// after execute, so it holds the reply of the most recent call.
		/// </summary>
		public BaseResponse response;
		
		public MCCustomVarService()
		{
		}
		
		public override string ToString()
		{
			// Returns the XML built by the last operation, or null before any operation has run.
			return request_string;
		}
		
		public CheckCustomVarDeleteResponse CheckDeleteService(string _strCustomVarDesc)
		{
			base.response = new CheckCustomVarDeleteResponse();
			
			SERVICE_STATE = "CHECKDELETE";
			m_strCustomVarDesc = _strCustomVarDesc;
			
			// Only the description slot {3} carries data; slots {4} to {9} are filled with the
			// text "null" rather than left empty.
			request_string = string.Format(requestFormat, SERVICE_TYPE, SERVICE_NAME, SERVICE_STATE, SecurityElement.Escape(m_strCustomVarDesc),
			                               "null", "null", "null", "null", "null", "null");
			this.execute();
			
			// The cast relies on base.response still being the CheckCustomVarDeleteResponse
			// created above; any other type there would throw InvalidCastException.
			response = (CheckCustomVarDeleteResponse)base.response;
			return response.TOCheckCustomVarDeleteResponse();
		}
		
		public CheckCustomVarUpdateResponse CheckUpdateService(string _strCustomVarDesc, string _strCustomVarName,
		                                                       string _strCustomVarType, bool _bIsArray, int _iSize, 
		                                                       string _strCustomVarScope, string _strGroupName)
		{
			base.response = new CheckCustomVarUpdateResponse();
			
			SERVICE_STATE = "CHECKUPDATE";
			m_strCustomVarDesc = _strCustomVarDesc;
			m_strCustomVarName = _strCustomVarName;
			m_strCustomVarType = _strCustomVarType;
			m_bIsArray = _bIsArray;
			m_iSize = _iSize;
			m_strCustomVarScope = _strCustomVarScope;
			m_strGroupName = _strGroupName;
			
			// The flag goes out as 1 or 0 and the size as decimal text, so _bIsArray true with
			// _iSize 16 gives CUSTOMVAR_ISARRAY 1 and CUSTOMVAR_SIZE 16. SecurityElement.Escape
			// keeps characters such as < and & from breaking the XML.
			request_string = string.Format(requestFormat, SERVICE_TYPE, SERVICE_NAME, SERVICE_STATE, SecurityElement.Escape(m_strCustomVarDesc),
			                               SecurityElement.Escape(m_strCustomVarName), SecurityElement.Escape(m_strCustomVarType), (m_bIsArray?1:0), m_iSize,
			                               SecurityElement.Escape(m_strCustomVarScope), SecurityElement.Escape(m_strGroupName));
			this.execute();
			
			response = (CheckCustomVarUpdateResponse)base.response;
			return response.TOCheckCustomVarUpdateResponse();
		}
		
		public AddCustomVarResponse Add(string _strCustomVarName, 
		                      string _strCustomVarType,
		                      bool _bIsArray,
		                      int _iSize,
		                      string _strCustomVarScope,
		                      string _strGroupName)
		{
			base.response = new AddCustomVarResponse();
			
			SERVICE_STATE = "ADD";
			m_strCustomVarName = _strCustomVarName;
			m_strCustomVarType = _strCustomVarType;
			m_bIsArray = _bIsArray;
			m_iSize = _iSize;
			m_strCustomVarScope = _strCustomVarScope;
			m_strGroupName = _strGroupName;
			
			// An empty group name becomes the literal "null", the same text the other requests
			// send for unused slots; any other value, whitespace included, is sent as given.
			if(m_strGroupName == "")
			{
				m_strGroupName = "null";
			}
			
			request_string = string.Format(requestFormat, SERVICE_TYPE, SERVICE_NAME, SERVICE_STATE, "null",
			                               SecurityElement.Escape(m_strCustomVarName), SecurityElement.Escape(m_strCustomVarType), (m_bIsArray?1:0), m_iSize,
			                               SecurityElement.Escape(m_strCustomVarScope), SecurityElement.Escape(m_strGroupName));
			this.execute();
			
			response = (AddCustomVarResponse)base.response;
			return response.ToAddCustomVarResponse();
		}
		
		public DeleteCustomVarResponse Delete(string _strCustomVarDesc)
		{
			base.response = new DeleteCustomVarResponse();
			
			SERVICE_STATE = "DELETE";
			m_strCustomVarDesc = _strCustomVarDesc;
			
			// Unlike CheckDeleteService, the array and size slots get 0 here instead of "null".
			request_string = string.Format(requestFormat, SERVICE_TYPE, SERVICE_NAME, SERVICE_STATE, SecurityElement.Escape(m_strCustomVarDesc),
			                               "null", "null", 0, 0, "null", "null");
			this.execute();
			
			response = (DeleteCustomVarResponse)base.response;
			return response.ToDeleteCustomVarResponse();
		}
		
		public void Update(string _strCustomVarDesc,
		                   string _strCustomVarName, 
		                      string _strCustomVarType,
		                      bool _bIsArray,
		                      int _iSize,
		                      string _strCustomVarScope,
		                      string _strGroupName)
		{
			// Delete runs first, then Add; neither reply is returned or checked, so Add is sent
			// whatever Delete's result was.
			this.Delete(_strCustomVarDesc);
			this.Add(_strCustomVarName, _strCustomVarType, _bIsArray, _iSize, _strCustomVarScope, _strGroupName);
		}
		
		public GetCustomVarResponse Get(string _strCustomVarDesc)
		{
			base.response = new GetCustomVarResponse();
			
			SERVICE_STATE = "GET";
			m_strCustomVarDesc = _strCustomVarDesc;
			
			request_string = string.Format(requestFormat, SERVICE_TYPE, SERVICE_NAME, SERVICE_STATE, SecurityElement.Escape(m_strCustomVarDesc),
			                               "null", "null", 0, 0, "null", "null");
			this.execute();
			
			response = (GetCustomVarResponse)base.response;
			return response.ToGetCustomVarResponse();
		}
	}
}
