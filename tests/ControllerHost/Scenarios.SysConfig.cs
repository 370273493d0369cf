using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.GigabitController;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Nova.LCT.GigabitSystem.UI;
using Nova.LCT.Message.Client;
using Nova.Message.Common;
using Nova.Windows.Forms;

namespace Embedded.Tests
{
    /// <summary>
    /// Scenarios of the pre-delivery screen configuration (FrmSysConfigMode, from the LED and quick
    /// configuration buttons) and of the options dialog (Form_option, receiving-card record time).
    /// Each drives the menu handler and the dialog's own controls as a user would, then reads what
    /// reached the simulated controller.
    /// </summary>
    public static partial class ControllerHost
    {
        /// <summary>
        /// LED button, load the .scfg file (args[3]) on COM3, send it and save it to flash; then
        /// whether the main window still says it has no screens, and the options dialog's screens.
        /// </summary>
        private static void SysConfigFile(string[] args)
        {
            // the receiving-card settings the dialog saves beside the program's configuration
            File.Delete(ConstValue.SCANNER_PAGE_CONFIG_FILE);
            SysConfigSteps.AnswerMessages();
            SysConfigSteps.SendFile(args[3]);

            SysConfigSteps.ShowMainState();
            Show("noScreenPanel", ((Control)Field("panel_noScreenInfo")).Visible);
            SysConfigSteps.ShowOptionScreens();
            SysConfigSteps.ShowController("COM3");
        }

        /// <summary>The options dialog opened twice, once COM3's screens are read: the screens it lists.</summary>
        private static void OptionScreens(string[] args)
        {
            Pump(() => ((Dictionary<string, List<ILEDDisplayInfo>>)Field("_allCommPortLedDisplayDic")).ContainsKey("COM3"));
            SysConfigSteps.ShowOptionScreens();
            SysConfigSteps.ShowOptionScreens();
        }

        /// <summary>
        /// LED button, next before a port is chosen, then load each file given (args[3] on) on COM3
        /// as a user would, press next and close; what the dialog kept and what reached the controller.
        /// </summary>
        private static void SysConfigBadFiles(string[] args)
        {
            SysConfigSteps.AnswerMessages();
            SysConfigSteps.WhenShown<FrmSysConfigMode>(dialog =>
            {
                var ports = (ComboBox)dialog.Controls.Find("comboBox_SerilPort", true)[0];
                Show("ports", string.Join(",", ports.Items.Cast<object>()));
                SysConfigSteps.Click(dialog, "crystalButton_sendToHW");
                SysConfigSteps.Choose(dialog, "comboBox_SerilPort", "COM3");
                SysConfigSteps.Click(dialog, "radioButton_loadCfgFile");
                foreach (string file in args.Skip(3))
                {
                    SysConfigSteps.PickFile(file);
                    SysConfigSteps.Click(dialog, "crystalButton_LoadFromFile");
                    Show("file", dialog.Controls.Find("textBox_fileName", true)[0].Text);
                }
                // a file checked against COM3 is not sent on another port
                SysConfigSteps.Choose(dialog, "comboBox_SerilPort", "COM4");
                Show("file", dialog.Controls.Find("textBox_fileName", true)[0].Text);
                SysConfigSteps.Click(dialog, "crystalButton_sendToHW");
                Show("stillOpen", dialog.Visible);
                SysConfigSteps.Click(dialog, "crystalButton_closeFrm");
                Show("dialogResult", dialog.DialogResult);
            });
            Call("toolStripButton_LED_Click", null, EventArgs.Empty);

            SysConfigSteps.ShowMainState();
            SysConfigSteps.ShowController("COM3");
        }

