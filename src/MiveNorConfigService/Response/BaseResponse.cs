/*
 * Common base for the config-service replies: each subclass sets its own service name and
 * overrides parseXml, while the To methods let callers holding a BaseResponse reach the subtype.
 * The default parseXml reads RESPONSE/RESULT into result through ConvertToBoolean.
 */
using SyleTec.Common;

namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
	public class BaseResponse
	{
		protected string _service_name;
		protected bool _result;
		
		public BaseResponse()
		{
			// Subclass constructors run after this one and overwrite the name with their own class
			// name.
			this._service_name = "BaseResponse";
		}
		
		/// <summary>
		/// Each To method is a plain downcast of this object and throws InvalidCastException unless
		/// the object was created as that subtype, which is why the requests create the matching
		/// subtype before sending.
		/// </summary>
		public AddGSResponse ToAddGSResponse()
		{
			return (AddGSResponse)this;
		}
		public CheckScriptResponse ToCheckScriptResponse()
		{
			return (CheckScriptResponse)this;
		}
		public DeleteGSResponse ToDeleteGSResponse()
		{
			return (DeleteGSResponse)this;
		}
		public UpdateGSResponse ToUpdateGSResponse()
		{
			return (UpdateGSResponse)this;
		}
		public GlobalScriptResponse ToGlobalScriptResponse()
		{
			return (GlobalScriptResponse)this;
		}
		public GetASResponse ToGetASResponse()
		{
			return (GetASResponse)this;
		}
		public UpdateASResponse ToUpdateASResponse()
		{
			return (UpdateASResponse)this;
		}
		public AddCustomVarResponse ToAddCustomVarResponse()
		{
			return (AddCustomVarResponse)this;
		}
		public DeleteCustomVarResponse ToDeleteCustomVarResponse()
		{
			return (DeleteCustomVarResponse)this;
		}
		public UpdateCustomVarResponse ToUpdateCustomVarResponse()
		{
			return (UpdateCustomVarResponse)this;
		}
		public GetCustomVarResponse ToGetCustomVarResponse()
		{
			return (GetCustomVarResponse)this;
		}
		public CheckCustomVarDeleteResponse TOCheckCustomVarDeleteResponse()
		{
			return (CheckCustomVarDeleteResponse)this;
		}
		public CheckCustomVarUpdateResponse TOCheckCustomVarUpdateResponse()
		{
			return (CheckCustomVarUpdateResponse)this;
		}
		public TestGameResponse ToTestGameResponse()
		{
			return (TestGameResponse)this;
		}
		public MCUpdateCheckResponse ToMCUpdateCheckResponse()
		{
			return (MCUpdateCheckResponse)this;
		}
		public MCUndoResponse ToMCUndoResponse()
		{
			return (MCUndoResponse)this;
		}
		public MCRedoResponse ToMCRedoResponse()
		{
			return (MCRedoResponse)this;
		}
		public MCGetMCDCRCResponse ToMCGetMCDCRCResponse()
		{
			return (MCGetMCDCRCResponse)this;
		}
		public MCGlobalCheckResponse ToMCGlobalCheckResponse()
		{
			return (MCGlobalCheckResponse)this;
		}
		public GenerateProjectXmlResponse ToGenerateProjectXmlResponse()
		{
			return (GenerateProjectXmlResponse)this;
		}
		
		public virtual void parseXml(string xmlString)
		{
			_result = ConvertToBoolean(XmlHelper.Read(xmlString, "RESPONSE/RESULT", ""));
		}
		
		public string service_name
		{
			get{return _service_name;}
		}
		public bool result
		{
			get{return _result;}
		}
		
		public bool ConvertToBoolean(string boolstring)
		{
			// Null, empty and "0" count as false; any other text counts as true, so "false", "no"
			// and "2" all give true.
			if(boolstring == null || boolstring == "" || boolstring == "0")
			{
				return false;
			}
			return true;
		}
	}
}
