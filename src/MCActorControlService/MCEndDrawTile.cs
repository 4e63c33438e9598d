/*
 * Builds the text of an end-draw-tile request that holds only a service type and name, which
 * ToString hands out.
 */
namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCEndDrawTile : SyleTec.MiveNor.MiveNorConfigService.BaseRequest
    {
        const string SERVICE_TYPE = "ActorControl";
        const string SERVICE_NAME = "EndDrawTile";

        const string requestFormat = @"
        <SERVICE>
          <SERVICE_TYPE>{0}</SERVICE_TYPE>
          <SERVICE_NAME>{1}</SERVICE_NAME>
        </SERVICE>
        ";

        string request_string;

        public MCEndDrawTile()
        {
            response = new SyleTec.MiveNor.MiveNorConfigService.Response.BaseResponse();
        }

        /// <summary>
        /// ToString returns null until this has run, because this is the only place request_string
        /// is filled from the two constants.
        /// </summary>
        public void EndDraw()
        {
            request_string = string.Format(requestFormat, SERVICE_TYPE, SERVICE_NAME);
        }

        public override string ToString()
        {
            return request_string;
        }
    }
}