        /// <summary>
        /// LED button with "configure screen" chosen, then the quick configuration button: each
        /// dialog hands the port to the screen configuration window the main window opens for it.
        /// </summary>
        private static void SysConfigManual(string[] args)
        {
            SysConfigSteps.AnswerMessages();
            SysConfigSteps.WhenShown<FrmSysConfigMode>(dialog =>
            {
                Show("title", dialog.Text);
                SysConfigSteps.Choose(dialog, "comboBox_SerilPort", "COM3");
                Pump(() => dialog.ScanBoardInfo != null);
                SysConfigSteps.Click(dialog, "crystalButton_sendToHW");
                Show("dialogResult", dialog.DialogResult);
            });
            Call("toolStripButton_LED_Click", null, EventArgs.Empty);
            var screenConfig = (Form_LEDScreenConfig)Field("_ledScreenConfig");
            Show("screenConfig", screenConfig.SelectedPortName + "/" + screenConfig.Visible + "/" + (screenConfig.HWCardType == NSCardType.MCTRL660_PRO) + "/"
                + (screenConfig.ScanBoardInfo == null ? "none" : screenConfig.ScanBoardInfo.McuVersion + "," + screenConfig.ScanBoardInfo.FpgaVersion));

            SysConfigSteps.WhenShown<FrmSysConfigMode>(dialog =>
            {
                Show("title", dialog.Text);
                Show("choiceShown", dialog.Controls.Find("radioButton_loadCfgFile", true)[0].Visible);
                SysConfigSteps.Choose(dialog, "comboBox_SerilPort", "COM3");
                Pump(() => dialog.ScanBoardInfo != null);
                SysConfigSteps.Click(dialog, "crystalButton_sendToHW");
                Show("dialogResult", dialog.DialogResult);
            });
            Call("toolStripButton_QuickScreenConfig_Click", null, EventArgs.Empty);
            var quickConfig = (Frm_SmartConfigScreen)Field("_quickScreenConfig");
            Show("quickConfig", quickConfig.SelectedPortName + "/" + quickConfig.Visible + "/"
                + (quickConfig.ScanBoardVersionInfo == null ? "none" : quickConfig.ScanBoardVersionInfo.McuVersion + "," + quickConfig.ScanBoardVersionInfo.FpgaVersion));
            Show("screenConfig", screenConfig.Visible);
        }

        /// <summary>
        /// Options menu: the record time of each screen's receiving cards as shown, the reset of the
        /// first screen, and the record-time registers of the cards afterwards.
        /// </summary>
        private static void OptionRecordTime(string[] args)
        {
            Pump(() => ((Dictionary<string, List<ILEDDisplayInfo>>)Field("_allCommPortLedDisplayDic")).ContainsKey("COM3"));
            SysConfigSteps.AnswerMessages();
            SysConfigSteps.WhenShown<Form_option>(dialog =>
            {
                Control time = dialog.Controls.Find("textBox_ScreenTime", true)[0];
                var screens = (ListBox)dialog.Controls.Find("listBox_screenlist", true)[0];
                Show("screens", string.Join(",", screens.Items.Cast<object>()));
                Show("recordTime " + screens.SelectedItem, time.Text);
                screens.SelectedIndex = 1;
                Show("recordTime " + screens.SelectedItem, time.Text);
                screens.SelectedIndex = 0;
                string before = time.Text;
                SysConfigSteps.Click(dialog, "crystalButton_settime");
                Pump(() => time.Text != before);
                Show("afterReset " + screens.SelectedItem, time.Text);
                screens.SelectedIndex = 1;
                screens.SelectedIndex = 0;
                Show("recordTime " + screens.SelectedItem, time.Text);
                dialog.Close();
            });
            Call("ToolStripMenuItem_option_Click", null, EventArgs.Empty);
            foreach (var card in new[] { new { Sender = (byte)0, Port = (byte)0, Index = (ushort)0 }, new { Sender = (byte)0, Port = (byte)0, Index = (ushort)1 },
                new { Sender = (byte)0, Port = (byte)1, Index = (ushort)0 }, new { Sender = (byte)1, Port = (byte)0, Index = (ushort)0 } })
            {
                Show("register " + card.Sender + "." + card.Port + "." + card.Index,
                    SysConfigSteps.Hex(SysConfigSteps.Read("COM3", 1, card.Sender, card.Port, card.Index, AddressMapping.Scanner_RecordTimeAddr, 4)));
            }
        }

        /// <summary>Steps of the scenarios above: answering dialogs and reading the simulated controller.</summary>
        private static class SysConfigSteps
        {
            /// <summary>
            /// Runs the action inside the modal loop of a visible form of type T, once two ticks in a
            /// row find it with no progress window open (so not within a progress window's last turn).
            /// </summary>
            public static void WhenShown<T>(Action<T> action) where T : Form
            {
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                int seen = 0;
                timer.Tick += (s, e) =>
                {
                    T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    seen = form == null || Application.OpenForms.OfType<Form_ProcessingEx>().Any(f => f.Visible) ? 0 : seen + 1;
                    if (seen < 2)
                        return;
                    timer.Stop();
                    action(form);
                };
                timer.Start();
            }

