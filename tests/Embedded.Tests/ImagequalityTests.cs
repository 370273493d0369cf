using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Nova.LCT.GigabitSystem.HWConfigAccessor;
using Xunit;
using static Embedded.Tests.ControllerTests;

namespace Embedded.Tests
{
    /// <summary>
    /// The image-quality engine (ImagequalityEngine) opened from the controller program's toolbar
    /// against a simulated screen of two receiving cards (scenarios in ControllerHost's
    /// Scenarios.Imagequality.cs).
    /// </summary>
    public class ImagequalityTests
    {
        /// <summary>The functions of cards that take the newer engine (gamma modes, fine gray, 22 bit).</summary>
        private static readonly ScannerFunctionListEnum[] Newer = { ScannerFunctionListEnum.GammaParam, ScannerFunctionListEnum.Func_Support_LS9935T,
            ScannerFunctionListEnum.MultiSectionGray, ScannerFunctionListEnum.ComprehensiveStandard, ScannerFunctionListEnum.COLORMANAGE, ScannerFunctionListEnum.FINE_GRAYLEVEL };

        private static string Register(byte device, ushort index, uint address, byte[] data)
        {
            return string.Format("<Register Com='COM3' Device='{0}' Sender='0' Port='0' Index='{1}' Address='0x{2:X8}' Data='{3}'/>",
                device, index, address, BitConverter.ToString(data).Replace("-", " "));
        }

        private static void Point(byte[] block, int at, double x, double y, int lum)
        {
            ColorManageConvert.CovertDoubleToBtye(x).CopyTo(block, at);
            ColorManageConvert.CovertDoubleToBtye(y).CopyTo(block, at + 2);
            block[at + 4] = (byte)lum;
            block[at + 5] = (byte)(lum >> 8);
        }

        /// <summary>
        /// The colour-management space as the quality tool leaves it: gamut and fine gray measured
        /// (bytes 0, 1), the LED primaries and white, BT.709 as the last gamut chosen.
        /// </summary>
        private static byte[] Measured()
        {
            var space = new byte[AddressMapping.ColorManageCoefOccupancy];
            space[0] = 5;
            space[1] = 5;
            Point(space, 16, 0.69, 0.30, 250);
            Point(space, 24, 0.17, 0.72, 650);
            Point(space, 32, 0.14, 0.05, 100);
            Point(space, 40, 0.30, 0.32, 1000);
            Encoding.UTF8.GetBytes("BT.709").CopyTo(space, 48);
            return space;
        }

        /// <summary>
        /// The space as the older quality tool leaves it: the gamut tags it offers (bytes 192, 226..),
        /// fine gray and colour management measured (193, 194), the LED colours in thousandths (202..).
        /// </summary>
        private static byte[] OlderMeasured(params byte[] tags)
        {
            var space = new byte[AddressMapping.ColorManageCoefOccupancy];
            space[192] = (byte)tags.Length;
            space[193] = 1;
            space[194] = 1;
            tags.CopyTo(space, 226);
            int[] colours = { 250, 690, 300, 650, 170, 720, 100, 140, 50, 1000, 300, 320 };
            for (int i = 0; i < colours.Length; i++)
                BitConverter.GetBytes((ushort)colours[i]).CopyTo(space, 202 + 2 * i);
            return space;
        }

        /// <summary>
        /// COM3, sending card 0, port 0: one screen of two 128 x 64 receiving cards (ICND2153, 12-bit
        /// gray, brightness 100, gamma 2.8) with the given functions, parameter bytes (offset, value) and colour-management space.
        /// </summary>
        private static string Settings(string name, ScannerFunctionListEnum[] functions, byte[] space, params int[] parameterBytes)
        {
            var screen = new StandardLEDDisplayInfo();
            screen.SetScreenSbColsAndRows(2, 1);
            screen[0, 0] = new ScanBoardRegionInfo { SenderIndex = 0, PortIndex = 0, ConnectIndex = 0, Width = 128, Height = 64 };
            screen[1, 0] = new ScanBoardRegionInfo { SenderIndex = 0, PortIndex = 0, ConnectIndex = 1, X = 128, Width = 128, Height = 64, ColIndexInScreen = 1 };
            byte[] screens = SoftWareSpaceAnalyser.DviScreenInfoToArray(new GraphicsDVIPortInfo { GraphicsWidth = 1920, GraphicsHeight = 1080, DviPortCols = 1, DviPortRows = 1 },
                1, new List<ILEDDisplayInfo> { screen });
            string settings = "<Com Name='COM3'><Sender SN='1001' ModuleID='4355'><ScanBoards Port='0' Count='2'/></Sender></Com>"
                + Register(0, 0, AddressMapping.Sender_ScreenConfigSpaceAddr, BitConverter.GetBytes(screens.Length).Concat(screens).ToArray());

            var card = new ScanBoardProperty { Width = 128, Height = 64, Brightness = 100, GammaValue = 28, GrayDepth = 16 };
            card.StandardLedModuleProp.DriverChipType = ChipType.ICND2153;
            byte[] parameters = card.ToArray();
            parameters[ScanBoardProperty.OffsetCardGrayDepth] = 12;
            parameters[ScanBoardProperty.OffsetGammaType] = 0x50;
            for (int i = 0; i + 1 < parameterBytes.Length; i += 2)
                parameters[parameterBytes[i]] = (byte)parameterBytes[i + 1];
            for (ushort i = 0; i < 2; i++)
            {
                settings += Register(1, i, AddressMapping.ScannerFunctionListAddr, ScannerFunctionManagmentAccessor.Encode(functions))
                    + Register(1, i, AddressMapping.ScanBdParamAddr, parameters)
                    + Register(1, i, AddressMapping.ColorManageCoefAddr, space);
            }
            return SimulatedServer.Use(name, settings);
        }

