/*
 * Runs the monitor back end as a separate MonitorHost process under mono and checks the
 * "name=value" lines it prints. Each test picks a free loopback port and starts the host with a
 * scenario name, a simulated-controller settings file and that port, then parses the output once
 * the host ends. Two tests also run a controller program scenario through ControllerTests.Run
 * against the same settings and port. The last test runs the program with no host listening.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Embedded.Tests
{
    /// <summary>
    /// The monitor back end started as the Monitor app starts it (Monitor.IocInject's IocStart), in
    /// MonitorHost, a process of its own, over a simulated controller on COM13 whose screen has two
    /// receiving cards at 25.0 °C and 90.0 °C; its WCF host listens on a free loopback port. The
    /// controller program's side runs in ControllerHost.
    /// </summary>
    public class MonitorTests
    {
        /// <summary>
        /// The same rows are served to both receiving cards, at index 0 and 1. The two rows at
        /// 0x0A000000 differ only in their second byte, so the cards report different readings. The
        /// rows at 0x02000000 are identical.
        /// </summary>
        const string Settings =
            "<Com Name='COM13'><Sender SN='1301' ModuleID='4355'><ScanBoards Port='0' Count='2'/></Sender></Com>" +
            "<Register Com='COM13' Device='1' Sender='0' Port='0' Index='0' Address='0x0A000000' Data='80 32 B2 B2 0F'/>" +
            "<Register Com='COM13' Device='1' Sender='0' Port='0' Index='1' Address='0x0A000000' Data='80 B4 B2 B2 0F'/>" +
            "<Register Com='COM13' Device='1' Sender='0' Port='0' Index='0' Address='0x02000000' Data='00 C8 00 00 00 00 00 00 02 0F 06 00 00 01'/>" +
            "<Register Com='COM13' Device='1' Sender='0' Port='0' Index='1' Address='0x02000000' Data='00 C8 00 00 00 00 00 00 02 0F 06 00 00 01'/>";

        static int FreePort()
        {
            // Binding port 0 lets the system choose a free loopback port. The listener is stopped
            // at once so the host process can bind that number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The host's arguments are the scenario, the settings file SimulatedServer.Use writes
        /// under the given name, the port and the COM name. Standard input is redirected so a test
        /// can close it, as the Serve test does.
        /// </summary>
        static Process StartHost(string scenario, string name, int port)
        {
            string folder = Path.GetDirectoryName(typeof(MonitorTests).Assembly.Location);
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "MonitorHost.exe") + "\" " + scenario + " \"" + SimulatedServer.Use(name, Settings) + "\" " + port + " COM13")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
                WorkingDirectory = folder
            };
            // HOME and XDG_CONFIG_HOME point at a home folder of this test's own, so configuration
            // the host writes there stays apart between tests.
            string home = ControllerTests.NewHome(name);
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
            return Process.Start(start);
        }

        /// <summary>The "name=value" lines of the host's output, once it has ended.</summary>
        static List<KeyValuePair<string, string>> Output(Process host)
        {
            // Reading starts before the wait, so the pipe is drained while the host runs. A host
            // blocked on a full output pipe would never exit, and the 90-second wait would time
            // out.
            var read = host.StandardOutput.ReadToEndAsync();
            bool ended = host.WaitForExit(90000);
            if (!ended)
                host.Kill();
            // After a kill the read still completes, and its text goes into both failure messages.
            string output = read.Result;
            Assert.True(ended, "the monitor host did not end: " + output);
            Assert.True(host.ExitCode == 0, output);
            // Only lines containing '=' count. The name is what precedes the first '=', and the
            // value is the rest without a trailing '\r'. For example, "card 0=25 Normal" gives
            // ("card 0", "25 Normal"), and a value may itself contain '='.
            return output.Split('\n').Where(l => l.Contains("="))
                .Select(l => new KeyValuePair<string, string>(l.Substring(0, l.IndexOf('=')), l.Substring(l.IndexOf('=') + 1).TrimEnd('\r')))
                .ToList();
        }

        static string[] Values(List<KeyValuePair<string, string>> lines, string name)
        {
            // Both processes' outputs are queried with the controller tests' helper.
            return ControllerTests.Values(lines, name);
        }

        [Fact]
        public void IocStartComposesTheBackEndThatReadsTheScreenOnItsCycleAndHoldsItsDataAndAlarmsUntilDisposed()
        {
            List<KeyValuePair<string, string>> shown;
            using (Process host = StartHost("Read", "monitor-read", FreePort()))
                shown = Output(host);

            Assert.Equal(new[] { "True" }, Values(shown, "screens found"));
            Assert.Equal(new[] { "COM13 0" }, Values(shown, "screen"));
            Assert.Equal(new[] { "True" }, Values(shown, "read three times"));
            Assert.Equal(new[] { "25 " + Monitor.BLL.Common.AlarmConfig.AlarmLevel.Normal }, Values(shown, "card 0"));
            Assert.Equal(new[] { "90 " + Monitor.BLL.Common.AlarmConfig.AlarmLevel.Warning }, Values(shown, "card 1"));
            // registered by implementation and interface, as the other mappings are
            Assert.Equal(new[] { "SpotCheckConfigFileService" }, Values(shown, "spot-check configuration file"));
            Assert.Equal(new[] { "0" }, Values(shown, "reads after dispose"));
        }

        [Fact]
        public void CommandsOfTheProgramsClientReachTheDispatchThroughTheWcfHostAndDataComesBack()
        {
            List<KeyValuePair<string, string>> shown;
            using (Process host = StartHost("Link", "monitor-link", FreePort()))
                shown = Output(host);

            Assert.Equal(new[] { "41 True" }, Values(shown, "open monitoring"));
            Assert.Equal(new[] { "True" }, Values(shown, "demo"));
            Assert.Equal(new[] { "False" }, Values(shown, "demo after classic"));
            // the pauses of two tags: the monitor holds its requests back until both are lifted
            Assert.Equal(new[] { "True" }, Values(shown, "paused"));
            Assert.Equal(new[] { "True" }, Values(shown, "paused while b"));
            Assert.Equal(new[] { "True" }, Values(shown, "resumed"));
            Assert.Equal(new[] { "True" }, Values(shown, "screens read again"));
            Assert.Equal(new[] { "True" }, Values(shown, "monitoring data"));
            Assert.Equal(new[] { "1301-00" }, Values(shown, "faults of"));
        }

        [Fact]
        public void OpenMonitoringRegistrationAndDemoModeFromTheProgramReachTheRunningBackEnd()
        {
            int port = FreePort();
            using (Process host = StartHost("Serve", "monitor-serve", port))
            {
                // the host reads the screen before it listens
                string line;
                // Lines up to and including "listening=True" are consumed here, so the later
                // Output parse sees only what the host prints after it began listening. If the
                // host ends first, ReadLine returns null and the loop stops.
                while ((line = host.StandardOutput.ReadLine()) != null && line != "listening=True")
                {
                }
                // The controller program runs as its own scenario with its own settings file but
                // the same port, reaching the host while the host keeps running.
                var program = ControllerTests.Run("MonitorLink", "zh-CN", SimulatedServer.Use("monitor-program", Settings), port.ToString());
                // Standard input is closed only after the program run has finished and before
                // Output waits for the host to exit.
                host.StandardInput.Close();
                var monitor = Output(host);

                Assert.Equal(new[] { "Faults: 1|Alarms: 1|Redundancy states: 0|Refresh flags: given|Validity flags: given|Fault 1301-00|Alarm 1301-00" }, Values(program, "summary"));
                Assert.Empty(Values(program, "message"));
                Assert.Equal(new[] { "True", "False", "True", "False" }, Values(program, "inDemo"));
                // the system menu's item leaves demo mode as the user menu's does: both items say so
                Assert.Equal(new[] { "退出演示模式|退出演示模式", "进入演示模式|进入演示模式" }, Values(program, "demoMenus"));
                string[] commands = Values(monitor, "command");
                Assert.Contains("ViewMonitoringUI OpenMonitoring|1301-00,2", commands);
                Assert.Contains("ViewMonitoringUI OpenRegist", commands);
                // The demo changes must reach the host in the order the program made them,
                // matching the four inDemo values.
                Assert.Equal(new[] { "SystemDemoChange Demo", "SystemDemoChange Classic", "SystemDemoChange Demo", "SystemDemoChange Classic" },
                    commands.Where(c => c.StartsWith("SystemDemoChange")));
                Assert.Equal(new[] { "True", "False", "True", "False" }, Values(monitor, "demo"));
            }
        }

        [Fact]
        public void WithoutTheBackEndOpenMonitoringAndRegistrationSaySoInTheProgram()
        {
            // No host is started, so nothing listens on the chosen port and both commands fail in
            // the program.
            var program = ControllerTests.Run("MonitorAbsent", "zh-CN", SimulatedServer.Use("monitor-absent", Settings), FreePort().ToString());

            Assert.Equal(new[] { "打开监控失败,可能进程未关闭或者其他原因，请重试...", "打开注册失败,可能进程未关闭或者其他原因，请重试..." }, Values(program, "message"));
        }
    }
}
