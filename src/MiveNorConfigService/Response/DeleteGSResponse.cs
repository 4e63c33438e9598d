/*
 * Reply type for deleting a global script; parsing is left entirely to BaseResponse, so only
 * result is filled.
 */
namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
	public class DeleteGSResponse:BaseResponse
	{
		private string _filepath;
		private string _globalscript;

		public DeleteGSResponse()
		{
			this._service_name = "DeleteGSResponse";
		}
		
		public override void parseXml(string xmlString)
		{
			base.parseXml(xmlString);
		}
	}
}