        [Fact]
        public void EngineReadsTheScreenWritesWhatIsChosenAndReadsItBackWhenOpenedAgain()
        {
            var shown = Run("Imagequality", "zh-CN", Settings("imagequality", Newer, Measured()));

            Assert.Equal(new[] { "COM3", "COM3" }, Values(shown, "ports"));
            Assert.Equal(new[] { "显示屏 1", "显示屏 1" }, Values(shown, "screens"));
            Assert.Equal(new[] { "Ver2", "Ver2" }, Values(shown, "panel"));
            Assert.Equal("原始色域,BT.709,DCI-P3,BT.2020", Values(shown, "gamuts")[0]);
            // the card shows its own gamut; its white (0.30, 0.32) is about 7350 K
            Assert.Equal(new[] { "原始色域", "DCI-P3" }, Values(shown, "gamut"));
            Assert.Equal(new[] { "7353", "5000" }, Values(shown, "temperature"));
            // DCI-P3 turns the colour matrix on at every card and names the gamut in their space
            Assert.Equal(new[] { "04 04" }, Values(shown, "matrix"));
            Assert.Equal(new[] { "DCI-P3", "DCI-P3" }, Values(shown, "cardGamut"));
            // 5000 K puts the target white on the daylight locus (D50)
            Assert.Equal("0.346,0.359", Values(shown, "cardWhite")[1]);
            Assert.Equal(new[] { "65" }, Values(shown, "xbitSwitch"));
            Assert.Equal(new[] { "51", "52" }, Values(shown, "gammaType"));
            Assert.Equal(new[] { "True" }, Values(shown, "grayPriorityTable"));
            Assert.Equal(new[] { "03" }, Values(shown, "fineGraySwitch"));
            // opened again, the engine shows what the cards kept
            Assert.Equal(new[] { "False", "True" }, Values(shown, "fineGray"));
            Assert.Equal(new[] { "False", "True" }, Values(shown, "xbit"));
            Assert.Equal(new[] { "0", "2" }, Values(shown, "gammaMode"));
        }

        [Fact]
        public void EngineWorksOnTheScreenAConfigurationFileWrote()
        {
            string settings = SysConfigTests.TwoSenders;
            for (ushort i = 0; i < 2; i++)
                settings += Register(1, i, AddressMapping.ScannerFunctionListAddr, ScannerFunctionManagmentAccessor.Encode(Newer)) + Register(1, i, AddressMapping.ColorManageCoefAddr, Measured());

            var shown = Run("ImagequalityConfigured", "zh-CN", SimulatedServer.Use("imagequality-configured", settings),
                "\"" + SysConfigTests.WriteScfg("imagequality-configured", 1) + "\"");

            Assert.Equal(new[] { "Success" }, Values(shown, "result"));
            // the card's gray depth (16 bits) where the engine reads it
            Assert.Equal(new[] { "10" }, Values(shown, "grayDepth"));
            Assert.Empty(Values(shown, "message"));
            Assert.Equal(new[] { "原始色域", "DCI-P3" }, Values(shown, "gamut"));
            Assert.Equal(new[] { "7353", "5000" }, Values(shown, "temperature"));
            Assert.Equal(new[] { "False", "True" }, Values(shown, "fineGray"));
            Assert.Equal(new[] { "False", "True" }, Values(shown, "xbit"));
            Assert.Equal(new[] { "0", "2" }, Values(shown, "gammaMode"));
        }

