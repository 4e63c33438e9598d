using System;
using MiveNor.MCService;
using NetService;

namespace SyleTec.MiveNor.MiveNorConfigService
{
    public class BaseRequest
    {
        #region 解析返回的Response信息
        public SyleTec.MiveNor.MiveNorConfigService.Response.BaseResponse response;
        protected string _request_string = "";

        #endregion
        public BaseRequest()
        {
            
        }

        /// <summary>
        /// 从返回的xmlstring中根据自己的需求过滤内容。
        /// </summary>
        public virtual string getResponseXml(string responseXml)
        {
            return responseXml;
        }

        /// <summary>
        /// 执行 发送Xml请求包 并解析返回的Xml包
        /// </summary>
        public virtual void execute()
        {
            // The request text comes from the subclass's ToString, and a null or empty string
            // sends nothing. Any other exception, such as a reply that cannot be read or a missing
            // response object, reaches the caller.
            try
            {
                _request_string = this.ToString();
                if (!string.IsNullOrEmpty(_request_string))
                {
                    string responseXml = global::Common.Net.ServiceNetRequester.getInstance().sendRequest(_request_string);
                    response.parseXml(this.getResponseXml(responseXml));
                }
            }
            catch (Exception)
            {
                throw;
            }

        }
    }

}
