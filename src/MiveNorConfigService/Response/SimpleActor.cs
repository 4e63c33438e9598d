/*
 * Plain data classes that describe an actor and its parts: regions, tile grids and their cells,
 * the current animation, a font and animation sources. SimpleActor derives from CloneActor but
 * redeclares every field with new, so it has two separate sets of storage under the same names.
 * CopyFromCloneActor copies a CloneActor's base fields into SimpleActor's own set. SimpleActor
 * also holds a list of CloneActor entries.
 */
using System.Collections.Generic;
using SyleTec.Common;

namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
    public class SimpleRegion
    {
        public string regionName;
        public int regionIndex;
        public int x;
        public int y;
        public int width;
        public int height;
    }
    public class SimpleTileElem
    {
        // 当前格子在图素集合上的坐标
        public int x;
        public int y;
        // 当前格子所采用的图素的名字
        public string animName;
        // 当前格子所采用的图素对应那个Frame
        public int slot;
    }
    public class SimpleTile
    {
        // 格子大小
        public int tileSize;
        // 格子开始点的XY坐标
        public int tileInix;
        public int tileIniy;
        // 格子可视图素集 actualX  actualY 理解为横纵向格子的数量
	    public int actualx, actualy;
        // iMouse jMouse 当前格子鼠标指向的格子集索引 从零开始
        public int imouse, jmouse;
        // 共多少个格子 元素
        public List<SimpleTileElem> elemList;
	    /// <summary>
	    /// Starts with an empty cell list, so elemList is non-null on a new tile.
	    /// </summary>
	    public SimpleTile()
        { elemList = new List<SimpleTileElem>(); }
    }
    public class SimpleCurrentAnim
    {
        // 当前动画名称
	    public string name;
	    // 当前动画对应的索引
        public int index;
	    public SimpleCurrentAnim() { }
    }
    public class SimpleFont
    {
        // 字体全名称
	    public string full_name;
	    // 那个大写的 自定义名称
	    public string name;
	    // 开始字符
	    public string startChar;
	    // 字体类型 0 英文字母123 1 英文全小写123 2 英文全大写ABC 3 汉字
	    public int type;
	    // 字体大小
	    public int size;
	    // 字符数目
	    public int charNum;
	    // 字体颜色
	    public int r,g,b;
	    // 是否平倾
	    public bool smooth;
	    // 是否TTF
	    public bool ttf;
	    // 内容
	    public string text;
    }
    public class SimpleAnimation
    {
	    // 相关名称
	    public string name;
	    public string anim_name;
	    public string frames_str;
	    public string filePath;
	    // 图素路径
	    public List<string> listAnimPath=new List<string>() ;
	    // 是否是成片资源
	    public bool singleFile;
	    // 是否抠色
	    public bool autoTrans;
	    // 是否顺序出入
	    public bool sequence;
	    // 水平切分
	    public int hFrame;
	    // 纵向切分
        public int vFrame;
	    // 转换
	    public int frameRate;
    }
	/// <summary>
	/// Fields only, with no constructor, so references such as currentAnim, font and tile start as
	/// null.
	/// </summary>
	public class CloneActor
    {
        // 比较物
        public string actorName;
	    public int actorIndex;

	    // 该物体所属的图素类型、当前动画
	    public ServiceList.enumActorType actorType;

	    // 坐标
	    public int x, y;

	    // 当前图素的大小
	    public int width;
	    public int height;

	    // 帧大小
	    public int originalFrameSizeX, originalFrameSizeY;

	    // 图素锚点
	    public int originalHotSpotX, originalHotSpotY;

	    // 图素顶点之间的差值
	    public int deltaHotToOriginX, deltaHotToOriginY;

	    // 图素透明度属性
	    public float transparency;

	    // 图素前坐标属性
	    public float zdeep;

	    // 放大系数
	    public float scaleX, scaleY;

	    // 旋转度
	    public int angle;

	    // 填充类型
	    public EnumFillType fillType;

	    // 是否锁定
	    public bool isLocked;

	    // 当前系列
	    public SimpleCurrentAnim currentAnim;

	    // 字体
	    public SimpleFont font;

	    // 格子
	    public SimpleTile tile;

	    /// <summary>
	    /// Unlike listAnimPath in SimpleAnimation, this list has no initializer and stays null
	    /// until it is assigned.
	    /// </summary>
	    public List<SimpleAnimation> animationList;
    }
    public class SimpleActor : CloneActor
    {
        /// <summary>
        /// Each new field hides the CloneActor field of the same name. Code that holds a
        /// SimpleActor through a CloneActor reference reads the base fields, which
        /// CopyFromCloneActor leaves at their defaults.
        /// </summary>
        public new string actorName;
        public new int actorIndex;
        public new ServiceList.enumActorType actorType;
        public new int x, y;
        public new int width;
        public new int height;
        public new int originalFrameSizeX, originalFrameSizeY;
        public new int originalHotSpotX, originalHotSpotY;
        public new int deltaHotToOriginX, deltaHotToOriginY;
        public new float transparency;
        public new float zdeep;
        public new float scaleX, scaleY;
        public new int angle;
        public new EnumFillType fillType;
        public new bool isLocked;
        public new SimpleCurrentAnim currentAnim;
        public new SimpleFont font;
        public new SimpleTile tile;
        public new List<SimpleAnimation> animationList;

        // 额外信息
        public List<CloneActor> cloneList;

        /// <summary>
        /// A null actor throws NullReferenceException at the first field read. Value fields are
        /// copied, but currentAnim, font, tile and animationList are copied by reference, so the
        /// source and this actor share those objects and a change made through either one shows in
        /// both.
        /// </summary>
        public void CopyFromCloneActor(CloneActor actor)
        {
            // The parameter is typed CloneActor, so these reads take the base fields. If actor is
            // really a SimpleActor, its own hiding fields are ignored and its base fields are the
            // ones copied.
            this.actorName = actor.actorName;
            this.actorIndex = actor.actorIndex;
            this.actorType = actor.actorType;
            this.x = actor.x;
            this.y = actor.y;
            this.width = actor.width;
            this.height = actor.height;
            this.originalFrameSizeX = actor.originalFrameSizeX;
            this.originalFrameSizeY = actor.originalFrameSizeY;
            this.originalHotSpotX = actor.originalHotSpotX;
            this.originalHotSpotY = actor.originalHotSpotY;
            this.deltaHotToOriginX = actor.deltaHotToOriginX;
            this.deltaHotToOriginY = actor.deltaHotToOriginY;
            this.transparency = actor.transparency;
            this.zdeep = actor.zdeep;
            this.scaleX = actor.scaleX;
            this.scaleY = actor.scaleY;
            this.angle = actor.angle;
            this.fillType = actor.fillType;
            this.isLocked = actor.isLocked;
            this.currentAnim = actor.currentAnim;
            this.font = actor.font;
            this.tile = actor.tile;
            // cloneList is not copied; it keeps whatever this actor already held.
            this.animationList = actor.animationList; 
        }
                  
    }
}
