using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xunit;
using static Embedded.Tests.ControllerTests;

namespace Embedded.Tests
{
    /// <summary>
    /// The controller program's menu and toolbar items whose dialogs are the maker's, and the
    /// language menu (scenarios in ControllerHost's Scenarios.Menus.cs).
    /// </summary>
    public class MenuDialogTests
    {
        private const string Controller = "<Com Name='COM3'><Sender SN='1001' ModuleID='4355'><ScanBoards Port='0' Count='2'/></Sender></Com>";

        [Fact]
        public void MainWindowTakesBackWhatTheMakersDialogsHandIt()
        {
            string file = SimulatedServer.Use("menus", Controller);
            string library = Path.Combine(NewHome("menus-library"), "modules.lib");

            var shown = Run("MenuDialogs", "zh-CN", file, "\"" + library + "\"");

            // opening correction closes brightness, which reports it, so correction opens at once
            Assert.Equal(new[] { "True" }, Values(shown, "brightness"));
            Assert.Equal(new[] { "True/True/0" }, Values(shown, "correction"));
            Assert.Equal(new[] { "6" }, Values(shown, "coefficientBits"));
            // the switch the user turns is kept for the receiving cards
            Assert.Equal(new[] { "False/False/0", "True/True/2" }, Values(shown, "calibration"));
            Assert.Equal(new[] { "True/True" }, Values(shown, "global"));
            // line adjustment: cancel opens nothing, "Old" the classic window with the cards' timing
            Assert.Equal(new[] { "none", "True/MBI5024/2" }, Values(shown, "classic"));
            // quick configuration -> advanced -> quick again
            Assert.Equal(new[] { "True/COM3" }, Values(shown, "quick"));
            Assert.Equal(new[] { "False/True/COM3/True/True" }, Values(shown, "advanced"));
            Assert.Equal(new[] { "True/True/COM3/False" }, Values(shown, "quickAgain"));
            // library: a missing one is refused, a new one is created and managed, then not asked again
            Assert.Equal(new[] { "打开灯箱库失败！", "创建灯箱库成功！路径：" + library }, Values(shown, "message"));
            Assert.Equal(new[] { "none", "True/True" }, Values(shown, "manager"));
            Assert.True(File.Exists(library));
            Assert.Equal(new[] { "False/True" }, Values(shown, "askedAgain"));
        }

        [Fact]
        public void LanguageMenuSwitchesTheWindowItsDialogsAndTheSavedLanguage()
        {
            string home = NewHome("language");

            var shown = Run("LanguageSwitch", "zh-CN", SimulatedServer.Use("language", Controller), "en zh-CN en", home);

            Assert.Equal(new[] { "en,zh-CN" }, Values(shown, "languages"));
            Assert.Equal(new[] { "&Control", "控制(&C)", "&Control" }, Values(shown, "controlMenu"));
            Assert.Equal(new[] { "Screen Configuration/Next", "显示屏配置/下一步", "Screen Configuration/Next" }, Values(shown, "sysConfig"));
            Assert.Equal(new[] { "Hardware Information/Refresh", "硬件信息/刷新", "Hardware Information/Refresh" }, Values(shown, "hwInfo"));
            // the language chosen last is saved when the program ends
            Assert.Contains("<LastLangExtern>en</LastLangExtern>", File.ReadAllText(Path.Combine(home, ".config", "NovaLCT 2012", "Config", "ProgramConfig.xml")));
            // the tag written for the monitor program is one its language helper knows
            string tag = File.ReadAllText(Path.Combine(home, ".config", "NovaLCT 2012", "Config", "Lang.txt"));
            Assert.Equal("en", tag);
            var known = (List<string>)typeof(global::Monitor.Language.LanguageHelper).GetMethod("GetAddUri", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { tag });
            Assert.Contains(known, u => u.EndsWith("/LangXml.en.xaml"));
        }
    }
}