            /// <summary>LED button: loads the .scfg file on COM3 and sends it; the file loaded and the result.</summary>
            public static void SendFile(string file)
            {
                WhenShown<FrmSysConfigMode>(dialog =>
                {
                    Choose(dialog, "comboBox_SerilPort", "COM3");
                    Click(dialog, "radioButton_loadCfgFile");
                    PickFile(file);
                    Click(dialog, "crystalButton_LoadFromFile");
                    Show("file", dialog.Controls.Find("textBox_fileName", true)[0].Text);
                    Click(dialog, "crystalButton_sendToHW");
                    Show("result", dialog.SendSysCfgRes);
                });
                Call("toolStripButton_LED_Click", null, EventArgs.Empty);
            }

            /// <summary>Opens the options dialog from its menu item and shows the screens it lists.</summary>
            public static void ShowOptionScreens()
            {
                WhenShown<Form_option>(dialog =>
                {
                    Show("optionScreens", string.Join(",", ((ListBox)dialog.Controls.Find("listBox_screenlist", true)[0]).Items.Cast<object>()));
                    dialog.Close();
                });
                Call("ToolStripMenuItem_option_Click", null, EventArgs.Empty);
            }

            /// <summary>Notes every message box shown from now on ("message=text") and presses its default button.</summary>
            public static void AnswerMessages()
            {
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (CustomMessageBox box in Application.OpenForms.OfType<CustomMessageBox>().Where(f => f.Visible).ToList())
                    {
                        Show("message", box.Message);
                        box.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
            }

            /// <summary>Answers the next file dialog (Mono's own, a form inside CommonDialog) with the file name, as typed, and its open button.</summary>
            public static void PickFile(string fileName)
            {
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().DeclaringType == typeof(CommonDialog));
                    if (form == null)
                        return;
                    timer.Stop();
                    FileDialog dialog = (FileDialog)form.GetType().GetFields(Members).First(f => typeof(CommonDialog).IsAssignableFrom(f.FieldType)).GetValue(form);
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Members).GetValue(dialog)).Text = fileName;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", Members).GetValue(dialog)).PerformClick();
                };
                timer.Start();
            }

            public static void Click(Form form, string control)
            {
                Control found = form.Controls.Find(control, true)[0];
                if (found is RadioButton)
                    ((RadioButton)found).PerformClick();
                else
                    ((Button)found).PerformClick();
            }

            public static void Choose(Form form, string control, string item)
            {
                ((ComboBox)form.Controls.Find(control, true)[0]).SelectedItem = item;
            }

            private static ILCTServerBaseProxy Proxy
            {
                get { return (ILCTServerBaseProxy)Field("_proxy"); }
            }

            /// <summary>Reads a register through the program's proxy; null when no card answers.</summary>
            public static byte[] Read(string port, byte device, byte sender, byte portIndex, ushort scanBoard, uint address, int length)
            {
                var done = new ManualResetEvent(false);
                byte[] data = null;
                var pack = new PackageRequestReadData(port, 0xFE, sender, device, portIndex, scanBoard, address >> 16, (ushort)address, 0,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "SysConfigReadBack", length, null, (s, e) =>
                    {
                        if (e.Request.CommResult == Nova.IO.Port.CommResults.Success)
                            data = ((PackageRequestReadData)e.Request).Data;
                        done.Set();
                    });
                if (!Proxy.SendRequestReadData(pack) || !done.WaitOne(5000))
                    return null;
                return data;
            }

            public static string Hex(byte[] data)
            {
                return data == null ? "none" : BitConverter.ToString(data).Replace("-", " ");
            }

            /// <summary>What the main window took over from the dialog.</summary>
            public static void ShowMainState()
            {
                var screens = (List<ILEDDisplayInfo>)Field("_ledDisplayInfoList");
                Show("mainScreens", screens == null ? "none" : string.Join(";", screens.Select(d => d.GetScreenSize().Width + "x" + d.GetScreenSize().Height + "/" + d.GetAllScanBoards().Count)));
                var redu = (List<SenderRedundancyInfo>)Field("_senderReduInfoList");
                Show("mainRedundancy", redu == null ? "none" : string.Join(";", redu.Select(r => r.MasterSenderIndex + "." + r.MasterPortIndex + ">" + r.SlaveSenderIndex + "." + r.SlavePortIndex)));
                var scanBoard = (ScanBoardProperty)Field("_scanBoardProp");
                Show("mainScanBoard", scanBoard == null ? "none" : scanBoard.Width + "x" + scanBoard.Height + "/" + scanBoard.Brightness);
                var screenConfig = (Form_LEDScreenConfig)Field("_ledScreenConfig");
                Show("screenConfig", screenConfig == null ? "none" : screenConfig.SelectedPortName + "/" + screenConfig.Visible + "/" + screenConfig.IsSendScreenInfo + "/" + screenConfig.IsSentReduInfo);
            }

            /// <summary>Reads back everything the screen configuration writes, from the simulated controller.</summary>
            public static void ShowController(string port)
            {
                foreach (var card in new[] { new { Port = (byte)0, Index = (ushort)0 }, new { Port = (byte)0, Index = (ushort)1 }, new { Port = (byte)1, Index = (ushort)0 } })
                {
                    byte[] data = Read(port, 1, 0, card.Port, card.Index, AddressMapping.Scanner_ParameterAddr, 33);
                    var prop = new ScanBoardProperty();
                    if (data != null)
                        prop.FromParameterBytes(data);
                    Show("scanBoard " + card.Port + "." + card.Index, data == null ? "none" : prop.Width + "x" + prop.Height + "/" + prop.Brightness + "/" + prop.StandardLedModuleProp.DriverChipType + "/" + prop.DriverFucntion);
                    Show("gamma " + card.Port + "." + card.Index, Hex(Read(port, 1, 0, card.Port, card.Index, AddressMapping.RedGammaTableAddr, 4)));
                }
                Show("masterFlags", Hex(Read(port, 0, 0, 0, 0, AddressMapping.Sender_MasterSlaveAddr, 4)));
                Show("sourceSize", Hex(Read(port, 0, 0, 0, 0, AddressMapping.Sender_VideoSourceSizeAddr, 4)));
                Show("enclosing", Hex(Read(port, 0, 0, 0, 0, AddressMapping.Sender_VideoEnclosingAddr, 4)));
                Show("backupPairs", Hex(Read(port, 0, 0, 0, 0, AddressMapping.Sender_ReduConfigAddr, 9)));
                Show("sync 0", Hex(Read(port, 0, 0, 0, 0, AddressMapping.Sender_SyncAndTotalDataAddr, 5)));
                Show("sync 1", Hex(Read(port, 0, 1, 0, 0, AddressMapping.Sender_SyncAndTotalDataAddr, 5)));
                Show("savedSender", Hex(Read(port, 0, 0, 0, 0, AddressMapping.Sender_SaveParametersAddr, 1)));
                Show("savedDistribute", Hex(Read(port, 1, 0, 0, 0, AddressMapping.Scanner_SaveDistributeAddr, 1)));
                Show("savedFlash", Hex(Read(port, 1, 0, 0, 0, AddressMapping.Scanner_SaveToFlashAddr, 1)));

                var loaded = new ManualResetEvent(false);
                new ScreenInfoAccessor(Proxy, NSCardType.eNSCardTypeUnknown, port).LoadDviScreenInfoFromHW((s, e) =>
                {
                    var screens = e.SoftwareSpaceObj as ScreenDviInfoObj;
                    Show("screens", screens == null ? "none" : screens.DviInfo.GraphicsWidth + "x" + screens.DviInfo.GraphicsHeight + " "
                        + string.Join(";", screens.DisplayInfoList.Select(d => d.GetScreenSize().Width + "x" + d.GetScreenSize().Height + "/" + d.GetAllScanBoards().Count)));
                    loaded.Set();
                });
                loaded.WaitOne(5000);
                loaded.Reset();
                new RedundancyInfoAccessor(Proxy, NSCardType.eNSCardTypeUnknown, port).LoadReduInfoFromHW((s, e) =>
                {
                    var redu = e.SoftwareSpaceObj as RedundancyInfoObject;
                    Show("redundancy", redu == null ? "none" : string.Join(";", redu.SenderReduInfoList.Select(r => r.MasterSenderIndex + "." + r.MasterPortIndex + ">" + r.SlaveSenderIndex + "." + r.SlavePortIndex)));
                    loaded.Set();
                });
                loaded.WaitOne(5000);

                ScanBoardProperty page = null;
                if (File.Exists(ConstValue.SCANNER_PAGE_CONFIG_FILE))
                {
                    using (var stream = File.OpenRead(ConstValue.SCANNER_PAGE_CONFIG_FILE))
                        page = (ScanBoardProperty)new XmlSerializer(typeof(ScanBoardProperty)).Deserialize(stream);
                }
                Show("pageConfig", page == null ? "none" : page.Width + "x" + page.Height + "/" + page.Brightness);
            }
        }
    }
}
