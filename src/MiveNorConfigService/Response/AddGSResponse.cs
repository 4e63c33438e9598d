namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
	/// <summary>
	/// The parser ignores the reply, so result always stays false.
	/// </summary>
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
		}
	}
}
