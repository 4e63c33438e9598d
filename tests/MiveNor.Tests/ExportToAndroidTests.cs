using System;
using System.IO;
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
            new Random(7).NextBytes(arrbyFile);
            File.WriteAllBytes(strSent, arrbyFile);
            var process = EngineFixture.StartMono("PackagingServer.exe", "0 \"" + strReceived + "\"");
            try
            {
                string strReady = process.StandardOutput.ReadLine();
                var export = new MCExportToAndroid("127.0.0.1", int.Parse(strReady.Substring(strReady.LastIndexOf(':') + 1)));

                Assert.Equal(1, export.execute(new AndroidExportInfo { APP_NAME = "Export7Game" }, strSent, "a@example.com"));

                Assert.Equal("ExportToAndroid Export7Game 20000", process.StandardOutput.ReadLine());
                Assert.Equal(arrbyFile, File.ReadAllBytes(strReceived));
                Assert.Equal(1f, export.Percent);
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
