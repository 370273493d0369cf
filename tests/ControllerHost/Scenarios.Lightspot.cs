using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.MonitorClientManager;
using Nova.Windows.Forms;

namespace Embedded.Tests
{
    /// <summary>
    /// Scenarios of the lightspot correction tool (Form_LightspotCorrection), opened by the main
    /// window's menu handler on COM3's screen of two 32 x 16 receiving cards. The tool's buttons are
    /// pressed, its pictures get the mouse through their own events, every message box is answered
    /// (Yes where it asks) and shown as "message"; what reached the controller is read back.
    /// </summary>
    public static partial class ControllerHost
    {
        private static Form _lightspot;

        private static object LightspotField(string name)
        {
            return _lightspot.GetType().GetField(name, Members).GetValue(_lightspot);
        }

        private static void LightspotOpen()
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (CustomMessageBox box in Application.OpenForms.OfType<CustomMessageBox>().Where(f => f.Visible).ToList())
                {
                    Show("message", box.Message);
                    box.DialogResult = box.Buttons == MessageBoxButtons.OK ? DialogResult.OK : DialogResult.Yes;
                    _messages++;
                }
            };
            timer.Start();
            Call("ToolStripMenuItem_LightspotCorrection_Click", null, EventArgs.Empty);
            _lightspot = (Form)Field("_lightspotCorrectionFrm");
        }

        /// <summary>Presses a button or link of the tool and waits for the given number of message boxes.</summary>
        private static void LightspotClick(string button, int messages = 0)
        {
            int before = _messages;
            Control found = Find<Control>(_lightspot, button);
            if (found is LinkLabel)
                found.GetType().GetMethod("OnLinkClicked", Members).Invoke(found, new object[] { new LinkLabelLinkClickedEventArgs(null) });
            else
                ((Button)found).PerformClick();
            Pump(() => _messages >= before + messages);
        }

        /// <summary>Raises a mouse event (Click, Down, Move, Up) on one of the tool's pictures at a pixel of it.</summary>
        private static void LightspotMouse(string picture, string mouseEvent, int x, int y)
        {
            Control box = Find<Control>(_lightspot, picture);
            typeof(Control).GetMethod("On" + mouseEvent, Members).Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            box.Refresh();
        }

        /// <summary>Drags a frame over the LEDs (column, row of the card) and confirms it with the bar's button.</summary>
        private static void LightspotFrame(string selectButton, int fromCol, int fromRow, int toCol, int toRow, string affirm)
        {
            // the drag flag of the frame before is cleared 100 ms after its release
            LightspotSettle();
            LightspotClick(selectButton);
            LightspotMouse("pictureBox_Simulate", "MouseDown", fromCol * 5, fromRow * 5);
            LightspotMouse("pictureBox_Simulate", "MouseMove", toCol * 5, toRow * 5);
            LightspotMouse("pictureBox_Simulate", "MouseUp", toCol * 5, toRow * 5);
            Find<Button>(_lightspot, affirm).PerformClick();
        }

        /// <summary>Picks the browse button's file as a user would type it in the file dialog.</summary>
        private static void LightspotLoad(string file, int messages = 0)
        {
            SysConfigSteps.PickFile(file);
            LightspotClick("button_Browse", messages);
        }

        /// <summary>Runs the message loop a moment, so that writes sent one after another have all been answered.</summary>
        private static void LightspotSettle()
        {
            DateTime end = DateTime.Now.AddMilliseconds(500);
            Pump(() => DateTime.Now > end);
        }

        private static void LightspotGrid(string name)
        {
            var grid = Find<DataGridView>(_lightspot, "dataGridView_SelectedPoint");
            Show(name, string.Join(";", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["colNo"].Value + "," + r.Cells["rowNo"].Value + "="
                + r.Cells["rCoef"].Value + "/" + r.Cells["gCoef"].Value + "/" + r.Cells["bCoef"].Value)));
        }

        /// <summary>What the LED screen's picture shows: its painted pixels (black ones as "x,y", others "x,y:gray").</summary>
        private static void LightspotDisplay(string name)
        {
            var display = (Form)LightspotField("_frmDisplay");
            var bmp = (Bitmap)display.GetType().GetProperty("Bmp").GetValue(display);
            var painted = new List<string>();
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    Color c = bmp.GetPixel(x, y);
                    if (c.A != 0)
                        painted.Add(x + "," + y + (c.R == 0 ? "" : ":" + c.R));
                }
            }
            Show(name, display.Visible + " " + bmp.Width + "x" + bmp.Height + " " + string.Join(";", painted));
        }

        /// <summary>Gamma, brightness and gamma table of both receiving cards, the HD mode and smart brightness.</summary>
        private static void LightspotScreenState(string when)
        {
            LightspotSettle();
            for (ushort board = 0; board < 2; board++)
            {
                Show(when + " card " + board, ReadBack("COM3", 1, 0, 0, board, AddressMapping.GammaAddr, 1) + " " + ReadBack("COM3", 1, 0, 0, board, AddressMapping.GlobalBrightnessAddr, 1)
                    + " " + ReadBack("COM3", 1, 0, 0, board, AddressMapping.RedGammaTableAddr, 4));
            }
            Show(when + " hd", ReadBack("COM3", 0, 0, 0, 0, AddressMapping.Sender_HDEnableAddr, 1));
            Show(when + " smart", MonitorClient.Instance().IsEnableSmartBright("COM3", 0));
        }

        /// <summary>Opens the tool, raises the screen brightness by one, closes the tool.</summary>
        private static void LightspotOpenClose(string[] args)
        {
            LightspotOpen();
            object first = ((IList)LightspotField("_lastInfoList"))[0];
            Func<string, object> read = name => first.GetType().GetField(name).GetValue(first);
            Show("read", ((IList<byte>)LightspotField("_lstGamma"))[0] + " " + ((ScanBoardProperty)read("ScanBdProp")).Brightness + " " + read("HDMode")
                + " " + BitConverter.ToString((byte[])read("LastGammaTable"), 0, 4));
            LightspotScreenState("open");
            LightspotClick("button_SubtractAdd");
            LightspotSettle();
            Show("lum", Find<Label>(_lightspot, "label_Lum").Text + " " + ReadBack("COM3", 1, 0, 0, 1, AddressMapping.GlobalBrightnessAddr, 1));
            _lightspot.Close();
            Show("disposed", _lightspot.IsDisposed);
            LightspotScreenState("closed");
        }

        /// <summary>
        /// Loads the screen database args[3], picks the second card on the topology, selects LEDs by
        /// point, frame and circle (with undo and clear), edits the coefficients of two LEDs with
        /// the sliders, text, average and reset, and shows the grid and the LED screen's picture.
        /// </summary>
        private static void LightspotSelectEdit(string[] args)
        {
            LightspotOpen();
            LightspotLoad(args[3]);
            Show("averages", Find<Label>(_lightspot, "label_AvgCoefRed").Text + " " + Find<Label>(_lightspot, "label_AvgCoefGreen").Text + " " + Find<Label>(_lightspot, "label_AvgCoefBlue").Text);
            // the topology is drawn at zoom 1: the second card covers columns 32 to 63
            LightspotMouse("pictureBox_Topology", "MouseClick", 40, 8);
            Show("card", LightspotField("_iSelectedScanBoard"));
            LightspotClick("button_Simulation");
            LightspotMouse("pictureBox_Simulate", "MouseClick", 3 * 5 + 2, 2 * 5 + 2);
            LightspotMouse("pictureBox_Simulate", "MouseClick", 10 * 5 + 2, 5 * 5 + 2);
            LightspotGrid("points");
            LightspotDisplay("display");
            LightspotFrame("button_RectSelect", 15, 8, 18, 10, "button_Select");
            Show("rect", ((IDictionary)LightspotField("_dicSelectedPoint")).Count);
            LightspotClick("button_Revocation");
            LightspotGrid("undone");
            LightspotFrame("button_CircleSelect", 20, 0, 30, 10, "button_Select");
            Show("circle", ((IDictionary)LightspotField("_dicSelectedPoint")).Count);
            LightspotClick("button_Clear", 1);
            LightspotGrid("cleared");
            LightspotClick("button_PointSelect");
            LightspotMouse("pictureBox_Simulate", "MouseClick", 3 * 5 + 2, 2 * 5 + 2);
            LightspotMouse("pictureBox_Simulate", "MouseClick", 10 * 5 + 2, 5 * 5 + 2);
            foreach (string button in new[] { "button_Add", "button_Add", "button_Add" })
                LightspotClick(button);
            LightspotGrid("add");
            LightspotDisplay("changed");
            LightspotClick("button_Subtract");
            LightspotGrid("subtract");
            LightspotClick("linkLabel_AvgCoef");
            LightspotGrid("average");
            LightspotClick("button_AdvanceSet");
            var red = Find<TextBox>(_lightspot, "textBox_CoefR");
            red.Text = "1100";
            red.GetType().GetMethod("OnKeyPress", Members).Invoke(red, new object[] { new KeyPressEventArgs('\r') });
            LightspotGrid("text");
            LightspotClick("button_AddR");
            LightspotGrid("addRed");
            LightspotClick("linkLabel_AvgCoefR");
            LightspotGrid("averageRed");
            LightspotClick("button_Reset");
            LightspotGrid("reset");
        }

        /// <summary>
        /// Loads the screen database args[3], raises two LEDs of the second card by 3 %, saves,
        /// loads the database again, uploads the coefficients and solidifies them.
        /// </summary>
        private static void LightspotSaveUpload(string[] args)
        {
            LightspotOpen();
            LightspotLoad(args[3]);
            LightspotMouse("pictureBox_Topology", "MouseClick", 40, 8);
            LightspotClick("button_Simulation");
            LightspotMouse("pictureBox_Simulate", "MouseClick", 3 * 5 + 2, 2 * 5 + 2);
            LightspotClick("button_Save", 1);
            foreach (string button in new[] { "button_Add", "button_Add", "button_Add" })
                LightspotClick(button);
            LightspotClick("button_Save", 1);
            LightspotClick("button_Topology");
            LightspotLoad(args[3]);
            var coefs = (ushort[])LightspotField("_coefsDB");
            int at = (2 * 64 + 35) * 9;
            Show("reloaded", coefs[at] + "/" + coefs[at + 4] + "/" + coefs[at + 8]);
            LightspotClick("button_UpLoad", 1);
            // LED (3, 2) of the second card is pixel 67 of its coefficients
            Show("card 1 led 67", ReadBack("COM3", 1, 0, 0, 1, AddressMapping.Scanner_BrightnessCoefAddr + 67 * 18, 18));
            Show("card 0 led 0", ReadBack("COM3", 1, 0, 0, 0, AddressMapping.Scanner_BrightnessCoefAddr, 18));
            LightspotClick("button_Solidify", 1);
            Show("flash", ReadBack("COM3", 1, 0, 0, 0, AddressMapping.Scanner_CoefficientStore2SpiFlashAddr, 1) + " "
                + ReadBack("COM3", 1, 0, 0, 1, AddressMapping.Scanner_CoefficientStore2SpiFlashAddr, 1));
        }

        /// <summary>
        /// Loads each wrong database given (args[4] on) as a cabinet database, then the cabinet
        /// database args[3]; reads its second cabinet, raises one LED by 5 % and saves it to every cabinet.
        /// </summary>
        private static void LightspotCabinets(string[] args)
        {
            LightspotOpen();
            Find<RadioButton>(_lightspot, "radioButton_Cabinet").Checked = true;
            LightspotLoad(args[3]);
            var cabinets = Find<ComboBox>(_lightspot, "comboBox_CabinetSelect");
            Show("cabinets", string.Join(",", cabinets.Items.Cast<object>()));
            cabinets.SelectedIndex = 1;
            LightspotClick("button_ReadCabinetCoef");
            Show("averages", Find<Label>(_lightspot, "label_AvgCoefRed").Text);
            // a refused database leaves the one loaded before: nothing differs from it
            foreach (string wrong in args.Skip(4))
                LightspotLoad(wrong, 1);
            LightspotClick("button_Save", 1);
            LightspotMouse("pictureBox_Topology", "MouseClick", 40, 8);
            LightspotClick("button_Simulation");
            LightspotMouse("pictureBox_Simulate", "MouseClick", 3 * 5 + 2, 2 * 5 + 2);
            foreach (string button in new[] { "button_Add", "button_Add", "button_Add", "button_Add", "button_Add" })
                LightspotClick(button);
            LightspotGrid("edited");
            LightspotClick("button_Save", 2);
        }
    }
}
