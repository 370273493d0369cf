/*
 * Each scenario runs the controller's main window in a separate ControllerHost process under mono,
 * against a settings file prepared by SimulatedServer.Use, and the tests check the "name=value"
 * lines it prints. Run builds the command line and gives the process a fresh home from NewHome
 * through AtHome. It waits up to a minute and turns standard output into an ordered list of
 * name/value pairs. Values then picks every value printed under one name. The second-start test
 * also launches the controller executable itself first, so the host meets a copy that is already
 * running.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Embedded.Tests
{
    /// <summary>
    /// The controller program's main window (NovaGigabitController) against the simulated LCT
    /// server. The program finds its files beside the running executable, so each scenario runs in
    /// ControllerHost, a process started from this output folder; its "name=value" lines are
    /// checked here. Each run has a home of its own (configuration and documents folders), by
    /// default one named after its settings file, so that the test classes can run side by side.
    /// </summary>
    public class ControllerTests
    {
        /// <summary>
        /// Deletes the folder and everything in it if it already exists, then creates it empty, so
        /// a run never sees configuration saved by an earlier run of the same name. Two runs given
        /// the same name at the same time would share and clear one folder.
        /// </summary>
        internal static string NewHome(string name)
        {
            string home = Path.Combine(SimulatedServer.Folder, "home-" + name);
            if (Directory.Exists(home))
                Directory.Delete(home, true);
            Directory.CreateDirectory(home);
            return home;
        }

        /// <summary>
        /// The environment collection starts as a copy of this process's variables. Only HOME and
        /// XDG_CONFIG_HOME (home/.config) are replaced, so the started program keeps its per-user
        /// files under home. The same start info is returned for chaining.
        /// </summary>
        private static ProcessStartInfo AtHome(ProcessStartInfo start, string home)
        {
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
            return start;
        }

        /// <summary>
        /// The host receives its arguments in this order: scenario, language, the quoted settings
        /// path, then extra as given. Extra is not quoted, so any spaces in it split it into
        /// several arguments. When home is null, the home is named after the settings file's base
        /// name; for example, a file screens.xml gives home-screens.
        /// </summary>
        internal static List<KeyValuePair<string, string>> Run(string scenario, string language, string settingsFile, string extra = "", string home = null)
        {
            // The host executable is taken from this test assembly's folder, which is also its
            // working directory.
            string folder = Path.GetDirectoryName(typeof(ControllerTests).Assembly.Location);
            var start = AtHome(new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "ControllerHost.exe") + "\" " + scenario + " " + language + " \"" + settingsFile + "\" " + extra)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = folder
            }, home ?? NewHome(Path.GetFileNameWithoutExtension(settingsFile)));
            using (Process host = Process.Start(start))
            {
                // read while waiting, so that a window left open ends the host instead of the test run
                var read = host.StandardOutput.ReadToEndAsync();
                // 60000 ms is one minute. On timeout the host is killed, which ends its output so
                // that the pending read can finish.
                bool ended = host.WaitForExit(60000);
                if (!ended)
                    host.Kill();
                // Result blocks until the output stream has ended, so the assertions below report
                // everything the host printed.
                string output = read.Result;
                Assert.True(ended, "the controller did not end: " + output);
                Assert.True(host.ExitCode == 0, output);
                // Only lines containing '=' are kept. The name is the text before the first '='
                // and the value is the rest, without a trailing carriage return. For example,
                // "port COM3=1001,1002" gives the name "port COM3" and the value "1001,1002".
                return output.Split('\n').Where(l => l.Contains("="))
                    .Select(l => new KeyValuePair<string, string>(l.Substring(0, l.IndexOf('=')), l.Substring(l.IndexOf('=') + 1).TrimEnd('\r')))
                    .ToList();
            }
        }

        /// <summary>
        /// Returns the values in the order they were printed. A name printed several times yields
        /// several entries, and a name that was never printed yields an empty array.
        /// </summary>
        internal static string[] Values(List<KeyValuePair<string, string>> lines, string name)
        {
            return lines.Where(l => l.Key == name).Select(l => l.Value).ToArray();
        }

        [Fact]
        public void StartShowsServerVersionAndControllersInSavedLanguage()
        {
            var shown = Run("Start", "en", SimulatedServer.Use("controller", SimulatedServer.TwoControllers));

            // Every expected array here has one element, so each of these names must be printed
            // exactly once by this scenario.
            Assert.Equal(new[] { "False" }, Values(shown, "otherInstance"));
            Assert.Equal(new[] { "2" }, Values(shown, "controllers"));
            Assert.Equal(new[] { "Connected to the underlying service, service version: test" }, Values(shown, "status"));
            Assert.Equal(new[] { "&System" }, Values(shown, "systemMenu"));
            Assert.Equal(new[] { "Screen Configuration" }, Values(shown, "ledTooltip"));
            Assert.Equal(new[] { "Unknown" }, Values(shown, "otherDevices"));
        }

        [Fact]
        public void ScreensOnTheCardsReachTheScreenConfigurationWindowAtStartAndHideTheNoScreenPanel()
        {
            // COM3 as configured and saved: the program started again reads screens 1 and 2 back
            var shown = Run("ScreenPanel", "zh-CN", SimulatedServer.Use("screens", SysConfigTests.TwoSenders + SysConfigTests.DeliveredScreens()));

            Assert.Equal(new[] { "COM3 2" }, Values(shown, "screenConfig"));
            Assert.Equal(new[] { "False" }, Values(shown, "noScreenPanel"));
        }

        [Fact]
        public void NoScreenPanelStaysWhileNoPortHasScreensAndHidesForAnotherPortsScreens()
        {
            // The two controllers alone carry no screens, so the window shows COM3 with 0 and the
            // no-screen panel stays visible.
            var none = Run("ScreenPanel", "zh-CN", SimulatedServer.Use("no-screens", SimulatedServer.TwoControllers));
            Assert.Equal(new[] { "COM3 0" }, Values(none, "screenConfig"));
            Assert.Equal(new[] { "True" }, Values(none, "noScreenPanel"));

            // the window takes the first port read, COM3, which has none; COM5 has screens
            var other = Run("ScreenPanel", "zh-CN", SimulatedServer.Use("other-port-screens",
                SimulatedServer.TwoControllers + (SysConfigTests.TwoSenders + SysConfigTests.DeliveredScreens()).Replace("COM3", "COM5")));
            Assert.Equal(new[] { "COM3 0" }, Values(other, "screenConfig"));
            Assert.Equal(new[] { "False" }, Values(other, "noScreenPanel"));
        }

        [Fact]
        public void SecondStartFindsTheRunningProgram()
        {
            string folder = Path.GetDirectoryName(typeof(ControllerTests).Assembly.Location);
            // The first copy runs from the same folder under its own home, "first", with no
            // scenario or settings file. Its output is redirected but never read.
            var program = AtHome(new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "NovaGigabitController.exe") + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = folder }, NewHome("first"));
            using (Process first = Process.Start(program))
            {
                try
                {
                    // Run is called while the first copy is still running, which is what the
                    // host's instance check must detect.
                    var shown = Run("SecondCopy", "zh-CN", SimulatedServer.Use("instance", SimulatedServer.TwoControllers));
                    Assert.Equal(new[] { "True" }, Values(shown, "otherInstance"));
                    // the second copy says so and ends quietly
                    Assert.Equal(new[] { "程序已经启动！" }, Values(shown, "message"));
                    Assert.Equal(new[] { "True" }, Values(shown, "secondCopyEnded"));
                }
                finally
                {
                    // The first copy is killed and awaited even when an assertion fails, so it
                    // cannot keep running into later tests.
                    first.Kill();
                    first.WaitForExit();
                }
            }
        }

        [Fact]
        public void ReconnectFindsNewControllersAndDetailsListTheirSendingCards()
        {
            // The host uncomments the second port before it reconnects.
            string file = SimulatedServer.Use("reconnect", "<Com Name='COM3'><Sender SN='1001' ModuleID='4355'/><Sender SN='1002' ModuleID='4355'/></Com>"
                + "<!--<Com Name='COM4'><Sender SN='2001' ModuleID='4355'/></Com>-->");

            var shown = Run("Reconnect", "zh-CN", file);

            // The controllers value is printed twice: one controller while only COM3 is active,
            // two after COM4 is uncommented and the host reconnects. Each port then lists the
            // serials of its senders, joined by commas.
            Assert.Equal(new[] { "1", "2" }, Values(shown, "controllers"));
            Assert.Equal(new[] { "1001,1002" }, Values(shown, "port COM3"));
            Assert.Equal(new[] { "2001" }, Values(shown, "port COM4"));
        }

        [Fact]
        public void DemoModeNeedsItsPasswordAndShowsTheDemonstrationController()
        {
            var shown = Run("Demo", "zh-CN", SimulatedServer.Use("demo", SimulatedServer.TwoControllers));

            // A wrong password yields None and 888 yields OK. The controllers values are read in
            // print order: 2, then 1 while in demo mode, then 2 again once inDemo turns False.
            Assert.Equal(new[] { "None" }, Values(shown, "login wrong"));
            Assert.Equal(new[] { "OK" }, Values(shown, "login 888"));
            Assert.Equal(new[] { "True", "False" }, Values(shown, "inDemo"));
            Assert.Equal(new[] { "2", "1", "2" }, Values(shown, "controllers"));
            Assert.Equal(new[] { "退出演示模式" }, Values(shown, "demoMenu"));
        }
    }
}
