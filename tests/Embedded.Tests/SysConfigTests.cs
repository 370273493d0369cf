using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Xunit;

namespace Embedded.Tests
{
    /// <summary>
    /// The pre-delivery screen configuration (FrmSysConfigMode) and the options dialog (Form_option)
    /// of the controller program, driven from the main window in ControllerHost against the
    /// simulated controller; the host reads back what reached the cards.
    /// </summary>
    public class SysConfigTests
    {
        /// <summary>COM3: two sending cards; the first drives two receiving cards on port 0 and one on port 1.</summary>
        internal const string TwoSenders =
            "<Com Name='COM3'><Sender SN='1001' ModuleID='4355'><ScanBoards Port='0' Count='2'/><ScanBoards Port='1' Count='1'/></Sender>" +
            "<Sender SN='1002' ModuleID='4355'><ScanBoards Port='0' Count='1'/></Sender></Com>";

        /// <summary>A settings line that stores bytes in a card's register.</summary>
        private static string Register(byte device, byte sender, byte port, ushort index, uint address, byte[] data)
        {
            return string.Format("<Register Com='COM3' Device='{0}' Sender='{1}' Port='{2}' Index='{3}' Address='0x{4:X8}' Data='{5}'/>",
                device, sender, port, index, address, BitConverter.ToString(data).Replace("-", " "));
        }

        /// <summary>A software-space block of sending card 0 as the accessors keep it: its 4-byte length, then the bytes.</summary>
        private static string SoftwareSpace(uint address, byte[] payload)
        {
            return Register(0, 0, 0, 0, address, BitConverter.GetBytes(payload.Length).Concat(payload).ToArray());
        }

        private static string RecordTime(byte sender, byte port, ushort index, int minutes)
        {
            return Register(1, sender, port, index, AddressMapping.Scanner_RecordTimeAddr, BitConverter.GetBytes(minutes));
        }

        /// <summary>A screen of two 128 x 64 receiving cards on sending card 0, port 0, at the given offset.</summary>
        private static StandardLEDDisplayInfo Screen(ushort x, ushort y)
        {
            var screen = new StandardLEDDisplayInfo { X = x, Y = y };
            screen.SetScreenSbColsAndRows(2, 1);
            screen[0, 0] = new ScanBoardRegionInfo { SenderIndex = 0, PortIndex = 0, ConnectIndex = 0, X = 0, Y = 0, Width = 128, Height = 64 };
            screen[1, 0] = new ScanBoardRegionInfo { SenderIndex = 0, PortIndex = 0, ConnectIndex = 1, X = 128, Y = 0, Width = 128, Height = 64, ColIndexInScreen = 1 };
            return screen;
        }

        /// <summary>
        /// COM3 as delivered: screen 1 on sending card 0 port 0 and screen 2 on its port 1 in the
        /// screen configuration block, port 0 backed up by sending card 1 port 0.
        /// </summary>
        internal static string DeliveredScreens()
        {
            var screen2 = new StandardLEDDisplayInfo();
            screen2.SetScreenSbColsAndRows(1, 1);
            screen2[0, 0] = new ScanBoardRegionInfo { SenderIndex = 0, PortIndex = 1, ConnectIndex = 0, Width = 128, Height = 64 };
            byte[] screens = SoftWareSpaceAnalyser.DviScreenInfoToArray(new GraphicsDVIPortInfo { GraphicsWidth = 1920, GraphicsHeight = 1080, DviPortCols = 1, DviPortRows = 1 },
                2, new List<ILEDDisplayInfo> { Screen(0, 0), screen2 });
            return SoftwareSpace(AddressMapping.Sender_ScreenConfigSpaceAddr, screens) + SoftwareSpace(AddressMapping.Sender_ReduInfoSpaceAddr, new byte[] { 1, 0, 0, 1, 0 });
        }

