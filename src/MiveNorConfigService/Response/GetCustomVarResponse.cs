/*
 * Holds the details of one custom variable from a config-service reply. parseXml fills them from
 * the child elements of SERVICE/SERVICE_PARAS, reading each value through Common.XmlHelper.Read.
 * The array flag and the size are converted to numbers, and the other values stay as strings.
 */
namespace SyleTec.MiveNor.MiveNorConfigService.Response
{
    #region GetCustomVarResponse类

    public class GetCustomVarResponse : BaseResponse
    {

        #region Private Memebers
        private string m_strCustomVarDesc;
        private string m_strCustomVarName;
        private string m_strCustomVarType;
        private bool m_bIsArray;
        private int m_iSize;
        private string m_strCustomVarScope;
        private string m_strGroupName;

        #endregion 

        #region Public Properties
        public string StrCustomVarDesc
        {
            get { return m_strCustomVarDesc; }
            set { m_strCustomVarDesc = value; }
        }
        
        public string StrCustomVarName
        {
            get { return m_strCustomVarName;}
            set { m_strCustomVarName = value;}
        }

        public string StrCustomVarType
        {
            get { return m_strCustomVarType; }
            set { m_strCustomVarType = value; }
        }

        public bool BIsArray
        {
            get {return m_bIsArray;}
            set { m_bIsArray = value; }
        }

        public int ISize
        {
            get { return m_iSize; }
            set { m_iSize = value; }
        }
       
        public string StrCustomVarScope
        {
            get { return m_strCustomVarScope; }
            set { m_strCustomVarScope = value; }
        }

        public string StrGroupName
        {
            get { return m_strGroupName; }
            set { m_strGroupName = value; }
        }  
        #endregion

        public GetCustomVarResponse()
            : base()
        {

            this._service_name = "GetCustomVarResponse";
        }

        public override void parseXml(string xmlString)
        {
            this.m_strCustomVarName = Common.XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/CUSTOMVAR_NAME", "");
            this.m_strCustomVarType = Common.XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/CUSTOMVAR_TYPE", "");
            // The CUSTOMVAR_ISARRAY text must be an integer string, or int.Parse throws and the
            // fields after this one keep their earlier values. Only the value 1 counts as an
            // array, so 0, 2 or -1 all give false.
            int iIsArray = int.Parse(Common.XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/CUSTOMVAR_ISARRAY", ""));
            this.m_bIsArray = (iIsArray == 1) ? true : false;
            // CUSTOMVAR_SIZE must also be an integer string. If parsing fails here, scope and
            // group name are left as they were.
            this.m_iSize = int.Parse(Common.XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/CUSTOMVAR_SIZE", ""));
            this.m_strCustomVarScope = Common.XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/CUSTOMVAR_SCOPE", "");
            // The group name is read from the CUSTOMVAR_SAVETOGROUP element, not from an element
            // named after the property.
            this.m_strGroupName = Common.XmlHelper.Read(xmlString, "SERVICE/SERVICE_PARAS/CUSTOMVAR_SAVETOGROUP", "");
        }
    }
    #endregion
}
