/*
 * Each test runs a named controller-program scenario through ControllerTests.Run, with a culture
 * and a settings file from SimulatedServer.Use. Some tests also pass a step string that drives the
 * scenario. Values then picks out what the scenario reported under one key, in the order it was
 * reported. The settings either reuse SimulatedServer.TwoControllers or describe ports, sending
 * cards, receiving cards and preset registers inline. The assertions compare whole arrays, so the
 * number and order of reported values must match as well as their text.
 */
using Xunit;
using static Embedded.Tests.ControllerTests;

namespace Embedded.Tests
{
    /// <summary>
    /// The controller program's debug page, device state settings, soft space test and network
    /// display test, opened from the main window against the simulated controller (scenarios in
    /// ControllerHost's Scenarios.Debug.cs); what they wrote is read back from the controller.
    /// </summary>
    public class DebugDialogTests
    {
        [Fact]
        public void DebugPageSendsChipConfigAndGainsToEveryReceivingCardOfThePort()
        {
            var shown = Run("DebugPage", "zh-CN", SimulatedServer.Use("debug", SimulatedServer.TwoControllers));

            // The chip byte is not fixed here; it is taken from the scenario's own report, so the
            // register checks below hold whatever chip the page chose.
            string chip = Values(shown, "chip")[0];
            Assert.Equal(new[] { "COM3" }, Values(shown, "port"));
            Assert.Equal(new[] { "发送成功！", "发送成功！" }, Values(shown, "message"));
            // chip, 0, FF, then red, green and blue low/high bytes from the bit boxes, red again
            Assert.Equal(new[] { chip + "-00-FF-81-00-00-02-04-00-81-00" }, Values(shown, "config register"));
            // The second register also starts with the chip byte, so both writes are checked as
            // going to the same chip.
            Assert.Equal(new[] { chip + "-00-FF-00-08-00-00-00-00-00-08" }, Values(shown, "second register"));
            // All zeros for the port that was not chosen: nothing reached its cards.
            Assert.Equal(new[] { "00-00-00-00-00-00-00-00-00-00-00" }, Values(shown, "other port"));
        }

        [Fact]
        public void DebugPageReportsACardThatDoesNotAnswerAndALostServer()
        {
            var shown = Run("DebugPageFaults", "zh-CN", SimulatedServer.Use("debugfaults", SimulatedServer.TwoControllers));

            // One message per fault, in order: first the card that gives no answer, then the lost
            // server.
            Assert.Equal(new[] { "发送失败！", "服务没有连接!" }, Values(shown, "message"));
        }

        [Fact]
        public void DeviceStateWritesTheChosenFunctionsToTheChosenPortsOnly()
        {
            // Both ports start with 01 at both register addresses, so any value other than 01
            // afterwards is a write. COM4's values show what was written. COM3's values check that
            // the write stayed on COM4.
            string file = SimulatedServer.Use("state", "<Com Name='COM3'><Sender SN='1001' ModuleID='4355'><ScanBoards Port='0' Count='2'/></Sender></Com>"
                + "<Com Name='COM4'><Sender SN='2001' ModuleID='4355'><ScanBoards Port='0' Count='1'/></Sender></Com>"
                + "<Register Com='COM3' Address='0x020001E9' Data='01'/><Register Com='COM3' Address='0x0200009C' Data='01'/>"
                + "<Register Com='COM4' Address='0x020001E9' Data='01'/><Register Com='COM4' Address='0x0200009C' Data='01'/>");

            var shown = Run("DeviceState", "zh-CN", file, "COM4/checkBox_AllFunction,radioButton_br");

            Assert.Equal(new[] { "成功" }, Values(shown, "message"));
            Assert.Equal(new[] { "00 00" }, Values(shown, "COM4 recovery"));
            Assert.Equal(new[] { "03" }, Values(shown, "COM4 switch"));
            Assert.Equal(new[] { "01 01" }, Values(shown, "COM3 recovery"));
            Assert.Equal(new[] { "00" }, Values(shown, "COM3 switch"));
        }

