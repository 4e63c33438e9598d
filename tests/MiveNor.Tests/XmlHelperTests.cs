/*
 * Runs insert, update and delete on a small XML string, then reads each changed path back. After
 * deleting INFO, the text must equal the starting document with only RESULT changed.
 */
using SyleTec.Common;
using Xunit;

namespace MiveNor.Tests
{
    public class XmlHelperTests
    {
        [Fact]
        public void InsertUpdateAndDeleteReturnTheChangedXml()
        {
            string strXml = XmlHelper.Insert("<SERVICE><RESULT>1</RESULT></SERVICE>", "SERVICE", "INFO", "", "saved");
            Assert.Equal("saved", XmlHelper.Read(strXml, "SERVICE/INFO", ""));
            strXml = XmlHelper.Update(strXml, "SERVICE/RESULT", "", "0");
            Assert.Equal("0", XmlHelper.Read(strXml, "SERVICE/RESULT", ""));
            strXml = XmlHelper.Delete(strXml, "SERVICE/INFO", "");
            Assert.Equal("<SERVICE><RESULT>0</RESULT></SERVICE>", strXml);
        }
    }
}
