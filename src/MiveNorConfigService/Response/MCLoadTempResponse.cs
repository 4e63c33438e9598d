/*
 * Turns a template-load reply in XML into data for the editor. That data is the template's code,
 * type name, descriptive fields and share flag, plus its actors, paths, scripts and regions.
 * parseXml reads the single values with XmlHelper.Read, then loads the same string into an
 * XmlDocument to walk ACTOR_LIST. Each child of ACTOR_LIST becomes one actor object with its
 * position, size, transform and any current animation, font, tile map and animation list. Adjacent
 * actors that share a name form a group: the first becomes a parent SimpleActor in _actor_list and
 * the rest join its cloneList. Path, script and region entries are appended to _path_list,
 * _script_list and _reginos_list.
 */
using System.Globalization;
using System;
using SyleTec.Common;
using System.Xml;
using System.Collections.Generic;

namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
    public class MCLoadTempResponse : OpenProjectResponse
    {
        //现只有编辑器调用这些接口
        //以下是编辑器需要的接口数据
        private ServiceList.TEMPTYPE TEMP_CODE;
        /// <summary>
        /// Every property in this class is read-only, and only parseXml sets the fields behind
        /// them.
        /// </summary>
        public ServiceList.TEMPTYPE CODE{
            get
            {
                return TEMP_CODE;
            }
        }
        private string TEMPTYPE_NAME;
        public string TYPENAME
        {
            get
            {
                return TEMPTYPE_NAME;
            }
        }
        private string TEMP_NAME;
        public string NAME
        {
            get
            {
                return TEMP_NAME;
            }
        }
        private string TEMP_INTRODUCE;
        public string INTRODUCE
        {
            get
            {
                return TEMP_INTRODUCE;
            }
        }
        private string TEMP_AUTHOR;
        public string AUTHOR
        {
            get
            {
                return TEMP_AUTHOR;
            }
        }
        private string TEMP_PRODUCTIONDATE;
        public string PRODUCTIONDATE
        {
            get
            {
                return TEMP_PRODUCTIONDATE;
            }
        }
        private string TEMP_CRC;
        public string CRC
        {
            get
            {
                return TEMP_CRC;
            }
        }
        private bool TEMP_SHARE;
        public bool SHARE
        {
            get
            {
                return TEMP_SHARE;
            }
        }
        private string TEMP_URL;
        public string URL
        {
            get
            {
                return TEMP_URL;
            }
        }
        
        public MCLoadTempResponse()
            : base()
        {
            this._service_name = "MCLoadTempResponse";
        }
        //!解析包 填充私有数据
        public override void parseXml(string xmlString)
        {
            #region 先解析基本TEMP信息
            // int.Parse throws if the value read for TEMP_CODE is empty or not an integer. The
            // cast to TEMPTYPE does not check that the number names a defined member.
            TEMP_CODE = (ServiceList.TEMPTYPE)int.Parse(XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/TEMP_CODE", ""));
            TEMPTYPE_NAME = XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/TEMPTYPE_NAME", "");
            TEMP_NAME = XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/TEMP_PARAM/NAME", "");
            TEMP_INTRODUCE = XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/TEMP_PARAM/INTRODUCE", "");
            TEMP_AUTHOR = XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/TEMP_PARAM/AUTHOR", "");
            TEMP_PRODUCTIONDATE = XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/TEMP_PARAM/PRODUCTIONDATE", "");
            TEMP_CRC = XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/TEMP_PARAM/CRC", "");
            TEMP_SHARE = ConvertToBoolean(XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/TEMP_PARAM/SHARE", ""));
            TEMP_URL = XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/TEMP_PARAM/URL", "");
            #endregion

            #region 解析actorlist 
            // The repeating lists are read from a full XmlDocument built from the same string. A
            // malformed string makes LoadXml throw XmlException.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlString);

            // ACTOR_LIST must exist, or the ChildNodes access throws. Each of its children is
            // handled as one actor element.
            XmlNodeList actorInstList = doc.SelectSingleNode("SERVICE/SERVICE_PARAS/TEMP_PARAM/ACTOR_LIST")
                                                .ChildNodes;
            // parentActor is the actor most recently added to the list, so clones that follow it can be
            // attached to it.
            SimpleActor parentActor = null;
            // Name of the previous node. A node whose name equals it is added as a clone of the
            // current parent.
            string lastActorName = null;
            foreach (XmlNode node in actorInstList)
            {
                CloneActor cloneActor_node;
                // ACTOR_INDEX 0 gives a SimpleActor and any other value a CloneActor. This choice
                // does not decide grouping, which goes by name below.
                if (Convert.ToInt32(node.SelectSingleNode("ACTOR_INDEX").InnerText) == 0)
                    cloneActor_node = new SimpleActor();
                else
                    cloneActor_node = new CloneActor();
                //!解析资源属性
                cloneActor_node.actorName = ConverToString(node.SelectSingleNode("ACTOR_NAME").InnerText);
                cloneActor_node.actorIndex = Convert.ToInt32(node.SelectSingleNode("ACTOR_INDEX").InnerText);
                cloneActor_node.actorType = ConvertToActorType(node.SelectSingleNode("ACTOR_TYPE").InnerText);
                
                //!物理属性
                cloneActor_node.x = Convert.ToInt32(node.SelectSingleNode("ACTOR_X").InnerText);
                cloneActor_node.y = Convert.ToInt32(node.SelectSingleNode("ACTOR_Y").InnerText);
                cloneActor_node.width = Convert.ToInt32(node.SelectSingleNode("ACTOR_W").InnerText);
                cloneActor_node.height = Convert.ToInt32(node.SelectSingleNode("ACTOR_H").InnerText);
                cloneActor_node.originalFrameSizeX = Convert.ToInt32(node.SelectSingleNode("ORIGINAL_FRAME_SIZEX").InnerText);
                cloneActor_node.originalFrameSizeY = Convert.ToInt32(node.SelectSingleNode("ORIGINAL_FRAME_SIZEY").InnerText);
                cloneActor_node.originalHotSpotX = Convert.ToInt32(node.SelectSingleNode("ORIGINAL_HOT_SPOTX").InnerText);
                cloneActor_node.originalHotSpotY = Convert.ToInt32(node.SelectSingleNode("ORIGINAL_HOT_SPOTY").InnerText);
                cloneActor_node.deltaHotToOriginX = Convert.ToInt32(node.SelectSingleNode("DELTA_HOTTO_ORIGINX").InnerText);
                cloneActor_node.deltaHotToOriginY = Convert.ToInt32(node.SelectSingleNode("DELTA_HOTTO_ORIGINY").InnerText);
                cloneActor_node.transparency = Convert.ToSingle(node.SelectSingleNode("TRANSPARENCY").InnerText, CultureInfo.InvariantCulture);
                cloneActor_node.zdeep = Convert.ToSingle(node.SelectSingleNode("ZDEPTH").InnerText, CultureInfo.InvariantCulture);
                // SCALE_X, SCALE_Y and ANGLE are read as integers, so a value such as 1.5 throws
                // FormatException. Only TRANSPARENCY and ZDEPTH accept fractions, and they are
                // parsed with the invariant culture.
                cloneActor_node.scaleX = Convert.ToInt32(node.SelectSingleNode("SCALE_X").InnerText);
                cloneActor_node.scaleY = Convert.ToInt32(node.SelectSingleNode("SCALE_Y").InnerText);
                cloneActor_node.angle = Convert.ToInt32(node.SelectSingleNode("ANGLE").InnerText);
                cloneActor_node.fillType = (EnumFillType)(Convert.ToInt32(node.SelectSingleNode("FILLTYPE").InnerText));
                // Any nonzero IS_LOCK value locks the actor.
                cloneActor_node.isLocked = (Convert.ToInt32(node.SelectSingleNode("IS_LOCK").InnerText) == 0 ? false : true);
                //!解析当前动画属性
                XmlNode currentAnimNode = node.SelectSingleNode("CURRENT_ANIM");
                if (currentAnimNode != null)//*可能空如TEXT TILE控件..
                {
                    cloneActor_node.currentAnim = new SimpleCurrentAnim();
                    cloneActor_node.currentAnim.name = currentAnimNode.SelectSingleNode("ANIM_NAME").InnerText;
                    cloneActor_node.currentAnim.index = Convert.ToInt32(currentAnimNode.SelectSingleNode("ANIM_IDX").InnerText);
                }
                //!解析文字属性
                XmlNode fontNode = node.SelectSingleNode("FONT");
                // FONT, like TILE and ANIMATION_LIST below, is optional. When it is absent, the
                // matching field keeps whatever the new node started with. When it is present,
                // every child element read inside must exist.
                if (fontNode != null)
                {
                    cloneActor_node.font = new SimpleFont();
                    cloneActor_node.font.full_name = fontNode.SelectSingleNode("FONT_FULL_NAME").InnerText;
                    cloneActor_node.font.name = fontNode.SelectSingleNode("FONT_NAME").InnerText;
                    cloneActor_node.font.startChar = fontNode.SelectSingleNode("START_CHAR").InnerText;
                    cloneActor_node.font.type = Convert.ToInt32(fontNode.SelectSingleNode("FONT_TYPE").InnerText);
                    cloneActor_node.font.size = Convert.ToInt32(fontNode.SelectSingleNode("FONT_SIZE").InnerText);
                    cloneActor_node.font.charNum = Convert.ToInt32(fontNode.SelectSingleNode("CHAR_NUM").InnerText);
                    cloneActor_node.font.r = Convert.ToInt32(fontNode.SelectSingleNode("FONT_R").InnerText);
                    cloneActor_node.font.g = Convert.ToInt32(fontNode.SelectSingleNode("FONT_G").InnerText);
                    cloneActor_node.font.b = Convert.ToInt32(fontNode.SelectSingleNode("FONT_B").InnerText);
                    cloneActor_node.font.smooth = ConvertToBoolean(fontNode.SelectSingleNode("FONT_SMOOTH").InnerText);
                    cloneActor_node.font.ttf = ConvertToBoolean(fontNode.SelectSingleNode("FONT_TTF").InnerText);
                    cloneActor_node.font.text = fontNode.SelectSingleNode("FONT_TEXT").InnerText;
                }
                //!解析瓦片地图属性
                XmlNode tileNode = node.SelectSingleNode("TILE");
                if (tileNode != null)
                {
                    cloneActor_node.tile = new SimpleTile();
                    cloneActor_node.tile.tileSize = Convert.ToInt32(tileNode.SelectSingleNode("TILE_SIZE").InnerText);
                    cloneActor_node.tile.tileInix = Convert.ToInt32(tileNode.SelectSingleNode("TILE_INIX").InnerText);
                    cloneActor_node.tile.tileIniy = Convert.ToInt32(tileNode.SelectSingleNode("TILE_INIY").InnerText);
                    cloneActor_node.tile.actualx = Convert.ToInt32(tileNode.SelectSingleNode("ACTUAL_X").InnerText);
                    cloneActor_node.tile.actualy = Convert.ToInt32(tileNode.SelectSingleNode("ACTUAL_Y").InnerText);
                    cloneActor_node.tile.imouse = Convert.ToInt32(tileNode.SelectSingleNode("IMOUSE").InnerText);
                    cloneActor_node.tile.jmouse = Convert.ToInt32(tileNode.SelectSingleNode("JMOUSE").InnerText);
                    //!获取每一个贴图元素信息
                    XmlNodeList tileElementsNodeList = tileNode.SelectSingleNode("TILE_ELEMENTS_LIST").ChildNodes;
                    // TILE_ELEMENTS_LIST is required once TILE is present. Each of its children
                    // becomes one element, appended in document order.
                    foreach (XmlNode eleNode in tileElementsNodeList)
                    {
                        SimpleTileElem tileElem = new SimpleTileElem();
                        tileElem.x = Convert.ToInt32(eleNode.SelectSingleNode("ELEMENTS_X").InnerText);
                        tileElem.y = Convert.ToInt32(eleNode.SelectSingleNode("ELEMENTS_Y").InnerText);
                        tileElem.animName = ConverToString(eleNode.SelectSingleNode("ELEMENTS_ANIM_NAME").InnerText);
                        tileElem.slot = Convert.ToInt32(eleNode.SelectSingleNode("ELEMENTS_SLOT").InnerText);
                        cloneActor_node.tile.elemList.Add(tileElem);
                    }
                }

                //!解析动画类
                XmlNode animationListNode = node.SelectSingleNode("ANIMATION_LIST");
                if (animationListNode != null)
                {
                    //!获取每一个动画类信息
                    XmlNodeList animNodeList = animationListNode.ChildNodes;
                    foreach (XmlNode animNode in animNodeList)
                    {
                        // The list is created on the first child only, so an ANIMATION_LIST with
                        // no children leaves animationList unassigned.
                        if (cloneActor_node.animationList == null)
                        {
                            cloneActor_node.animationList = new List<SimpleAnimation>();
                        }
                        SimpleAnimation anim = new SimpleAnimation();
                        anim.anim_name = animNode.SelectSingleNode("ANIM_NAME").InnerText;
                        anim.name = animNode.SelectSingleNode("SEQU_NAME").InnerText;
                        anim.frames_str = animNode.SelectSingleNode("FRAMES_STR").InnerText;
                        anim.filePath = animNode.SelectSingleNode("FILE_PATH").InnerText;

                        XmlNode pathNode = animNode.SelectSingleNode("ANIMPATH_LIST");
                        // ANIMPATH_LIST is optional. Each of its children adds its text as one
                        // path, in document order.
                        if (pathNode != null)
                        {
                            XmlNodeList nodeList = pathNode.ChildNodes;
                            foreach (XmlNode pNode in nodeList)
                            {
                                anim.listAnimPath.Add(pNode.InnerText);
                            }
                        }

                        anim.singleFile = ConvertToBoolean(animNode.SelectSingleNode("SINGLE_FILE").InnerText);
                        anim.autoTrans = ConvertToBoolean(animNode.SelectSingleNode("AUTO_TRANS").InnerText);
                        anim.sequence = ConvertToBoolean(animNode.SelectSingleNode("SEQUENCE").InnerText);
                        anim.hFrame = Convert.ToInt32(animNode.SelectSingleNode("H_FRAME").InnerText);
                        anim.vFrame = Convert.ToInt32(animNode.SelectSingleNode("V_FRAME").InnerText);
                        anim.frameRate = Convert.ToInt32(animNode.SelectSingleNode("FRAME_RATE").InnerText);
                        cloneActor_node.animationList.Add(anim);
                    }
                }
                //给父元素有没有赋过。一个判断过来就可以了。。
                if (lastActorName != cloneActor_node.actorName)
                {
                    // A name that differs from the previous node's starts a new group. The node's
                    // data is copied into a fresh SimpleActor, which is stored, and the parsed
                    // node itself is not kept. Example: names A, A, B, A give three parents: A
                    // with one clone, B, and a second A with none, because only adjacent names are
                    // compared.
                    parentActor = new SimpleActor();
                    parentActor.CopyFromCloneActor(cloneActor_node);
                    _actor_list.Add(parentActor);
                }
                else
                {
                    // The clone list is created on the first clone of a group. Later clones append
                    // to it in document order.
                    if(parentActor.cloneList == null)
                        parentActor.cloneList = new List<CloneActor>();
                    parentActor.cloneList.Add(cloneActor_node);
                }
                // Updated after every node, clones included, so a run of any length stays in one
                // group.
                lastActorName = cloneActor_node.actorName;
            }
            #endregion
            #region 解析其他
            //*解析Path
            XmlNodeList pathList = doc.SelectSingleNode("SERVICE/SERVICE_PARAS/TEMP_PARAM/PATH_LIST")
                                            .ChildNodes;
            // PATH_LIST, SCRIPT_LIST and REGINOS_LIST must all exist. Their entries, like the
            // actors above, are appended, and nothing in this method clears the lists first. A
            // second parseXml call on the same instance therefore adds to the earlier results.
            foreach (XmlNode node in pathList)
            {
                string pPath = ConverToString(node.InnerText);
                _path_list.Add(pPath);
            }
            //*解析script
            XmlNodeList scriptList = doc.SelectSingleNode("SERVICE/SERVICE_PARAS/TEMP_PARAM/SCRIPT_LIST")
                                            .ChildNodes;
            foreach (XmlNode node in scriptList)
            {
                string sPath = ConverToString(node.InnerText);
                _script_list.Add(sPath);
            }
            //*解析区域
            XmlNodeList regionList = doc.SelectSingleNode("SERVICE/SERVICE_PARAS/TEMP_PARAM/REGINOS_LIST")
                                            .ChildNodes;
            // Each region child must carry all six elements. Coordinates and sizes must be whole
            // numbers.
            foreach (XmlNode node in regionList)
            {
                SimpleRegion sReg = new SimpleRegion();
                sReg.regionName = ConverToString(node.SelectSingleNode("REGION_NAME").InnerText);
                sReg.regionIndex = Convert.ToInt32(node.SelectSingleNode("REGION_INDEX").InnerText);
                sReg.x = Convert.ToInt32(node.SelectSingleNode("REGION_X").InnerText);
                sReg.y = Convert.ToInt32(node.SelectSingleNode("REGION_Y").InnerText);
                sReg.width = Convert.ToInt32(node.SelectSingleNode("REGION_W").InnerText);
                sReg.height = Convert.ToInt32(node.SelectSingleNode("REGION_H").InnerText);
                _reginos_list.Add(sReg);
            }
            #endregion
        }
    }
}