        [Fact]
        public void QualityToolCommandsAreAnsweredOverTcpAndLoggedAndClosingEndsTheServerQuietly()
        {
            string log = Path.Combine(SimulatedServer.Folder, "imagequality.log");
            File.Delete(log);

            var shown = Run("ImagequalityCommands", "zh-CN", Settings("imagequality-tcp", Newer, Measured()), "\"" + log + "\"");

            Assert.Equal(new[] { "127.0.0.1" }, Values(shown, "address"));
            Assert.Equal("{\"cmd\": 24,\"error\": 0,\"data\":{\"name\":\"BT.709\",\"rLxy\":{\"lum\":21.26,\"cx\":0.64,\"cy\":0.33},\"gLxy\":{\"lum\":71.52,\"cx\":0.3,\"cy\":0.6},"
                + "\"bLxy\":{\"lum\":7.22,\"cx\":0.15,\"cy\":0.06},\"wLxy\":{\"lum\":100,\"cx\":0.3127,\"cy\":0.329}}}", Values(shown, "getGamut")[0]);
            // a gamut the tool sets is shown on the cards and is the one it gets next
            Assert.Equal(new[] { "{\"cmd\": 23,\"error\": 0}" }, Values(shown, "setGamut"));
            Assert.Equal(new[] { "Tool" }, Values(shown, "cardGamut"));
            Assert.Equal(new[] { "0.313,0.329" }, Values(shown, "cardWhite"));
            Assert.StartsWith("{\"cmd\": 24,\"error\": 0,\"data\":{\"name\":\"Tool\",\"rLxy\":{\"lum\":25,\"cx\":0.67,", Values(shown, "getGamut")[1]);
            // measuring the colours runs the cards at full brightness and gamma 1.0, then gives them back theirs
            Assert.Equal(new[] { "{\"cmd\": 3,\"error\": 0}" }, Values(shown, "ready"));
            Assert.Equal(new[] { "{\"cmd\":4,\"error\": 0}" }, Values(shown, "done"));
            Assert.Equal(new[] { "FF 0A", "64 1C" }, Values(shown, "brightness"));
            // a test picture written to the cards, a message that is no JSON goes unanswered, an unknown command fails
            Assert.Equal(new[] { "{\"cmd\": 8,\"error\": 0}" }, Values(shown, "picture"));
            Assert.Equal(new[] { "0A-14-1E" }, Values(shown, "pictureColour"));
            Assert.Equal(new[] { "{\"cmd\": 200,\"error\": 1}" }, Values(shown, "unknown"));
            // a long message comes in several parts; an upload of a file that is not there fails
            Assert.Equal(new[] { "{\"cmd\": 29,\"error\": 1}" }, Values(shown, "coefUpload"));
            Assert.Equal(new[] { "{\"cmd\": 12,\"error\": 0}" }, Values(shown, "fineGray"));
            Assert.Equal(new[] { "03" }, Values(shown, "fineGraySwitch"));
            // what the commands did is logged; the log is saved, then cleared
            string[] logged = Values(shown, "log");
            Assert.Equal("0", logged[1]);
            Assert.Equal(int.Parse(logged[0]), File.ReadAllLines(log).Length);
            Assert.Contains(File.ReadAllLines(log), l => l.EndsWith("色域打图RGB(10,20,30)"));
            Assert.Equal(new[] { "False" }, Values(shown, "listening"));
            Assert.Equal(new[] { "" }, Values(shown, "printed"));
        }

        [Fact]
        public void OlderCardsShowTheirGamutTagsAndKeepTheChosenGamutAndSwitches()
        {
            var older = new[] { ScannerFunctionListEnum.ImageQuality, ScannerFunctionListEnum.Func_Support_LS9935T };
            // the colour matrix is on (0x130) with DCI-P3 (tag 3 at 487)
            var shown = Run("ImagequalityOlder", "zh-CN", Settings("imagequality-older", older, OlderMeasured(1, 3), ScanBoardProperty.OffsetColorMatrixSwitch, 4,
                ScanBoardProperty.OffsetColorGamutTag, 3));

            Assert.Equal(new[] { "Ver1", "Ver1" }, Values(shown, "panel"));
            Assert.Equal(new[] { "原始色域,BT.709,DCI-P3", "原始色域,BT.709,DCI-P3" }, Values(shown, "gamuts"));
            Assert.Equal(new[] { "DCI-P3", "BT.709" }, Values(shown, "gamut"));
            Assert.Equal(new[] { "04" }, Values(shown, "matrix"));
            Assert.Equal(new[] { "01" }, Values(shown, "gamutTag"));
            Assert.Equal(new[] { "65" }, Values(shown, "xbitSwitch"));
            Assert.Equal(new[] { "03" }, Values(shown, "fineGraySwitch"));
            Assert.Equal(new[] { "False", "True" }, Values(shown, "fineGray"));
            Assert.Equal(new[] { "False", "True" }, Values(shown, "xbit"));
        }

        [Fact]
        public void EngineRefusesCardsWithoutItsFunctionsOrWithoutParameters()
        {
            var unsupported = Run("ImagequalityRefused", "zh-CN", Settings("imagequality-unsupported", new[] { ScannerFunctionListEnum.Func_Support_LS9935T }, Measured()));
            // a gray depth below 9 bits: the card's parameters were never sent
            var unsent = Run("ImagequalityRefused", "zh-CN", Settings("imagequality-unsent", Newer, Measured(), ScanBoardProperty.OffsetCardGrayDepth, 0));

            Assert.Equal(new[] { "当前屏不支持设置画质引擎" }, Values(unsupported, "message"));
            Assert.Equal(new[] { "False" }, Values(unsupported, "canStart"));
            Assert.Equal(new[] { "请重新下发接收卡参数，才能继续" }, Values(unsent, "message"));
            Assert.Equal(new[] { "False" }, Values(unsent, "canStart"));
        }
    }
}
