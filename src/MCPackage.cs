/*
 * Defines a package made of a type, an index, a size and a byte payload. MCExportPackage writes it
 * as three integers in 10-byte text fields followed by the payload. The base ToStream returns
 * null. MCLoginPackage declares a ToStream that returns a byte, which hides the base method
 * instead of overriding it.
 */
using System.Linq;
using System.Text;
using System.IO;

public class MCPackage
{
    public int m_iPackageType;
    public int m_iPackageIndex;
    public int m_iPackageSize;
    public byte[] m_data;

    public MCPackage()
    {
    }

    public virtual byte[] ToStream()
    {
        return null;
    }
}
public class MCExportPackage : MCPackage
{
    public MCExportPackage(int _iPackageType, int _iPackageIndex, int _iPackageSize, byte[] _data)
    {
        m_iPackageType = _iPackageType;
        m_iPackageIndex = _iPackageIndex;
        m_iPackageSize = _iPackageSize;
        m_data = _data;
    }

    /// <summary>
    /// Each header field is the number's decimal text in the Default encoding, padded with zero
    /// bytes to 10. For example, type 42 gives '4', '2' and eight zero bytes. The header is 30
    /// bytes in all.
    /// </summary>
    public override byte[] ToStream()
    {
        
        byte[] byteData=null;
        MemoryStream msPackage = new MemoryStream();
        string strTem = m_iPackageType.ToString();
        byteData = System.Text.Encoding.Default.GetBytes(strTem);
        msPackage.Write(byteData, 0, strTem.Length);
        byteData = new byte[10 - strTem.Length];
        msPackage.Write(byteData, 0, byteData.Length);

        strTem = m_iPackageIndex.ToString();
        byteData = System.Text.Encoding.Default.GetBytes(strTem);
        msPackage.Write(byteData, 0, strTem.Length);
        byteData = new byte[10 - strTem.Length];
        msPackage.Write(byteData, 0, byteData.Length);

        strTem = m_iPackageSize.ToString();
        byteData = System.Text.Encoding.Default.GetBytes(strTem);
        msPackage.Write(byteData, 0, strTem.Length);
        byteData = new byte[10 - strTem.Length];
        msPackage.Write(byteData, 0, byteData.Length);
        
        // Writes the first m_iPackageSize bytes of m_data, so m_data must hold at least that many.
        msPackage.Write(m_data, 0, m_iPackageSize);
        return msPackage.ToArray();
    }
}
public class MCLoginPackage : MCPackage
{
    /// <summary>
    /// A call through an MCPackage reference reaches the base ToStream and gets null.
    /// </summary>
    public byte ToStream()
    {
        return 0;
    }

}

/// <summary>
/// 导出包的命令类型
/// </summary>
public enum MCEXPOT_COMMAND
{
    MCCMD_REQUEST
}
