/*
 * Reply type for adding a global script; parsing is left entirely to BaseResponse, so only result
 * is filled.
 */
namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
	public class AddGSResponse:BaseResponse
	{
		private string _filepath;
		private string _globalscript;

		public AddGSResponse()
		{
			this._service_name = "AddGSResponse";
		}
		
		public override void parseXml(string xmlString)
		{
			base.parseXml(xmlString);
		}
	}
}
