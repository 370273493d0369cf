using System;
using System.Linq;
using System.Windows.Forms;
using Nova.GigabitController;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.UI;

namespace Embedded.Tests
{
    /// <summary>
    /// Menu and toolbar items whose dialogs are the maker's (stand-ins), each opened by the main
    /// window's own handler, and what the main window does with what the dialog hands back; then
    /// the language menu and the program's own dialogs after a switch.
    /// </summary>
    public static partial class ControllerHost
    {
        /// <summary>The dialogs below one after another, as a user would open them (args[3]: the library file).</summary>
        private static void MenuDialogs(string[] args)
        {
            MenuCorrection();
            MenuAdjustLines();
            MenuQuickConfig();
            MenuLibrary(args[3]);
        }

        /// <summary>
        /// Brightness, then correction (which closes brightness first): the correction switch the
        /// user turns is what the main window keeps for the receiving cards; global settings then
        /// close the correction window.
        /// </summary>
        private static void MenuCorrection()
        {
            var scanBoard = (ScanBoardProperty)Field("_scanBoardProp");
            Call("ToolStripMenuItem_brightness_Click", null, EventArgs.Empty);
            var brightness = (Form)Field("_displayAdjustment");
            Show("brightness", brightness.Visible);
            Call("ToolStripMenuItem_calibration_Click", null, EventArgs.Empty);
            var correction = (Frm_CorrectionConfig)Field("_correctionFrm");
            Show("correction", brightness.IsDisposed + "/" + correction.Visible + "/" + Field("_stripBtLockState"));
            Show("coefficientBits", ConstValue.CorrectionCoefsBitLength);
            Show("calibration", scanBoard.IsEnableCalibration + "/" + scanBoard.IsChromaCorrentionLowGray + "/" + scanBoard.CorrectionMode);
            Find<NumericUpDown>(correction, "numericUpDown_mode").Value = 2;
            Find<CheckBox>(correction, "checkBox_lowGray").Checked = true;
            Find<CheckBox>(correction, "checkBox_correction").Checked = true;
            Show("calibration", scanBoard.IsEnableCalibration + "/" + scanBoard.IsChromaCorrentionLowGray + "/" + scanBoard.CorrectionMode);
            Call("toolStripButton_globalControl_Click", null, EventArgs.Empty);
            Show("global", correction.IsDisposed + "/" + ((Form)Field("_frmGlobalSetting")).Visible);
        }

        /// <summary>
        /// Quick configuration of COM3, its advanced button, then the advanced window's quick
        /// button: which windows the main window shows and what it hands them.
        /// </summary>
        private static void MenuQuickConfig()
        {
            SysConfigSteps.WhenShown<FrmSysConfigMode>(dialog =>
            {
                SysConfigSteps.Choose(dialog, "comboBox_SerilPort", "COM3");
                Pump(() => dialog.ScanBoardInfo != null);
                SysConfigSteps.Click(dialog, "crystalButton_sendToHW");
            });
            Call("toolStripButton_QuickScreenConfig_Click", null, EventArgs.Empty);
            var quick = (Frm_SmartConfigScreen)Field("_quickScreenConfig");
            Show("quick", quick.Visible + "/" + quick.SelectedPortName);
            Find<Button>(quick, "button_advancedConfig").PerformClick();
            var screenConfig = (Form_LEDScreenConfig)Field("_ledScreenConfig");
            Show("advanced", quick.Visible + "/" + screenConfig.Visible + "/" + screenConfig.SelectedPortName + "/"
                + ReferenceEquals(screenConfig.ScanBoardProp, Field("_scanBoardProp")) + "/" + ReferenceEquals(screenConfig.ScanBoardInfo, quick.ScanBoardVersionInfo));
            Find<Button>(screenConfig, "button_quickConfig").PerformClick();
            var quickAgain = (Frm_SmartConfigScreen)Field("_quickScreenConfig");
            Show("quickAgain", quick.IsDisposed + "/" + quickAgain.Visible + "/" + quickAgain.SelectedPortName + "/" + screenConfig.Visible);
        }

        /// <summary>
        /// Library button: a library that does not exist (file + ".missing"), then a new one at
        /// file; the manager window and the library the main window keeps; a third click asks no more.
        /// </summary>
        private static void MenuLibrary(string file)
        {
            AnswerMessages();
            foreach (bool create in new[] { false, true })
            {
                WhenOpen<Frm_SelectDataBase>(dialog =>
                {
                    Find<TextBox>(dialog, "textBox_fileName").Text = create ? file : file + ".missing";
                    Find<RadioButton>(dialog, create ? "radioButton_create" : "radioButton_open").Checked = true;
                    Find<Button>(dialog, "button_ok").PerformClick();
                });
                Call("toolStripButton_dataBaseManager_Click", null, EventArgs.Empty);
                var manager = (Form_ModuleCabinet)Field("_dataBaseManager");
                Show("manager", manager == null ? "none" : manager.Visible + "/" + ReferenceEquals(manager.ModuleCabinetDataBse, Field("_moduleCabinetDB")));
            }
            bool asked = false;
            WhenOpen<Frm_SelectDataBase>(dialog =>
            {
                asked = true;
                dialog.Close();
            });
            Call("ToolStripMenuItem_libManage_Click", null, EventArgs.Empty);
            Show("askedAgain", asked + "/" + ((Form)Field("_dataBaseManager")).Visible);
        }

        /// <summary>Line adjustment: cancelling the choice opens nothing; "Old" opens the classic window with the receiving-card timing.</summary>
        private static void MenuAdjustLines()
        {
            foreach (string button in new[] { "button_cancel", "button_old" })
            {
                WhenOpen<Frm_AdjustLineSelect>(dialog => Find<Button>(dialog, button).PerformClick());
                Call("ToolStripMenuItem_NewAdjustLine_Click", null, EventArgs.Empty);
                var lines = (Form_AdjustLines)Field("_frm_AdjustLines");
                Show("classic", lines == null ? "none" : lines.Visible + "/" + lines.DriverChipType + "/" + lines.refNumPerVs);
            }
        }

        /// <summary>
        /// The languages the menu offers; then each language in args[3..]: the control menu, and
        /// the titles and a button of the screen configuration and hardware information dialogs.
        /// </summary>
        private static void LanguageSwitch(string[] args)
        {
            var menu = (ToolStripMenuItem)Field("ToolStripMenuItem_language");
            Show("languages", string.Join(",", menu.DropDownItems.Cast<ToolStripItem>().Select(i => (string)i.Tag).OrderBy(t => t)));
            foreach (string language in args.Skip(3))
            {
                menu.DropDownItems.Cast<ToolStripItem>().Single(i => (string)i.Tag == language).PerformClick();
                Show("controlMenu", TextOf("toolStripMenuItem_control"));
                SysConfigSteps.WhenShown<FrmSysConfigMode>(dialog =>
                {
                    Show("sysConfig", dialog.Text + "/" + Find<Control>(dialog, "crystalButton_sendToHW").Text);
                    SysConfigSteps.Click(dialog, "crystalButton_closeFrm");
                });
                Call("toolStripButton_LED_Click", null, EventArgs.Empty);
                WhenOpen<Nova.LCT.GigabitSystem.UI.Frm_HWInfo>(dialog =>
                {
                    Show("hwInfo", dialog.Text + "/" + Find<Button>(dialog, "button_RefreshVer1").Text);
                    dialog.Close();
                });
                Call("ToolStripMenuItem_hwInfo_Click", null, EventArgs.Empty);
            }
        }
    }
}
