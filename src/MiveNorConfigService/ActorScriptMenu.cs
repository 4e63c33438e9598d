/*
 * Builds requests for the configuration service on top of BaseRequest. ActorScriptMenu sends GET
 * or UPDATE requests for an actor script action's script file and can also check a script.
 * MCGenerateProjectXml sends a request carrying an XML file path. Each request method first puts a
 * fresh response object of the expected type in base.response, formats request_string, and calls
 * base.execute. It then casts base.response back to that type and converts it. ToString returns
 * request_string, the text of the last request formatted. CheckScript sends no request; it passes
 * the path to the script editor action held by MCEventActionManager.
 */
using System.Security;
using MiveNor.MCService;
using Common.Net;
using MiveNor;
using SyleTec.MiveNor;

namespace SyleTec.MiveNor.MiveNorConfigService
{
    public class ActorScriptMenu : BaseRequest
    {
        private const string SERVICE_TYPE = "MiveNorConfigService";
        private const string SERVICE_NAME = "ActorScriptMenu";
        private const string requestFormat = @"
		<SERVICE>
		  <SERVICE_TYPE>{0}</SERVICE_TYPE>
		  <SERVICE_NAME>{1}</SERVICE_NAME>
		  <SERVICE_STATE>{2}</SERVICE_STATE>
		  <SERVICE_PARAS>
		  	<ACTORSCRIPTACTION_ID>{3}</ACTORSCRIPTACTION_ID>
		  	<SCRIPTFILE_PATH>{4}</SCRIPTFILE_PATH>
            <FUNCTIONNAME>{5}</FUNCTIONNAME>
		  	<RESULT>{6}</RESULT>
		  </SERVICE_PARAS>
			
		  <RESULT>null</RESULT>
		</SERVICE>
        ";
        public Response.BaseResponse response;
        private string request_string;
        private string SERVICE_STATE="";
        private int m_iActorScriptActionId;
        private string SERVICE_SCRIPTFILE_PATH = "";

        public ActorScriptMenu()
        {
        }
        public override string ToString()
        {
            return request_string;
        }
        public Response.CheckScriptResponse CheckScript(string _strFilePath,ServiceList.enumCheckScript _enumCheckScript)
        {
            // The action registered under SCRIPT_EDITOR is cast to MCScriptEditorAction, and an
            // action of any other type makes the cast throw InvalidCastException.
            MCEventService.MCAction.MCScriptEditorAction action = 
                (MCEventService.MCAction.MCScriptEditorAction)
                MCEventActionManager.getInstance().getMCEventAction(ServiceList.enumEventAction.SCRIPT_EDITOR);
            Response.CheckScriptResponse checkResponse = new Response.CheckScriptResponse();
            checkResponse.IRet = action.CheckScript(_strFilePath);
            checkResponse.StrRet = action.StrCheckResult;
            // Stored in the public response field, which replaces whatever the last request left
            // there.
            response = checkResponse;
            return response.ToCheckScriptResponse();
        }
        public Response.UpdateASResponse Update(int _iActorScriptActionId, string _strFilePath)
        {
          // The new response object has to be in base.response before base.execute runs, because
          // the cast afterwards expects this exact type back.
          base.response = new Response.UpdateASResponse();
          m_iActorScriptActionId = _iActorScriptActionId;
          SERVICE_SCRIPTFILE_PATH = _strFilePath;
          SERVICE_STATE = "UPDATE";
            request_string = string.Format(requestFormat,
            SERVICE_TYPE, SERVICE_NAME, SERVICE_STATE,
            m_iActorScriptActionId, SecurityElement.Escape(SERVICE_SCRIPTFILE_PATH), "null", 0);
            base.execute();
            response = (Response.UpdateASResponse)base.response;
            return response.ToUpdateASResponse();
        }
        public Response.GetASResponse Get(int _iActorScriptActionId)
        {
          base.response = new Response.GetASResponse();
          m_iActorScriptActionId = _iActorScriptActionId;
          SERVICE_STATE = "GET";
            request_string = string.Format(requestFormat,
            SERVICE_TYPE, SERVICE_NAME, SERVICE_STATE,
            m_iActorScriptActionId, "null", "null", 0);
            base.execute();
            response = (Response.GetASResponse)base.response;
            return response.ToGetASResponse();
        }
    }

    public class MCGenerateProjectXml : BaseRequest
    {
      private const string SERVICE_TYPE = "MiveNorConfigService";
      private const string SERVICE_NAME = "GenerateProjectXml";
      private const string requestFormat = @"
        <SERVICE>
            <SERVICE_TYPE>{0}</SERVICE_TYPE>
            <SERVICE_NAME>{1}</SERVICE_NAME>
            <XMLFILE_PATH>{2}</XMLFILE_PATH>
            <RESULT>null</RESULT>
            <INFO>null</INFO>
        </SERVICE>
        ";
      public Response.BaseResponse response;
      private string request_string;
      public MCGenerateProjectXml()
      {
      }
      public override string ToString()
      {
        return request_string;
      }
      public Response.GenerateProjectXmlResponse execute(string _xmlFilePath)
      {
        base.response = new Response.GenerateProjectXmlResponse();
        request_string = string.Format(requestFormat,
        SERVICE_TYPE, SERVICE_NAME, SecurityElement.Escape(_xmlFilePath));
        base.execute();
        response = (Response.GenerateProjectXmlResponse)base.response;
        return response.ToGenerateProjectXmlResponse();
      }
    }

}
