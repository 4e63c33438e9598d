using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace MiveNor.Tests
{
    /// <summary>
    /// Starts the engine stand-in on a free loopback port and runs Main once with that port, so
    /// every test looks its service up from MCServiceManager as the editor does.
    /// </summary>
    public class EngineFixture : IDisposable
    {
        public Process m_processEngine;
        public int m_iPort;
        public string m_strMainOutput;

        public EngineFixture()
        {
            m_iPort = FreeUdpPort();
            m_processEngine = StartMono("EngineStub.exe", m_iPort.ToString());
            m_processEngine.StandardOutput.ReadLine();

            TextWriter consoleOut = Console.Out;
            StringWriter mainOut = new StringWriter();
            Console.SetOut(mainOut);
            try
            {
                global::MiveNor.MiveNor.Main(new[] { m_iPort.ToString() });
            }
            finally
            {
                Console.SetOut(consoleOut);
            }
            m_strMainOutput = mainOut.ToString();
        }

        /// <summary>
        /// The service registered under this key, as the editor looks it up.
        /// </summary>
        public static T Service<T>(global::SyleTec.MiveNor.ServiceList.enumService _enumService)
        {
            return (T)(object)global::MiveNor.MCService.MCServiceManager.getInstance().getMCService(_enumService);
        }

        /// <summary>
        /// Runs the calls against an engine stand-in of their own, which no earlier request reached.
        /// </summary>
        public static void WithOwnEngine(Action _calls)
        {
            int iPort = FreeUdpPort();
            Process processEngine = StartMono("EngineStub.exe", iPort.ToString());
            processEngine.StandardOutput.ReadLine();
            IPEndPoint ipShared = Common.Net.ServiceNetRequester.getInstance().M_ipEndPoint;
            Common.Net.ServiceNetRequester.getInstance().M_ipEndPoint = new IPEndPoint(IPAddress.Loopback, iPort);
            try
            {
                _calls();
            }
            finally
            {
                Common.Net.ServiceNetRequester.getInstance().M_ipEndPoint = ipShared;
                processEngine.Kill();
            }
        }

        /// <summary>
        /// Creates an actor at this position and returns the clone index the engine gave it.
        /// </summary>
        public static int CreateActor(string _strName, int _iX, int _iY)
        {
            var create = Service<global::MiveNor.MCActorControlService.MCCreateActorService>(global::SyleTec.MiveNor.ServiceList.enumService.CREATE_ACTOR);
            create.execute(0, 1, _strName, _iX, _iY);
            return create.ICloneIndex;
        }

        public static int FreeUdpPort()
        {
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                return ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            }
        }

        /// <summary>
        /// Runs a program of the test's output folder under mono, reading its standard output.
        /// </summary>
        public static Process StartMono(string _strProgram, string _strArguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono",
                "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _strProgram) + "\" " + _strArguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            return Process.Start(info);
        }

        public void Dispose()
        {
            m_processEngine.Kill();
        }
    }

    [CollectionDefinition("Engine")]
    public class EngineCollection : ICollectionFixture<EngineFixture>
    {
    }
}
