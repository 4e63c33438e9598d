/*
 * Asks the server for the actions attached to one event of an actor and turns them into a list of
 * MCDoDesc2 entries. execute records the actor id, name, clone index and event name.
 * generateServicePackage sends these with the actor type, the fixed parent name and an empty
 * ACTION_LIST. spliteServicePackage reads each child of the returned ACTION_LIST into DoDescList,
 * and keeps the document in m_xmlDoc. An action of type 2 is a sequence, and the first action
 * nested in it is recorded on the same entry.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Security;

using Common.Net;
using MiveNor;

using MiveNor.MCService;
using SyleTec.MiveNor.ServiceList;

namespace SyleTec.MiveNor.MCActorControlService
{
    public class MCGetEventAction2Service : MCService
    {
        private int m_iActorType;
        private int m_iActorId;
        private string m_strActorName;
        private int m_iCloneIndex;
        private string m_strEventName;

        private string m_strResult;
  
        /// <summary>
        /// Setting DoDescList before execute has no effect on the request, because parsing replaces
        /// the list.
        /// </summary>
        private List<MCDoDesc2> m_lsDoDesc = new List<MCDoDesc2>();

        /// <summary>
        /// The parent actor name is always sent as the text "null"; nothing in this class
        /// changes it.
        /// </summary>
        private string m_parentActorName = "null";

        public int IActorType
        {
            get { return m_iActorType; }
            set { m_iActorType = value; }
        }

        public int IActorId
        {
            get { return m_iActorId; }
            set { m_iActorId = value; }
        }

        public string StrActorName
        {
            get { return m_strActorName; }
            set { m_strActorName = value; }
        }

        public int ICloneIndex
        {
            get { return m_iCloneIndex; }
            set { m_iCloneIndex = value; }
        }

        public List<MCDoDesc2> DoDescList
        {
            get { return m_lsDoDesc; }
            set { m_lsDoDesc = value; }
        }

        public string ParentActorName
        {
            get { return m_parentActorName; }
        }

        public MCGetEventAction2Service()
        {
            m_strServiceType = "MCActorControlService";
            m_strServiceName = "GetEventAction2";
            m_enumServiceName = ServiceList.enumService.GET_EVENTACTION2;
            MCServiceManager.getInstance().addMCService(this);

            // ACTION_LIST is sent empty and comes back filled. The reply must keep the
            // SERVICE/SERVICE_PARAS/ACTOR_PROPS/EVENT/ACTION_LIST path for parsing to find it.
            m_strServiceFormat = @"
			<SERVICE>
			  <SERVICE_TYPE>{0}</SERVICE_TYPE>
			  <SERVICE_NAME>{1}</SERVICE_NAME>
			
			  <SERVICE_PARAS>
			    <ACTOR_PROPS>
			      <BASE_PROPS>
			        <ACTOR_TYPE>{2}</ACTOR_TYPE>
			        <ACTOR_ID>{3}</ACTOR_ID>
			        <ACTOR_NAME>{4}</ACTOR_NAME>
			        <ACTOR_CLONEINDEX>{5}</ACTOR_CLONEINDEX>
			        <PARENTACTOR_NAME>{6}</PARENTACTOR_NAME>
			      </BASE_PROPS>
						
			      <EVENT>
				      <EVENT_NAME>{7}</EVENT_NAME>
				      <ACTION_LIST>
				      </ACTION_LIST>
			      </EVENT>
			    </ACTOR_PROPS>
			  </SERVICE_PARAS>
			</SERVICE>
            ";
        }

        //【引数】_iActorId:ACTORのID _strActorName:ACTORの名称 _iCloneIndex:複数ACTORの番号
        public int execute(int _iActorId, string _strActorName, int _iCloneIndex, string _strEventName)
        {

            // The actor type is not an argument. It keeps whatever IActorType holds, which is 0
            // unless a caller set it.
            m_iActorId = _iActorId;
            m_strActorName = _strActorName;
            m_iCloneIndex = _iCloneIndex;
            m_strEventName = _strEventName;
            string sP = generateServicePackage();
            string strReceive = ServiceNetRequester.getInstance().sendRequest(sP);
            spliteServicePackage(strReceive);

            // Returns 1 once the request and the parse complete. The actions are read from
            // DoDescList afterwards.
            return 1;
        }

        protected override string generateServicePackage()
        {
            // The actor name, parent name and event name are escaped; the numbers go in as
            // written. Placeholders {0} to {7} follow the template order.
            m_strService = string.Format(m_strServiceFormat, m_strServiceType, m_strServiceName,
                m_iActorType, m_iActorId, SecurityElement.Escape(m_strActorName), m_iCloneIndex, SecurityElement.Escape(m_parentActorName), SecurityElement.Escape(m_strEventName));

            return m_strService;
        }


        protected override int spliteServicePackage(string _strXmlStream)
        {
            //定义xmlDocument对象
            XmlDocument pDom = new XmlDocument();

            //载入xml字符串
            pDom.LoadXml(_strXmlStream);
            // A new list is filled, so DoDescList holds only the last reply's actions and a list
            // a caller held from an earlier call stays as it was.
            m_lsDoDesc = new List<MCDoDesc2>();
            // If the path is absent, SelectSingleNode returns null and this throws. An empty
            // ACTION_LIST yields an empty DoDescList.
            XmlNodeList list = pDom.SelectSingleNode("SERVICE/SERVICE_PARAS/ACTOR_PROPS/EVENT/ACTION_LIST").ChildNodes;
            for (int i = 0; i < list.Count; i++)
            {
                MCDoDesc2 cDo = new MCDoDesc2(); //【外层】ネストしたアクション

                // Every child is treated as an action element and must carry id, uuid, type and
                // desc attributes; an absent one makes GetNamedItem return null, and reading Value
                // throws.
                string strDoID = list[i].Attributes.GetNamedItem("id").Value;
                string strDoUUID = list[i].Attributes.GetNamedItem("uuid").Value;
                string strDoType = list[i].Attributes.GetNamedItem("type").Value;
                string strDoDesc = list[i].Attributes.GetNamedItem("desc").Value;

                // id and type must parse as integers, while uuid and desc are stored as text.
                cDo.SetDoDesc(strDoUUID, strDoDesc, Int32.Parse(strDoID), Int32.Parse(strDoType));

                // Type 2 marks a sequence. For example, an entry of type 2 whose first child has
                // id 5 gets both its own description and that child's.
                if (2 == Int32.Parse(strDoType)) //アクションシーケンス(ネストしたやつ)
                {
                    // Only the first child is read, so further nested actions are not recorded. A
                    // sequence with no children leaves FirstChild null, and reading Attributes
                    // then throws.
                    XmlNode pParentAction = list[i].FirstChild;//アクションシーケンスの中に含まれた最初のアクション
                    strDoID = pParentAction.Attributes.GetNamedItem("id").Value;
                    // An id of -1 on the first child means the sequence holds no action, so the
                    // entry keeps only its own description.
                    if (!strDoID.Equals("-1")) //アクションありの場合
                    {
                        strDoType = pParentAction.Attributes.GetNamedItem("type").Value;
                        strDoDesc = pParentAction.Attributes.GetNamedItem("desc").Value;
                        // The outer action's uuid is passed here, since the child's uuid is never
                        // read.
                        cDo.SetParentDoDesc(strDoUUID, strDoDesc, Int32.Parse(strDoID), Int32.Parse(strDoType));
                    }
                }

                m_lsDoDesc.Add(cDo);
            }//end for

            m_xmlDoc = pDom;

            return 1;
        }
    }
}
