using System.Security;

namespace SyleTec.MiveNor.MCActorControlService
{
    /// <summary>
    /// <returns>移除角色当前动画sprite上坐标像素非透明的内容</returns>
    /// </summary>
    public class MCRemoveTileRequest : SyleTec.MiveNor.MiveNorConfigService.BaseRequest
    {
        /// <summary>
        /// These values fill the first two placeholders of the request, so they must match the
        /// engine's service names.
        /// </summary>
        private const string SERVICE_TYPE = "ActorControl";
        private const string SERVICE_NAME = "RemoveTile";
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
        private string request_string;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MCRemoveTileRequest()
        {
            // The base response is made here so the base class has a response object ready before
            // it executes.
            response = new MiveNorConfigService.Response.BaseResponse();
        }

        /// <summary>
        /// 设置请求属性
        /// </summary>
        /// <param name="actor_name">角色名</param>
        /// <param name="icloneindex">克隆体ID</param>
        /// <param name="mousex">点击点x位置</param>
        /// <param name="mousey">点击点y位置</param>
        /// <param name="aniidx">动画ID</param>
        public void SetAttribute(string actor_name, int icloneindex, int mousex, int mousey, int aniidx)
        {
            string strMouseX = mousex.ToString();
            string strMouseY = mousey.ToString();
            string strAnimIdx = aniidx.ToString();
            // ToString returns null until this method has run, so call it before the request is
            // sent. The actor name is inserted with XML escaping.
            request_string = string.Format(requestFormat, SERVICE_TYPE, SERVICE_NAME, SecurityElement.Escape(actor_name), icloneindex, strMouseX, strMouseY, strAnimIdx);
        }

        /// <summary>
        /// 获取请求字符串
        /// </summary>
        /// <returns>请求字符串</returns>
        public override string ToString()
        {
            // The base request uses this text as the request body.
            return request_string;
        }
    }//end-class
}//end-namespace
