/*
 * Runs the controller program in its ControllerHost scenarios through ControllerTests.Run, each
 * against a simulated server that SimulatedServer.Use builds from a key and an XML description.
 * The tests then check the named values the scenario showed. Extra scenario arguments go in as one
 * space-separated string. The expected texts are the program's zh-CN strings, because every run
 * asks for that culture.
 */
using Xunit;

namespace Embedded.Tests
{
    /// <summary>
    /// The controller program's asynchronous system search and device login, its hidden key
    /// sequences and the outside tools it starts by path (ControllerHost scenarios). They run
    /// alone: every running program binds its search socket to port 9966 of the same address, and
    /// the one bound last takes the answers.
    /// </summary>
    [Collection("search")]
    public class AsyncSystemTests
    {
        /// <summary>
        /// One COM port with sending card 1001 and device password 'abc', and one receiving card on
        /// port 0. The login tests expect 'abc' to succeed and 1001 to be listed and selected.
        /// </summary>
        private const string OneController =
            "<Com Name='COM3'><Sender SN='1001' ModuleID='4355' Password='abc'><ScanBoards Port='0' Count='1'/></Sender></Com>";

        [Fact]
        public void SearchListsTheSimulatedServersSystemAndRegistersTheNetworkProxyWithIt()
        {
            // The AsyncSystem element added to the one controller is what gives the search a
            // system to list and check.
            var shown = ControllerTests.Run("AsyncSearch", "zh-CN", SimulatedServer.Use("async-search", OneController + "<AsyncSystem Name='Async system'/>"));

            Assert.Equal(new[] { "127.0.0.2 checked" }, ControllerTests.Values(shown, "system"));
            Assert.Equal(new[] { "127.0.0.2" }, ControllerTests.Values(shown, "asySystemIP"));
            Assert.Equal(new[] { "LCTServerNetProxy registered True" }, ControllerTests.Values(shown, "proxy"));
            Assert.Equal(new[] { "127.0.0.2:9966" }, ControllerTests.Values(shown, "remoteAddr"));
            Assert.Equal(new[] { "已连接" }, ControllerTests.Values(shown, "connected"));
        }

        [Theory]
        [InlineData("synchronous", "LCTServerMessageProxyAsyncDevice")]
        [InlineData("asynchronous", "LCTServerNetProxy")]
        public void AsyncDeviceLoginRefusesAWrongPasswordAndLogsInWithTheDevicesOwn(string system, string proxy)
        {
            // The arguments are the system kind, then the wrong and the right password. Both
            // passwords come back in the "login wrong" and "login abc" value names.
            var shown = ControllerTests.Run("AsyncDeviceLogin", "zh-CN", SimulatedServer.Use("async-login-" + system, OneController), system + " wrong abc");

            Assert.Equal(new[] { proxy }, ControllerTests.Values(shown, "proxy"));
            Assert.Equal(new[] { "1001" }, ControllerTests.Values(shown, "devices"));
            Assert.Equal(new[] { "None" }, ControllerTests.Values(shown, "login wrong"));
            Assert.Equal(new[] { "OK" }, ControllerTests.Values(shown, "login abc"));
            Assert.Equal(new[] { "LogonConnecDevice" }, ControllerTests.Values(shown, "handled"));
            Assert.Equal(new[] { "LogonConnecDevice" }, ControllerTests.Values(shown, "loginType"));
            Assert.Equal(new[] { "1001" }, ControllerTests.Values(shown, "selected"));
            Assert.Equal(new[] { "False" }, ControllerTests.Values(shown, "careRegistration"));
        }

        [Fact]
        public void HiddenKeySequencesOpenTheirDialogsOnlyAfterTheRightPassword()
        {
            string settings = SimulatedServer.Use("hidden-keys", OneController);

            // "000" is refused, so no hidden sequence opens a dialog and the self-test button
            // stays as it was.
            var wrong = ControllerTests.Run("HiddenKeys", "zh-CN", settings, "000 writeedid selftest");

            Assert.Equal(new[] { "None" }, ControllerTests.Values(wrong, "login"));
            Assert.Empty(ControllerTests.Values(wrong, "opened"));
            Assert.Equal(new[] { "True" }, ControllerTests.Values(wrong, "selfTestButton"));

            // Only three dialogs are expected for the four key words that follow "right".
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

    /// <summary>
    /// Turning off parallel runs for this collection keeps these tests from running at the same
    /// time as the others.
    /// </summary>
    [CollectionDefinition("search", DisableParallelization = true)]
    public class SearchCollection
    {
    }
}