        [Fact]
        public void DeviceStateNeedsAFunctionAndAPortAndStopsAtThePortThatFails()
        {
            // COM3 has no receiving card to take the correction switch, so COM4 after it is not written
            string file = SimulatedServer.Use("statefaults", "<Com Name='COM3'><Sender SN='1001' ModuleID='4355'/></Com>"
                + "<Com Name='COM4'><Sender SN='2001' ModuleID='4355'><ScanBoards Port='0' Count='1'/></Sender></Com>"
                + "<Register Com='COM4' Device='1' Address='0x02000051' Data='01'/>");

            // The three messages below answer the three space-separated entries of the step
            // string, in order.
            var shown = Run("DeviceState", "zh-CN", file, "COM3/ /checkBox_Opreation COM3,COM4/");

            Assert.Equal(new[] { "没有选择功能", "没有选择通信口", "失败" }, Values(shown, "message"));
            // COM4 still holds the 01 preset at 0x02000051, which shows that the failure on COM3
            // stopped the run before COM4.
            Assert.Equal(new[] { "01" }, Values(shown, "COM4 switch"));
        }

        [Fact]
        public void SoftSpaceWrittenFromOneWindowIsReadBackInTheNext()
        {
            // Add, update and write are pressed in one window. The fourth message and the file
            // line come from reading in the next window.
            var shown = Run("SoftSpace", "zh-CN", SimulatedServer.Use("softspace", SimulatedServer.TwoControllers), "btn_add,btn_update,btn_WriteSoftSpace");

            Assert.Equal(new[] { "添加成功", "更新成功", "写入成功", "读取成功" }, Values(shown, "message"));
            // the updated file: 2048 bytes of i * 2
            Assert.Equal(new[] { "文件2 1001 2048 2" }, Values(shown, "file"));
        }

        [Fact]
        public void SoftSpaceReportsAnUnknownFileAndADamagedSpace()
        {
            string file = SimulatedServer.Use("softspacefaults", "<Com Name='COM3'><Sender SN='1001' ModuleID='4355'/></Com>"
                + "<Register Com='COM3' Address='0x07030000' Data='05 00 00 00 FF FF FF FF FF'/>");

            // Only update is pressed, on a file the space does not know. The header preset at
            // 0x07030000 makes the later read fail, so no file line is reported.
            var shown = Run("SoftSpace", "zh-CN", file, "btn_update");

            Assert.Equal(new[] { "更新失败", "读取失败" }, Values(shown, "message"));
            Assert.Empty(Values(shown, "file"));
        }

        [Fact]
        public void NetworkDisplayTestGetsTheProxyRegisteredAtTheConfiguredAddress()
        {
            var shown = Run("NetDisplayTest", "zh-CN", SimulatedServer.Use("net", SimulatedServer.TwoControllers));

            Assert.Equal(new[] { "LCTServerNetProxy" }, Values(shown, "proxy"));
            Assert.Equal(new[] { "127.0.0.1:9966" }, Values(shown, "address"));
            Assert.Equal(new[] { "已连接" }, Values(shown, "connected"));
            Assert.Equal(new[] { "连接到底层服务,服务版本:test" }, Values(shown, "net status"));
            Assert.Equal(new[] { "2" }, Values(shown, "net controllers"));
            Assert.Equal(new[] { "Controller: none|Network server: given" }, Values(shown, "display test"));
            // True means the display test was handed the same server object that the proxy checks
            // reported.
            Assert.Equal(new[] { "True" }, Values(shown, "same server"));
        }

        [Fact]
        public void NetworkSystemWithoutItsServerShowsNotConnected()
        {
            // The "stopped" step runs the network system without its server, so both the state and
            // the status report that no server is connected.
            var shown = Run("NetDisplayTest", "zh-CN", SimulatedServer.Use("netfaults", SimulatedServer.TwoControllers), "stopped");

            Assert.Equal(new[] { "未连接" }, Values(shown, "connected"));
            Assert.Equal(new[] { "未连接到底层服务，请打开服务！" }, Values(shown, "net status"));
        }
    }
}