        /// <summary>Writes a system configuration file as the maker's tools save it; its backup pair uses the given slave sending card.</summary>
        internal static string WriteScfg(string name, byte slaveSender, int screenBytes = int.MaxValue)
        {
            var scanBoard = new ScanBoardProperty { Width = 128, Height = 64, Brightness = 200, GammaValue = 28 };
            scanBoard.StandardLedModuleProp.DriverChipType = ChipType.ICND2153;
            new byte[] { 1, 2, 3, 4 }.CopyTo(scanBoard.RedGammaTable, 0);
            var config = new SystemParameterConfig
            {
                SacnBdProp = scanBoard,
                ReduInfoList = new List<SenderRedundancyInfo> { new SenderRedundancyInfo(0, 0, slaveSender, 0) },
                ScreenCfgInfo = SoftWareSpaceAnalyser.DviScreenInfoToArray(new GraphicsDVIPortInfo { GraphicsWidth = 1920, GraphicsHeight = 1080, DviPortCols = 1, DviPortRows = 1 },
                    2, new List<ILEDDisplayInfo> { Screen(16, 8) }),
                CaptureScreenFrame = 60,
                // per sending card: its index, then five sync and total-data bytes
                SyncVideoData = new byte[] { 0, 1, 2, 3, 4, 5, 1, 0x11, 0x12, 0x13, 0x14, 0x15 }
            };
            config.ScreenCfgInfo = config.ScreenCfgInfo.Take(screenBytes).ToArray();
            Directory.CreateDirectory(SimulatedServer.Folder);
            string file = Path.Combine(SimulatedServer.Folder, name + ".scfg");
            using (var stream = File.Create(file))
                new XmlSerializer(typeof(SystemParameterConfig)).Serialize(stream, config);
            return file;
        }

        [Fact]
        public void ScreenConfigurationFileIsWrittenToTheControllerAndSavedToFlash()
        {
            string scfg = WriteScfg("sysconfig", 1);
            // the first sending card's output ports start as slaves
            string settings = TwoSenders + Register(0, 0, 0, 0, AddressMapping.Sender_MasterSlaveAddr, new byte[] { 0x80, 0x80, 0x80, 0x80 });

            string settingsFile = SimulatedServer.Use("sysconfig", settings);
            var shown = ControllerTests.Run("SysConfigFile", "zh-CN", settingsFile, "\"" + scfg + "\"");

            Assert.Equal(new[] { scfg }, ControllerTests.Values(shown, "file"));
            Assert.Equal(new[] { "Success" }, ControllerTests.Values(shown, "result"));
            Assert.Empty(ControllerTests.Values(shown, "message"));
            // the main window takes the file's screens, backup pairs and receiving-card settings
            Assert.Equal(new[] { "256x64/2" }, ControllerTests.Values(shown, "mainScreens"));
            Assert.Equal(new[] { "0.0>1.0" }, ControllerTests.Values(shown, "mainRedundancy"));
            Assert.Equal(new[] { "128x64/200" }, ControllerTests.Values(shown, "mainScanBoard"));
            Assert.Equal(new[] { "COM3/False/True/True" }, ControllerTests.Values(shown, "screenConfig"));
            // the screen configuration window reports the new screens to the main window
            Assert.Equal(new[] { "False" }, ControllerTests.Values(shown, "noScreenPanel"));
            Assert.Equal(new[] { "屏1" }, ControllerTests.Values(shown, "optionScreens"));
            // every receiving card got the parameters (driver function from the PWM chip) and the gamma table
            foreach (string card in new[] { "0.0", "0.1", "1.0" })
            {
                Assert.Equal(new[] { "128x64/200/ICND2153/1" }, ControllerTests.Values(shown, "scanBoard " + card));
                Assert.Equal(new[] { "01 02 03 04" }, ControllerTests.Values(shown, "gamma " + card));
            }
            Assert.Equal(new[] { "00 00 00 00" }, ControllerTests.Values(shown, "masterFlags"));
            // controllers keep a 3840 x 1920 source; the screen at 16, 8 reaches 272 x 72
            Assert.Equal(new[] { "00 0F 80 07" }, ControllerTests.Values(shown, "sourceSize"));
            Assert.Equal(new[] { "10 01 48 00" }, ControllerTests.Values(shown, "enclosing"));
            Assert.Equal(new[] { "3840x1920 256x64/2" }, ControllerTests.Values(shown, "screens"));
            Assert.Equal(new[] { "0.0>1.0" }, ControllerTests.Values(shown, "redundancy"));
            Assert.Equal(new[] { "01 00 00 01 00 00 00 00 00" }, ControllerTests.Values(shown, "backupPairs"));
            Assert.Equal(new[] { "01 02 03 04 05" }, ControllerTests.Values(shown, "sync 0"));
            Assert.Equal(new[] { "11 12 13 14 15" }, ControllerTests.Values(shown, "sync 1"));
            Assert.Equal(new[] { "01" }, ControllerTests.Values(shown, "savedSender"));
            Assert.Equal(new[] { "01" }, ControllerTests.Values(shown, "savedDistribute"));
            Assert.Equal(new[] { "01" }, ControllerTests.Values(shown, "savedFlash"));
            Assert.Equal(new[] { "128x64/200" }, ControllerTests.Values(shown, "pageConfig"));

            // the controller kept what was saved to its flash; a new start reads the screen back
            Assert.Equal(new[] { "屏1", "屏1" }, ControllerTests.Values(ControllerTests.Run("OptionScreens", "zh-CN", settingsFile), "optionScreens"));
        }

