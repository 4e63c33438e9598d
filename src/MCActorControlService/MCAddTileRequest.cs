/*
 * Describes an AddTile request for the ActorControl service, carrying an actor's name and clone
 * index, a mouse position and the aniidx value. SetAttribute formats the request text, and the
 * inherited execute sends whatever ToString returns, then passes the reply to the BaseResponse
 * created in the constructor.
 */
using System;
using System.Security;
using MiveNor.MCService;

namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCAddTileRequest : SyleTec.MiveNor.MiveNorConfigService.BaseRequest
    {
        private const string SERVICE_TYPE = "ActorControl";
        private const string SERVICE_NAME = "AddTile";

        /// <summary>
        /// Verbatim string, so its line breaks and indentation are sent as part of the request; its
        /// only braces are the seven placeholders.
        /// </summary>
        private const string requestFormat = @"
        <SERVICE>
          <SERVICE_TYPE>{0}</SERVICE_TYPE>
          <SERVICE_NAME>{1}</SERVICE_NAME>
          <SERVICE_PARAS>
              <ACTOR_NAME>{2}</ACTOR_NAME>
              <ACTOR_CLONEINDEX>{3}</ACTOR_CLONEINDEX>
              <MOUSE_X>{4}</MOUSE_X>
              <MOUSE_Y>{5}</MOUSE_Y>
              <ANI_IDX>{6}</ANI_IDX>
          </SERVICE_PARAS>
        </SERVICE>
        ";
        string request_string;

        public MCAddTileRequest()
        {
            // BaseRequest.execute calls parseXml on this object, so it must be set before execute
            // runs.
            response = new SyleTec.MiveNor.MiveNorConfigService.Response.BaseResponse();
        }

        /// <summary>
        /// Call this before execute, because until then ToString returns null and nothing is sent.
        /// actor_name is escaped, so it may contain XML markup characters.
        /// </summary>
        public void SetAttribute(String actor_name, int _iCloneIndex, int mousex, int mousey, int aniidx)
        {
            string _strMouseX = mousex.ToString();
            string _strMouseY = mousey.ToString();
            string _strAnimIdx = aniidx.ToString();
            request_string = string.Format(
                requestFormat, SERVICE_TYPE, SERVICE_NAME, SecurityElement.Escape(actor_name), _iCloneIndex, _strMouseX, _strMouseY, _strAnimIdx);
        }

        public override string ToString()
        {
            return request_string;
        }
    }
}
