using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nova.Database.CoefsAccessor;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Xunit;
using static Embedded.Tests.ControllerTests;

namespace Embedded.Tests
{
    /// <summary>
    /// The lightspot correction tool (LightspotCorrectionTool), opened from the controller
    /// program's menu in ControllerHost (Scenarios.Lightspot.cs) on a screen of two 32 x 16
    /// receiving cards; the coefficient databases are made with the tool's own database save.
    /// </summary>
    public class LightspotTests
    {
        private const int Cols = 64, Rows = 16;

        private static string Register(byte device, ushort index, uint address, byte[] data)
        {
            return string.Format("<Register Com='COM3' Device='{0}' Index='{1}' Address='0x{2:X8}' Data='{3}'/>", device, index, address, BitConverter.ToString(data).Replace("-", " "));
        }

        /// <summary>
        /// COM3: one sending card, HD mode 1, its screen of two cards on port 0 in the screen
        /// configuration; each card at brightness 200 and gamma 2.8 with a gamma table, its flash
        /// store register at FF.
        /// </summary>
        private static string Settings(string name)
        {
            var screen = new StandardLEDDisplayInfo();
            screen.SetScreenSbColsAndRows(2, 1);
            screen[0, 0] = new ScanBoardRegionInfo { Width = 32, Height = 16 };
            screen[1, 0] = new ScanBoardRegionInfo { ConnectIndex = 1, X = 32, Width = 32, Height = 16, ColIndexInScreen = 1 };
            byte[] screens = SoftWareSpaceAnalyser.DviScreenInfoToArray(new GraphicsDVIPortInfo { GraphicsWidth = 1920, GraphicsHeight = 1080, DviPortCols = 1, DviPortRows = 1 },
                1, new List<ILEDDisplayInfo> { screen });
            string registers = Register(0, 0, AddressMapping.Sender_ScreenConfigSpaceAddr, BitConverter.GetBytes(screens.Length).Concat(screens).ToArray())
                + Register(0, 0, AddressMapping.Sender_HDEnableAddr, new byte[] { 1 });
            for (ushort card = 0; card < 2; card++)
            {
                registers += Register(1, card, AddressMapping.Scanner_ParameterAddr, new byte[] { 28, 200, 255, 255, 255 })
                    + Register(1, card, AddressMapping.RedGammaTableAddr, new byte[] { 1, 2, 3, 4 })
                    + Register(1, card, AddressMapping.Scanner_CoefficientStore2SpiFlashAddr, new byte[] { 0xFF });
            }
            return SimulatedServer.Use(name, "<Com Name='COM3'><Sender SN='1001' ModuleID='4355'><ScanBoards Port='0' Count='2'/></Sender></Com>" + registers);
        }

        /// <summary>Coefficients of a screen: red, green and blue of LED i are 900, 1000 or 1100 (i % 3), the others 10 + seed.</summary>
        private static ushort[] Coefs(int cols, int rows, int seed)
        {
            var coefs = new ushort[cols * rows * 9];
            for (int i = 0; i < cols * rows; i++)
            {
                for (int j = 0; j < 9; j++)
                    coefs[i * 9 + j] = (ushort)(j % 4 == 0 ? 900 + (i + seed) % 3 * 100 : 10 + seed);
            }
            return coefs;
        }

        private static string ScreenDb(string name)
        {
            string file = Path.Combine(SimulatedServer.Folder, name + ".db");
            File.Delete(file);
            Assert.True(DataProcess.getInstance().saveScreenData(file, Cols, Rows, Coefs(Cols, Rows, 0)));
            return file;
        }

        [Fact]
        public void OpeningEntersCorrectionAndClosingRestoresGammaBrightnessAndSmartBrightness()
        {
            var shown = Run("LightspotOpenClose", "zh-CN", Settings("lightspot-open"));

            // what the tool read of the screen before it changed it: gamma 2.8, brightness, HD mode, gamma table
            Assert.Equal(new[] { "28 200 MODE_62_BIT 01-02-03-04" }, Values(shown, "read"));
            // gamma 1.0 with its linear table and full brightness, then the program's 30 %
            Assert.Equal(new[] { "0A 4C 00-00-01-01" }, Values(shown, "open card 0"));
            Assert.Equal(new[] { "0A 4C 00-00-01-01" }, Values(shown, "open card 1"));
            Assert.Equal(new[] { "02" }, Values(shown, "open hd"));
            Assert.Equal(new[] { "False" }, Values(shown, "open smart"));
            Assert.Equal(new[] { "31% 4F" }, Values(shown, "lum"));
            Assert.Equal(new[] { "True" }, Values(shown, "disposed"));
            // the table read before comes back; the program restores the 78 % it read
            Assert.Equal(new[] { "1C C6 01-02-03-04" }, Values(shown, "closed card 0"));
            Assert.Equal(new[] { "1C C6 01-02-03-04" }, Values(shown, "closed card 1"));
            Assert.Equal(new[] { "01" }, Values(shown, "closed hd"));
            Assert.Equal(new[] { "True" }, Values(shown, "closed smart"));
        }

