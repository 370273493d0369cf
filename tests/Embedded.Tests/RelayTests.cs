/*
 * Runs the controller program's relay and light scenarios against a simulated server file and
 * compares what each scenario recorded, key by key, with the expected lists. Port and Controller
 * build the server's XML. Run and Values come from ControllerTests through the static import. Each
 * expected array is the list of values recorded under one key, in the order they were recorded.
 */
using Nova.LCT.GigabitSystem.Common;
using Xunit;
using static Embedded.Tests.ControllerTests;

namespace Embedded.Tests
{
    /// <summary>
    /// The KT8 relay dialogs (KT8RelaySwitch) from the controller program's tools menu (scenarios
    /// in ControllerHost's Scenarios.Relay.cs): what they write to the simulated cards is read
    /// back. A card's type is its ModuleID, the NSCardType member's number.
    /// </summary>
    public class RelayTests
    {
        /// <summary>
        /// Builds one Com element holding the given number of Sender elements. Each sender's SN is
        /// the port name followed by its index, and its ModuleID is the card type's number;
        /// Port("COM6", NSCardType.KT8Card, 2) gives senders COM60 and COM61.
        /// </summary>
        private static string Port(string name, NSCardType type, int senders = 1)
        {
            string xml = "<Com Name='" + name + "'>";
            for (int i = 0; i < senders; i++)
                xml += "<Sender SN='" + name + i + "' ModuleID='" + (int)type + "'/>";
            return xml + "</Com>";
        }

        /// <summary>
        /// The COM3 controller both tests share, with one sender and a count of 2 on its ScanBoards
        /// element; the threshold scenario expects this port.
        /// </summary>
        private const string Controller = "<Com Name='COM3'><Sender SN='1001' ModuleID='4355'><ScanBoards Port='0' Count='2'/></Sender></Com>";

        [Fact]
        public void RelayOfEachSendingCardIsReadClosedAndOpened()
        {
            // COM5 carries a card of another type, so only COM6 should be offered. The Register
            // preset gives COM6's second sender 01 at the relay address, so the two cards start in
            // different states.
            string file = SimulatedServer.Use("relay", Controller + Port("COM5", NSCardType.NovaStar_CVT) + Port("COM6", NSCardType.KT8Card, 2)
                + "<Register Com='COM6' Sender='1' Address='0x0220013A' Data='01'/>");

            var shown = Run("Relay", "zh-CN", file);

            Assert.Equal(new[] { "False" }, Values(shown, "relay item before login"));
            Assert.Equal(new[] { "True" }, Values(shown, "SenderRelayToolStripMenuItem"));
            Assert.Equal(new[] { "False" }, Values(shown, "LightToolStripMenuItem"));
            Assert.Equal(new[] { "COM6" }, Values(shown, "relay ports"));
            Assert.Equal(new[] { "发送卡1,发送卡2" }, Values(shown, "relay cards"));
            // The first card reads the state for register 00 and the second the state for 01; the
            // set values below flip each card, and the register then reads the opposite bytes.
            Assert.Equal(new[] { "断开", "闭合" }, Values(shown, "relay state"));
            Assert.Equal(new[] { "闭合", "断开" }, Values(shown, "relay set"));
            Assert.Equal(new[] { "01", "00" }, Values(shown, "relay register"));
            Assert.Equal(new[] { "闭合", "断开" }, Values(shown, "relay state again"));
            Assert.Equal(new[] { "设置失败" }, Values(shown, "message"));
        }

        [Fact]
        public void LightSwitchAndThresholdsAreWrittenAndReadBack()
        {
            // Neither port has a KT8 card, so the relay item is hidden and the light item shown;
            // only COM8's card is listed for the light switch, and it is recorded twice.
            string file = SimulatedServer.Use("light", Controller + Port("COM7", NSCardType.NS_H_CORRECT) + Port("COM8", NSCardType.RELAY_SWITCH));

            var shown = Run("LightAndThreshold", "zh-CN", file);

            Assert.Equal(new[] { "False" }, Values(shown, "SenderRelayToolStripMenuItem"));
            Assert.Equal(new[] { "True" }, Values(shown, "LightToolStripMenuItem"));
            Assert.Equal(new[] { "COM8", "COM8" }, Values(shown, "light ports"));
            Assert.Equal(new[] { "关闭", "开启" }, Values(shown, "light state"));
            Assert.Equal(new[] { "开启", "关闭" }, Values(shown, "light set"));
            Assert.Equal(new[] { "01", "00" }, Values(shown, "light register"));
            Assert.Equal(new[] { "COM3" }, Values(shown, "threshold port"));
            Assert.Equal(new[] { "操作成功", "操作成功", "操作失败" }, Values(shown, "message"));
            Assert.Equal(new[] { "300 500 1000" }, Values(shown, "thresholds"));
            // Each threshold is stored as two big-endian bytes: 300 is 01-2C, 500 is 01-F4 and
            // 1000 is 03-E8.
            Assert.Equal(new[] { "01-2C-01-F4-03-E8" }, Values(shown, "threshold register"));
        }
    }
}
