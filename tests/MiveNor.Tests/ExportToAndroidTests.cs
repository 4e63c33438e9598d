/*
 * Tests the Android export upload twice. First it uploads to a packaging server run as a separate
 * process and checks the return code, the line the server prints, the bytes the server stored and
 * the final progress. Then it uploads to a bare loopback listener that shuts its sending side at
 * once; that upload must return 0 within ten seconds. The finally block kills the server process
 * and deletes both temp files whatever the outcome.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using SyleTec.MiveNor.MCActorControlService;
using Xunit;

namespace MiveNor.Tests
{
    public class ExportToAndroidTests
    {
        [Fact]
        public void ExecuteUploadsThePackageFileUntilPackageFinish()
        {
            string strSent = Path.GetTempFileName();
            string strReceived = Path.GetTempFileName();
            byte[] arrbyFile = new byte[20000];
            // Seed 7 gives the same 20000 bytes on each run, so the server's stored copy can be
            // compared byte for byte.
            new Random(7).NextBytes(arrbyFile);
            File.WriteAllBytes(strSent, arrbyFile);
            var process = EngineFixture.StartMono("PackagingServer.exe", "0 \"" + strReceived + "\"");
            try
            {
                string strReady = process.StandardOutput.ReadLine();
                // The port is read from the server's first output line, after its last colon.
                var export = new MCExportToAndroid("127.0.0.1", int.Parse(strReady.Substring(strReady.LastIndexOf(':') + 1)));

                Assert.Equal(1, export.execute(new AndroidExportInfo { APP_NAME = "Export7Game" }, strSent, "a@example.com"));

                // The server reports the command, the app name and the byte count it received,
                // 20000 here.
                Assert.Equal("ExportToAndroid Export7Game 20000", process.StandardOutput.ReadLine());
                Assert.Equal(arrbyFile, File.ReadAllBytes(strReceived));
                Assert.Equal(1f, export.Percent);

                // A server that closes the connection before PACKAGE_FINISH ends the upload as failed.
                TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                var exportClosed = new MCExportToAndroid("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
                using (Socket socketServer = listener.AcceptSocket())
                {
                    // Shutting only the send side keeps the socket open, but the client gets
                    // end-of-stream on its first read.
                    socketServer.Shutdown(SocketShutdown.Send);
                    Task<int> upload = Task.Run(() => exportClosed.execute(new AndroidExportInfo { APP_NAME = "Export8Game" }, strSent, "a@example.com"));
                    // The ten-second bound stops a hanging upload from stalling the run.
                    Assert.True(upload.Wait(10000));
                    Assert.Equal(0, upload.Result);
                }
                listener.Stop();
            }
            finally
            {
                process.Kill();
                File.Delete(strSent);
                File.Delete(strReceived);
            }
        }
    }
}