        [Fact]
        public void ScreenConfigurationRefusesFilesThatDoNotLoadOrDoNotFitThePort()
        {
            string broken = Path.Combine(SimulatedServer.Folder, "sysconfig-broken.scfg");
            Directory.CreateDirectory(SimulatedServer.Folder);
            File.WriteAllText(broken, "<SystemParameterConfig><SacnBdProp>");
            // a backup pair on a third sending card, which COM3 does not have
            string foreign = WriteScfg("sysconfig-foreign", 2);
            // screen bytes cut off inside the first screen
            string truncated = WriteScfg("sysconfig-truncated", 1, 12);
            // a good file, loaded before the user switches to another port
            string good = WriteScfg("sysconfig-good", 1);

            string settings = TwoSenders + "<Com Name='COM4'><Sender SN='2001' ModuleID='4355'><ScanBoards Port='0' Count='1'/></Sender></Com>";

            var shown = ControllerTests.Run("SysConfigBadFiles", "zh-CN", SimulatedServer.Use("sysconfig-bad", settings), "\"" + broken + "\" \"" + foreign + "\" \"" + truncated + "\" \"" + good + "\"");

            // with two controllers the user has to choose one first
            Assert.Equal(new[] { ",COM3,COM4" }, ControllerTests.Values(shown, "ports"));
            Assert.Equal(new[] { "", "", "", good, "" }, ControllerTests.Values(shown, "file"));
            Assert.Equal(new[] { "请选择当前操作通信口！", "系统配置文件错误，请重新选择系统配置文件!", "系统配置文件错误，请重新选择系统配置文件!",
                "系统配置文件错误，请重新选择系统配置文件!", "请选择系统配置文件！" },
                ControllerTests.Values(shown, "message"));
            Assert.Equal(new[] { "True" }, ControllerTests.Values(shown, "stillOpen"));
            Assert.Equal(new[] { "Cancel" }, ControllerTests.Values(shown, "dialogResult"));
            Assert.StartsWith("0x0/0/", ControllerTests.Values(shown, "scanBoard 0.0").Single());
            Assert.Equal(new[] { "00 00 00 00" }, ControllerTests.Values(shown, "gamma 0.0"));
            Assert.Equal(new[] { "00 00 00 00" }, ControllerTests.Values(shown, "sourceSize"));
            Assert.Equal(new[] { "0x0 " }, ControllerTests.Values(shown, "screens"));
        }

        [Fact]
        public void ScreenConfigurationStopsWhenTheReceivingCardsDoNotAnswer()
        {
            string scfg = WriteScfg("sysconfig-nocards", 1);

            var shown = ControllerTests.Run("SysConfigFile", "zh-CN",
                SimulatedServer.Use("sysconfig-nocards", "<Com Name='COM3'><Sender SN='1001' ModuleID='4355'/><Sender SN='1002' ModuleID='4355'/></Com>"), "\"" + scfg + "\"");

            Assert.Equal(new[] { "ScanBdInfoError" }, ControllerTests.Values(shown, "result"));
            Assert.Equal(new[] { "none" }, ControllerTests.Values(shown, "scanBoard 0.0"));
            // nothing after the receiving cards was sent, and the main window kept what it had
            Assert.Equal(new[] { "00 00 00 00" }, ControllerTests.Values(shown, "sourceSize"));
            Assert.Equal(new[] { "0x0 " }, ControllerTests.Values(shown, "screens"));
            Assert.Equal(new[] { "00" }, ControllerTests.Values(shown, "savedSender"));
            Assert.Equal(new[] { "none" }, ControllerTests.Values(shown, "pageConfig"));
            Assert.Equal(new[] { "" }, ControllerTests.Values(shown, "mainScreens"));
            Assert.Equal(new[] { "COM3/False/False/False" }, ControllerTests.Values(shown, "screenConfig"));
        }