        [Fact]
        public void LedsAreSelectedOnACardAndTheirCoefficientsEdited()
        {
            var shown = Run("LightspotSelectEdit", "zh-CN", Settings("lightspot-edit"), "\"" + ScreenDb("lightspot-edit") + "\"");

            Assert.Equal(new[] { "R:999 G:999 B:999" }, Values(shown, "averages"));
            Assert.Equal(new[] { "1" }, Values(shown, "card"));
            // LED (3, 2) of the second card is screen LED 2 * 64 + 35 = 163: 1000; (10, 5) is 362: 1100
            Assert.Equal(new[] { "35,2=1000/1000/1000;42,5=1100/1100/1100" }, Values(shown, "points"));
            Assert.Equal(new[] { "True 32x16 3,2;10,5" }, Values(shown, "display"));
            Assert.Equal(new[] { "8" }, Values(shown, "rect"));
            Assert.Equal(Values(shown, "points"), Values(shown, "undone"));
            // the 80 LEDs whose centres lie in the circle of 10 LEDs
            Assert.Equal(new[] { "82" }, Values(shown, "circle"));
            Assert.Equal(new[] { "" }, Values(shown, "cleared"));
            Assert.Equal(new[] { "确定清空选中的灯点吗？" }, Values(shown, "message"));
            // 103 % of the average, then 102 %, then the average
            Assert.Equal(new[] { "35,2=1028/1028/1028;42,5=1028/1028/1028" }, Values(shown, "add"));
            Assert.Equal(new[] { "True 32x16 3,2:123;10,5:112" }, Values(shown, "changed"));
            Assert.Equal(new[] { "35,2=1018/1018/1018;42,5=1018/1018/1018" }, Values(shown, "subtract"));
            Assert.Equal(new[] { "35,2=999/999/999;42,5=999/999/999" }, Values(shown, "average"));
            // the advanced panel edits red's own coefficient (R-R); R-G and R-B are the others of its column
            Assert.Equal(new[] { "35,2=1100/10/10;42,5=1100/10/10" }, Values(shown, "text"));
            Assert.Equal(new[] { "35,2=1101/10/10;42,5=1101/10/10" }, Values(shown, "addRed"));
            Assert.Equal(new[] { "35,2=999/10/10;42,5=999/10/10" }, Values(shown, "averageRed"));
            Assert.Equal(new[] { "35,2=1000/10/10;42,5=1100/10/10" }, Values(shown, "reset"));
        }

        [Fact]
        public void EditedCoefficientsAreSavedLoadedAgainUploadedAndSolidified()
        {
            var shown = Run("LightspotSaveUpload", "zh-CN", Settings("lightspot-upload"), "\"" + ScreenDb("lightspot-upload") + "\"");

            Assert.Equal(new[] { "系数没有修改！", "保存数据库成功！", "上传系数成功！", "固化系数成功！" }, Values(shown, "message"));
            Assert.Equal(new[] { "1028/1028/1028" }, Values(shown, "reloaded"));
            // 1028 = 04 04, the others 10 (0A); an unedited LED keeps the database's 900 (03 84)
            Assert.Equal(new[] { "04-04-0A-00-0A-00-0A-00-04-04-0A-00-0A-00-0A-00-04-04" }, Values(shown, "card 1 led 67"));
            Assert.Equal(new[] { "84-03-0A-00-0A-00-0A-00-84-03-0A-00-0A-00-0A-00-84-03" }, Values(shown, "card 0 led 0"));
            Assert.Equal(new[] { "00 00" }, Values(shown, "flash"));
        }

        [Fact]
        public void CabinetEditsAreSavedToEveryCabinetAndWrongDatabasesAreRefused()
        {
            string file = Path.Combine(SimulatedServer.Folder, "lightspot-cabinets.db");
            string small = Path.Combine(SimulatedServer.Folder, "lightspot-small.db");
            File.Delete(file);
            File.Delete(small);
            Assert.True(DataProcess.getInstance().saveCabinetData(file, "A", Cols, Rows, Coefs(Cols, Rows, 0)));
            Assert.True(DataProcess.getInstance().saveCabinetData(file, "B", Cols, Rows, Coefs(Cols, Rows, 1)));
            Assert.True(DataProcess.getInstance().saveCabinetData(small, "A", 32, Rows, Coefs(32, Rows, 2)));

            var shown = Run("LightspotCabinets", "zh-CN", Settings("lightspot-cabinets"), "\"" + file + "\" \"" + ScreenDb("lightspot-screen") + "\" \"" + small + "\"");

            Assert.Equal(new[] { "无效的数据库！", "数据库与屏体大小不一致！", "系数没有修改！", "是否将修改应用到所有箱体？", "保存数据库成功！" }, Values(shown, "message"));
            Assert.Equal(new[] { "A,B" }, Values(shown, "cabinets"));
            // cabinet B: LED i has (i + 1) % 3, so LED 163 of the screen 1100; 105 % of the average
            Assert.Equal(new[] { "R:1000" }, Values(shown, "averages"));
            Assert.Equal(new[] { "35,2=1050/1050/1050" }, Values(shown, "edited"));
            int at = (2 * Cols + 35) * 9;
            ushort[] coefs = null;
            Assert.True(DataProcess.getInstance().loadCabinetDataFromDb(file, "B", Cols, Rows, ref coefs));
            Assert.Equal(new ushort[] { 1050, 11, 11, 11, 1050, 11, 11, 11, 1050 }, coefs.Skip(at).Take(9));
            // cabinet A scales its own 1000 by B's 1050 / 1100 and takes B's other coefficients
            Assert.True(DataProcess.getInstance().loadCabinetDataFromDb(file, "A", Cols, Rows, ref coefs));
            Assert.Equal(new ushort[] { 954, 11, 11, 11, 954, 11, 11, 11, 954 }, coefs.Skip(at).Take(9));
        }
    }
}
