/*
 * Builds a small form in code whose combo boxes are bound to a SelfTest_VM instance. The
 * device-type choice writes SelectedDeviceType as soon as it changes, and ScanBdOperateEnable
 * switches the read-type box on or off.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace Nova.GigabitController
{
    /// <summary>
    /// Self-test window opened by the hidden key sequence: the device type and the program type
    /// to test on the selected port, bound to SelfTest_VM.
    /// </summary>
    public partial class SelfTest : Form
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _portName;
        private readonly SelfTest_VM _vm = new SelfTest_VM();
        private ComboBox comboBox_DeviceType;
        private ComboBox comboBox_ReadType;
        private Label label_Port;

        public Dictionary<string, List<ILEDDisplayInfo>> AllLedDisplayDic { get; set; }

        public SelfTest(ILCTServerBaseProxy proxy, string portName)
        {
            _proxy = proxy;
            _portName = portName;
            // Runs last because the port label takes its text from _portName.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label_Port = new Label { Left = 12, Top = 12, AutoSize = true, Text = _portName };
            this.comboBox_DeviceType = new ComboBox { Left = 12, Top = 40, Width = 160, DropDownStyle = ComboBoxStyle.DropDownList };
            this.comboBox_ReadType = new ComboBox { Left = 12, Top = 70, Width = 160, DropDownStyle = ComboBoxStyle.DropDownList };
            this.comboBox_DeviceType.DataSource = SelfTest_VM.GetDeviceTypesBs();
            this.comboBox_DeviceType.DisplayMember = "Text";
            this.comboBox_DeviceType.ValueMember = "Value";
            this.comboBox_DeviceType.DataBindings.Add("SelectedValue", _vm, "SelectedDeviceType", true, DataSourceUpdateMode.OnPropertyChanged);
            this.comboBox_ReadType.DataSource = SelfTest_VM.GetReadType();
            this.comboBox_ReadType.DisplayMember = "Text";
            this.comboBox_ReadType.ValueMember = "Value";
            this.comboBox_ReadType.DataBindings.Add("Enabled", _vm, "ScanBdOperateEnable");
            this.Controls.AddRange(new System.Windows.Forms.Control[] { label_Port, comboBox_DeviceType, comboBox_ReadType });
            this.ClientSize = new System.Drawing.Size(300, 110);
            this.Name = "SelfTest";
            this.Text = "自检测试";
        }
    }
}
