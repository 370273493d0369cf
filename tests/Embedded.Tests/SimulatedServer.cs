using System;
using System.IO;
using System.Threading;
using Nova.LCT.Message.Client;
using Xunit;

namespace Embedded.Tests
{
    /// <summary>Writes settings files for the simulated LCT server.</summary>
    /// <remarks>
    /// The server and ServiceProxyManager are process-wide, so the tests that use them in this
    /// process share one collection; the controller program's tests run their own processes.
    /// </remarks>
    public static class SimulatedServer
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "EmbeddedTests");

        /// <summary>Two controllers: COM3 with two sending cards, COM4 with one; plus extra XML.</summary>
        public const string TwoControllers =
            "<Com Name='COM3'><Sender SN='1001' ModuleID='4355'><ScanBoards Port='0' Count='2'/><ScanBoards Port='1' Count='1'/></Sender>" +
            "<Sender SN='1002' ModuleID='4355'><ScanBoards Port='0' Count='1'/></Sender></Com>" +
            "<Com Name='COM4'><Sender SN='2001' ModuleID='4355'><ScanBoards Port='0' Count='1'/><FunctionCards Port='0' Count='1'/></Sender></Com>";

        public static string Use(string name, string content)
        {
            Directory.CreateDirectory(Folder);
            string file = Path.Combine(Folder, name + ".xml");
            File.WriteAllText(file, "<SimulatedServer Version='test'>" + content + "</SimulatedServer>");
            // what an earlier run saved to the controllers' flash
            File.Delete(Path.ChangeExtension(file, ".flash.xml"));
            return file;
        }

        /// <summary>Writes the settings file and points this process's server at it.</summary>
        public static string Connect(string name, string content)
        {
            return LCTServerMessageProxy.SettingsFile = Use(name, content);
        }

        /// <summary>Waits for the condition, running retry (if any) every half second meanwhile.</summary>
        public static void WaitFor(Func<bool> condition, int ms = 15000, Action retry = null)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            for (int i = 1; !condition() && DateTime.Now < end; i++)
            {
                Thread.Sleep(20);
                if (retry != null && i % 25 == 0)
                    retry();
            }
            Assert.True(condition(), "condition not met in time");
        }
    }
}
