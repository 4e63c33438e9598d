/*
 * Describes a BeginDrawTile request for the ActorControl service, with an actor, its clone index,
 * an animation name and two flags. SetAttribute builds the request text and ToString hands it to
 * the inherited execute. The reply is parsed into the BaseResponse made in the constructor.
 */
using System;
using System.Security;
using MiveNor.MCService;

namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCBeginDrawTile : SyleTec.MiveNor.MiveNorConfigService.BaseRequest
    {
        private const string SERVICE_TYPE = "ActorControl";
        private const string SERVICE_NAME = "BeginDrawTile";

        /// <summary>
        /// Placeholders {0} to {6} match the arguments of the string.Format call in SetAttribute by
        /// position, and the verbatim text's whitespace is sent as written.
        /// </summary>
        private const string requestFormat = @"
        <SERVICE>
          <SERVICE_TYPE>{0}</SERVICE_TYPE>
          <SERVICE_NAME>{1}</SERVICE_NAME>
          <SERVICE_PARAS>
              <ACTOR_NAME>{2}</ACTOR_NAME>
              <ACTOR_CLONEINDEX>{3}</ACTOR_CLONEINDEX>
              <ANIM_NAME>{4}</ANIM_NAME>
              <SINGLE>{5}</SINGLE>
              <RANDOM>{6}</RANDOM>
          </SERVICE_PARAS>
        </SERVICE>
        ";
        string request_string;

        public MCBeginDrawTile()
        {
            // Must be set before execute, which calls parseXml on it.
            response = new SyleTec.MiveNor.MiveNorConfigService.Response.BaseResponse();
        }
        
        /// <summary>
        /// Call this before execute, or nothing is sent. single and random go out as 1 or 0.
        /// actor_name and anim_name are inserted escaped.
        /// </summary>
        public void SetAttribute(String actor_name, int icloneIndex, String anim_name, bool single, bool random)
        {
            string strSingle, strRandom;
            int iSingle = Convert.ToInt32(single);
            strSingle = iSingle.ToString();
            int iRandom = Convert.ToInt32(random);
            strRandom = iRandom.ToString();
            request_string = string.Format(
                requestFormat, SERVICE_TYPE, SERVICE_NAME, SecurityElement.Escape(actor_name), icloneIndex, SecurityElement.Escape(anim_name), strSingle, strRandom);
        }

        public override string ToString()
        {
            return request_string;
        }
    }
}
