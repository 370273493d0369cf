using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Embedded.Tests
{
    /// <summary>
    /// The controller program's asynchronous system search and device login, its hidden key
    /// sequences and the outside tools it starts by path (ControllerHost scenarios).
    /// </summary>
    public class AsyncSystemTests
    {
        private const string OneController =
            "<Com Name='COM3'><Sender SN='1001' ModuleID='4355' Password='abc'><ScanBoards Port='0' Count='1'/></Sender></Com>";

        [Fact]
        public void SearchListsTheSystemThatAnswersAndRegistersTheNetworkProxyWithIt()
        {
            // An asynchronous system on this machine: it answers the search packet with its name.
            using (var system = new UdpClient(new IPEndPoint(IPAddress.Loopback, 9966)))
            {
                system.Client.ReceiveTimeout = 60000;
                Task<string> heard = Task.Run(() =>
                {
                    IPEndPoint from = null;
                    byte[] search = system.Receive(ref from);
                    byte[] answer = Encoding.Unicode.GetBytes("Async system");
                    system.Send(answer, answer.Length, from);
                    return Encoding.Unicode.GetString(search);
                });

                var shown = ControllerTests.Run("AsyncSearch", "zh-CN", SimulatedServer.Use("async-search", OneController));

                Assert.True(heard.IsCompleted, "no search packet reached 127.0.0.1:9966");
                Assert.Equal(ControllerTests.Values(shown, "windowsName"), new[] { heard.Result });
                Assert.Equal(new[] { "127.0.0.1 checked" }, ControllerTests.Values(shown, "system"));
                Assert.Equal(new[] { "127.0.0.1" }, ControllerTests.Values(shown, "asySystemIP"));
                Assert.Equal(new[] { "LCTServerNetProxy registered True" }, ControllerTests.Values(shown, "proxy"));
                Assert.Equal(new[] { "127.0.0.1:9966" }, ControllerTests.Values(shown, "remoteAddr"));
                Assert.Equal(new[] { "已连接" }, ControllerTests.Values(shown, "connected"));
            }
        }

        [Fact]
        public void AsyncDeviceLoginRefusesAWrongPasswordAndLogsInWithTheDevicesOwn()
        {
            var shown = ControllerTests.Run("AsyncDeviceLogin", "zh-CN", SimulatedServer.Use("async-login", OneController), "wrong abc");

            Assert.Equal(new[] { "1001" }, ControllerTests.Values(shown, "devices"));
            Assert.Equal(new[] { "None" }, ControllerTests.Values(shown, "login wrong"));
            Assert.Equal(new[] { "OK" }, ControllerTests.Values(shown, "login abc"));
            Assert.Equal(new[] { "LogonConnecDevice" }, ControllerTests.Values(shown, "loginType"));
            Assert.Equal(new[] { "1001" }, ControllerTests.Values(shown, "selected"));
            Assert.Equal(new[] { "False" }, ControllerTests.Values(shown, "careRegistration"));
        }

        [Fact]
        public void HiddenKeySequencesOpenTheirDialogsOnlyAfterTheRightPassword()
        {
            string settings = SimulatedServer.Use("hidden-keys", OneController);

            var wrong = ControllerTests.Run("HiddenKeys", "zh-CN", settings, "000 writeedid selftest");

            Assert.Equal(new[] { "None" }, ControllerTests.Values(wrong, "login"));
            Assert.Empty(ControllerTests.Values(wrong, "opened"));
            Assert.Equal(new[] { "True" }, ControllerTests.Values(wrong, "selfTestButton"));

            var right = ControllerTests.Run("HiddenKeys", "zh-CN", settings, "right writeedix writeedid loadprogram distribute");

            Assert.Equal(new[] { "OK" }, ControllerTests.Values(right, "login"));
            Assert.Equal(new[] { "Form_WriteEDID", "LoadProgramsForm", "Frm_LoadProgram" }, ControllerTests.Values(right, "opened"));
            Assert.Equal(new[] { "False" }, ControllerTests.Values(right, "selfTestButton"));
        }

        [Fact]
        public void OutsideToolsThatAreMissingShowTheirMessages()
        {
            var shown = ControllerTests.Run("OutsideTools", "zh-CN", SimulatedServer.Use("outside-tools", OneController));

            Assert.Equal(new[] { "在系统目录下找不到计算器！" }, ControllerTests.Values(shown, "calculator"));
            Assert.Equal(new[] { "在程序路径下找不到测试工具！" }, ControllerTests.Values(shown, "testTool"));
            Assert.Equal(new[] { "在程序路径下找不到测试工具！" }, ControllerTests.Values(shown, "testToolButton"));
        }
    }
}
