namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
	/// <summary>
	/// The parser ignores the reply, so result always stays false.
	/// </summary>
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
		}
	}
}
