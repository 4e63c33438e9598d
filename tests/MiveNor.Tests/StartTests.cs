/*
 * Checks engine start-up in three ways. The fixture's recorded main output must be "True", and
 * handing the service registry its own table must keep the count. A separately started main
 * program, pointed at a local UDP socket that plays the engine's part, must print "False" when the
 * reply carries RESULT 0.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace MiveNor.Tests
{
    [Collection("Engine")]
    public class StartTests
    {
        private readonly EngineFixture m_fixture;

        public StartTests(EngineFixture _fixture)
        {
            m_fixture = _fixture;
        }

        [Fact]
        public void MainGeneratesTheProjectXml()
        {
            Assert.Equal("True", m_fixture.m_strMainOutput);
        }

        [Fact]
        public void RegistrySetToItsOwnTableKeepsItsServices()
        {
            var manager = global::MiveNor.MCService.MCServiceManager.getInstance();
            int iCount = manager.getMCService().Count;
            // Passing the table back into itself must neither clear nor duplicate entries.
            manager.setMCService(manager.getMCService());
            Assert.Equal(iCount, manager.getMCService().Count);
        }

        [Fact]
        public void MainPrintsFalseWhenTheEngineAnswersResultZero()
        {
            // Binding to port 0 gets a free loopback port, which is passed to the program as its
            // only argument.
            using (UdpClient udpEngine = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                int iPort = ((IPEndPoint)udpEngine.Client.LocalEndPoint).Port;
                var process = EngineFixture.StartMono("MiveNor.exe", iPort.ToString());
                IPEndPoint ipClient = null;
                string strRequest = Encoding.Default.GetString(udpEngine.Receive(ref ipClient));
                // The request is sent back with its null RESULT replaced by 0, which the program
                // must report as failure.
                byte[] arrbyReply = Encoding.Default.GetBytes(strRequest.Replace("<RESULT>null</RESULT>", "<RESULT>0</RESULT>"));
                udpEngine.Send(arrbyReply, arrbyReply.Length, ipClient);
                // ReadToEnd returns only once the process closes its output.
                Assert.Equal("False", process.StandardOutput.ReadToEnd());
            }
        }
    }
}