        [Fact]
        public void ScreenConfigurationByHandHandsThePortToTheScreenConfigurationWindows()
        {
            // the version records of the first receiving card
            string settings = TwoSenders + Register(1, 0, 0, 0, AddressMapping.Scanner_MCUVersionInfoAddr, new byte[] { 1, 2, 3, 4 })
                + Register(1, 0, 0, 0, AddressMapping.Scanner_FPGAVersionInfoAddr, new byte[] { 5, 6, 7, 8 });

            var shown = ControllerTests.Run("SysConfigManual", "zh-CN", SimulatedServer.Use("sysconfig-manual", settings));

            Assert.Equal(new[] { "显示屏配置", "一键配置" }, ControllerTests.Values(shown, "title"));
            Assert.Equal(new[] { "No", "No" }, ControllerTests.Values(shown, "dialogResult"));
            Assert.Equal(new[] { "False" }, ControllerTests.Values(shown, "choiceShown"));
            Assert.Equal(new[] { "COM3/True/True/1.2.3.4,5.6.7.8", "False" }, ControllerTests.Values(shown, "screenConfig"));
            Assert.Equal(new[] { "COM3/True/1.2.3.4,5.6.7.8" }, ControllerTests.Values(shown, "quickConfig"));
        }

        [Fact]
        public void OptionsShowAndResetTheReceivingCardRecordTime()
        {
            string settings = TwoSenders + DeliveredScreens()
                + RecordTime(0, 0, 0, 1500) + RecordTime(0, 0, 1, 1501) + RecordTime(0, 1, 0, 90) + RecordTime(1, 0, 0, 1500);

            var shown = ControllerTests.Run("OptionRecordTime", "zh-CN", SimulatedServer.Use("sysconfig-option", settings));

            Assert.Equal(new[] { "屏1,屏2" }, ControllerTests.Values(shown, "screens"));
            Assert.Equal(new[] { "1 天   1 小时   0 分钟", "0 天   0 小时   0 分钟" }, ControllerTests.Values(shown, "recordTime 屏1"));
            Assert.Equal(new[] { "0 天   1 小时   30 分钟" }, ControllerTests.Values(shown, "recordTime 屏2"));
            Assert.Equal(new[] { " 0 天   0 小时   0 分钟" }, ControllerTests.Values(shown, "afterReset 屏1"));
            // the reset reaches every card on screen 1's port and on its backup port, and no other
            Assert.Equal(new[] { "00 00 00 00" }, ControllerTests.Values(shown, "register 0.0.0"));
            Assert.Equal(new[] { "00 00 00 00" }, ControllerTests.Values(shown, "register 0.0.1"));
            Assert.Equal(new[] { "00 00 00 00" }, ControllerTests.Values(shown, "register 1.0.0"));
            Assert.Equal(new[] { "5A 00 00 00" }, ControllerTests.Values(shown, "register 0.1.0"));
        }

        [Fact]
        public void OptionsReadTheBackupPortWhenTheReceivingCardsDoNotAnswer()
        {
            // sending card 0 has no receiving cards; its port 0 is backed up by sending card 1
            string settings = "<Com Name='COM3'><Sender SN='1001' ModuleID='4355'/><Sender SN='1002' ModuleID='4355'><ScanBoards Port='0' Count='1'/></Sender></Com>"
                + DeliveredScreens() + RecordTime(1, 0, 0, 60);

            var shown = ControllerTests.Run("OptionRecordTime", "zh-CN", SimulatedServer.Use("sysconfig-option-nocards", settings));

            Assert.Equal(new[] { "0 天   1 小时   0 分钟", "0 天   0 小时   0 分钟" }, ControllerTests.Values(shown, "recordTime 屏1"));
            Assert.Equal(new[] { "未知" }, ControllerTests.Values(shown, "recordTime 屏2"));
            Assert.Equal(new[] { " 0 天   0 小时   0 分钟" }, ControllerTests.Values(shown, "afterReset 屏1"));
            Assert.Equal(new[] { "00 00 00 00" }, ControllerTests.Values(shown, "register 1.0.0"));
            Assert.Equal(new[] { "none" }, ControllerTests.Values(shown, "register 0.0.0"));
        }
    }
}
