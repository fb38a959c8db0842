using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using NUnit.Framework;

namespace Ixvetia.ArcGis.Connector.ArcMap.Tests
{
    /// <summary>
    /// The extension's message handler is WinForms (tray icon, message boxes), which under Mono needs an X display:
    /// without DISPLAY a virtual one (Xvfb) is started for these tests.
    /// </summary>
    [SetUpFixture]
    public class XDisplay
    {
        private Process _Xvfb;

        [OneTimeSetUp]
        public void Start()
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                return;

            var number = 100 + Process.GetCurrentProcess().Id % 800;
            _Xvfb = Process.Start(new ProcessStartInfo("Xvfb", $":{number} -nolisten tcp") { UseShellExecute = false });
            for (var i = 0; i < 100 && !File.Exists($"/tmp/.X11-unix/X{number}"); i++)
                Thread.Sleep(50);
            Environment.SetEnvironmentVariable("DISPLAY", $":{number}");
        }

        [OneTimeTearDown]
        public void Stop()
        {
            _Xvfb?.Kill();
        }
    }
}
