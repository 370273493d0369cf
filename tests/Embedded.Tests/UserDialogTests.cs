/*
 * Runs the controller program's menu dialogs through ControllerTests' scenario runner, each test
 * in a fresh home folder against a simulated server, and checks the "name=value" lines the program
 * prints. Export and import of configuration go through a zip path given on the command line, and
 * some tests run a second scenario in the same home to see that a saved password or window
 * position survives a restart. Texts are compared as the zh-CN program shows them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Embedded.Tests
{
    /// <summary>
    /// The controller program's own dialogs, opened from its menu items (ControllerHost scenarios).
    /// Each test gives the program a home of its own: its configuration folder and the documents
    /// folder lie there.
    /// </summary>
    public class UserDialogTests
    {
        /// <summary>
        /// Simulated server settings for one port, COM3, with one sending card whose output 0 holds
        /// two receiving cards; tests append register data to it.
        /// </summary>
        private const string OneController =
            "<Com Name='COM3'><Sender SN='1001' ModuleID='4355'><ScanBoards Port='0' Count='2'/></Sender></Com>";

        private static string NewHome(string name)
        {
            // The "user-" prefix keeps these homes apart from the ones ControllerTests makes for
            // its own tests.
            return ControllerTests.NewHome("user-" + name);
        }

        private static List<KeyValuePair<string, string>> RunAt(string home, string scenario, string settingsFile, string extra = "")
        {
            // The culture is fixed to zh-CN, which is why the messages asserted below are the
            // Chinese texts.
            return ControllerTests.Run(scenario, "zh-CN", settingsFile, extra, home);
        }

        [Fact]
        public void ConfigurationIsExportedToAZipAndImportedBack()
        {
            string home = NewHome("config");
            // The LCT folder and its Screen.xml must exist before the run: the export reads it,
            // and the next test shows that the export fails without it.
            Directory.CreateDirectory(Path.Combine(home, "LCT"));
            File.WriteAllText(Path.Combine(home, "LCT", "Screen.xml"), "<Screen/>");
            string zip = Path.Combine(home, "all.zip");

            // The same path is passed twice, so the scenario imports the very archive it has just
            // exported.
            var shown = RunAt(home, "ConfigExportImport", SimulatedServer.Use("user-config", OneController), "\"" + zip + "\" \"" + zip + "\"");

            Assert.Equal(new[] { "导出配置成功!" }, ControllerTests.Values(shown, "export"));
            using (var archive = new ZipFile(zip))
            {
                var entries = archive.Cast<ZipEntry>().Select(e => e.Name).ToList();
                Assert.Contains("ProgramConfig.xml", entries);
                Assert.Contains("LCT/Screen.xml", entries);
            }
            Assert.Equal(new[] { "导入配置成功!" }, ControllerTests.Values(shown, "import"));
            // After the import, Screen.xml is found both in the configuration's LCT folder and in
            // the documents LCT folder.
            Assert.Equal(new[] { "Screen.xml" }, ControllerTests.Values(shown, "configLct"));
            Assert.Equal(new[] { "Screen.xml" }, ControllerTests.Values(shown, "documentsLct"));
        }

        [Fact]
        public void ExportNeedsTheDocumentsLctFolderAndImportAZip()
        {
            string home = NewHome("config-fails");
            string zip = Path.Combine(home, "all.zip");
            // an archive that stops extracting after its LCT file: its last entry is a file named like the LCT folder
            string notZip = Path.Combine(home, "not.zip");
            // Only headers are written, so both entries are empty; the second entry, "LCT", comes
            // after the folder's file.
            using (var archive = new ZipOutputStream(File.Create(notZip)))
            {
                archive.PutNextEntry(new ZipEntry("LCT/Stale.xml"));
                archive.PutNextEntry(new ZipEntry("LCT"));
            }

            // Nothing creates the LCT folder in this home, so the export to zip must fail.
            var shown = RunAt(home, "ConfigExportImport", SimulatedServer.Use("user-config-fails", OneController), "\"" + zip + "\" \"" + notZip + "\"");

            Assert.Equal(new[] { "导出配置失败!" }, ControllerTests.Values(shown, "export"));
            // A failed export leaves no archive behind.
            Assert.False(File.Exists(zip));
            Assert.Equal(new[] { "导入配置失败!" }, ControllerTests.Values(shown, "import"));
            Assert.Equal(new[] { "" }, ControllerTests.Values(shown, "documentsLct"));
        }

        [Fact]
        public void ChangedPasswordIsCheckedSavedAndUsedAtTheNextStart()
        {
            string home = NewHome("password");
            string settings = SimulatedServer.Use("user-password", OneController);

            // Same settings file and home are reused by the second run, so the password saved here
            // is the one it starts with.
            var changed = RunAt(home, "PasswordChange", settings, "2468");

            // The password in use before the change is read from the output rather than
            // hard-coded, and the login test at the next line uses it.
            string before = ControllerTests.Values(changed, "passwordInUse")[0];
            Assert.Equal(new[] { "OK" }, ControllerTests.Values(changed, "login " + before));
            Assert.Equal(new[] { "AdvanceLogout,UpdatePassWord,screenConfig" }, ControllerTests.Values(changed, "menus"));
            // For the same new password the scenario first gives a wrong original password, then
            // the right one, hence two messages.
            Assert.Equal(new[] { "原始密码输入错误!", "修改密码成功!" }, ControllerTests.Values(changed, "message 2468"));
            Assert.Equal(new[] { "新密码不允许为：666" }, ControllerTests.Values(changed, "message 666"));
            Assert.Equal(new[] { "新密码不允许为：123456" }, ControllerTests.Values(changed, "message 123456"));
            // Two values: the password before the change, then 2468.
            Assert.Equal(new[] { before, "2468" }, ControllerTests.Values(changed, "passwordInUse"));

            var next = RunAt(home, "UserLogins", settings, "\"" + before + "\" 2468");

            // The old password no longer logs in after the restart, while 2468 does.
            Assert.Equal(new[] { "None" }, ControllerTests.Values(next, "login " + before));
            Assert.Equal(new[] { "OK" }, ControllerTests.Values(next, "login 2468"));
            // 555 also logs in, and its menus differ: debugPage appears and UpdatePassWord does
            // not.
            Assert.Equal(new[] { "OK" }, ControllerTests.Values(next, "login 555"));
            Assert.Equal(new[] { "AdvanceLogin", "AdvanceLogout,UpdatePassWord,screenConfig", "AdvanceLogin", "AdvanceLogout,screenConfig,debugPage" },
                ControllerTests.Values(next, "menus"));
        }

        [Fact]
        public void HardwareInfoShowsEachCardsVersions()
        {
            // Sending card MCU 4.4.0.1 "S"; both receiving cards MCU 1.2.3.4 "R", FPGA 5.6.7.8.
            string settings = SimulatedServer.Use("user-hwinfo", OneController
                + "<Register Com='COM3' Device='0' Address='0x0100A000' Data='04 04 00 01 53'/>"
                + "<Register Com='COM3' Device='1' Index='0' Address='0x0200A000' Data='01 02 03 04 52'/>"
                + "<Register Com='COM3' Device='1' Index='1' Address='0x0200A000' Data='01 02 03 04 52'/>"
                + "<Register Com='COM3' Device='1' Index='0' Address='0x0200A040' Data='05 06 07 08'/>"
                + "<Register Com='COM3' Device='1' Index='1' Address='0x0200A040' Data='05 06 07 08'/>");

            // Each Register element sets data the simulated cards return at that address; "all"
            // asks for every card.
            var shown = RunAt(NewHome("hwinfo"), "HardwareInfo", settings, "all");

            string[] nodes = ControllerTests.Values(shown, "node");
            Assert.Contains("硬件版本信息 > 发送卡 > V4.4.0.1 Total1,备注： S > 位置：发送卡1", nodes);
            // Both receiving cards hold the same versions, so each version node counts Total2.
            Assert.Contains("硬件版本信息 > 接收卡 > 接收卡MCU > V1.2.3.4 Total2,备注： R > 位置：发送卡1-输出口1-接收卡2", nodes);
            // The FPGA data has no byte after the version, so its remark is empty.
            Assert.Contains("硬件版本信息 > 接收卡 > 接收卡FPGA > V5.6.7.8 Total2,备注：  > 位置：发送卡1-输出口1-接收卡1", nodes);
        }

        [Fact]
        public void HardwareInfoLogsACardThatDoesNotAnswer()
        {
            // The argument 5 asks for a receiving card the simulated port does not have, so only
            // the sending card answers.
            var shown = RunAt(NewHome("hwinfo-missing"), "HardwareInfo", SimulatedServer.Use("user-hwinfo-missing", OneController), "5");

            Assert.Equal(new[]
            {
                "发送卡1 读发送卡程序版本 成功",
                "发送卡1 输出口1 接收卡5 读接收卡FPGA程序版本 失败",
                "发送卡1 输出口1 接收卡5 读接收卡MCU程序版本 失败"
            }, ControllerTests.Values(shown, "log"));
        }

        [Fact]
        public void AboutStartPositionAndUpdateNotesOpenFromTheirMenus()
        {
            string home = NewHome("about");
            string settings = SimulatedServer.Use("user-about", OneController);

            // "120 70" is the start position the scenario sets from its menu.
            var shown = RunAt(home, "AboutPositionUpdateInfo", settings, "120 70");

            Assert.Equal(new[] { "关于 LED Display Controller" }, ControllerTests.Values(shown, "aboutTitle"));
            Assert.Equal(new[] { "1.0.0", "Embedded hardware robotics", "Embedded hardware robotics", "http://localhost/" }, ControllerTests.Values(shown, "about"));
            Assert.Equal(new[] { "120,70" }, ControllerTests.Values(shown, "location"));
            Assert.Equal(new[] { "升级说明" }, ControllerTests.Values(shown, "updateTitle"));
            Assert.Equal(new[] { "LED Display Controller 1.0.0||这是第一个版本，暂无升级说明。" }, ControllerTests.Values(shown, "updateText"));
            // A second run in the same home shows the saved start position at once.
            Assert.Equal(new[] { "120,70" }, ControllerTests.Values(RunAt(home, "StartLocation", settings), "location"));
        }
    }
}
