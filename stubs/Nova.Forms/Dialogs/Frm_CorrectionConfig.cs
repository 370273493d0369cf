// Stand-in for the maker's correction configuration window (Nova.LCT.GigabitSystem.UI.Frm_CorrectionConfig): lists the port, card type, screens and displays it was given; its correction switch, low-gray chroma switch and mode report each change the user makes (CorrectionSwitchChangeEvent, not while IsInitialize is false).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Nova.Forms.Dialogs;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Frm_CorrectionConfig : StandInForm
    {
        private static readonly Dictionary<string, string> _languageTexts = new Dictionary<string, string>
        {
            { "ScreenText", "屏体" },
            { "Kill", "正在擦除系数" },
            { "Coff", "正在写入系数" },
            { "Display", "正在回读系数" },
            { "EnterCof", "进入校正" },
            { "ScreenIndexOut", "屏体序号超出范围" },
            { "PortIsNull", "网口信息为空" }
        };

        /// <summary>The correction texts by key, in the built-in language; the key itself when unknown.</summary>
        public static string GetLanguageInfo(string key)
        {
            string text;
            return _languageTexts.TryGetValue(key, out text) ? text : key;
        }

        /// <summary>Product information file; set before any window is built.</summary>
        public static string PRODUCT_INFOFILE { get; set; }
        public static Dictionary<ChipType, ChipInfo> ChipBuildInAttributeDict { get; set; }
        public static SenderProperty SenderProp { get; set; }

        private readonly ILCTServerBaseProxy _proxy;
        private readonly List<ILEDDisplayInfo> _ledDisplayInfoList;
        private readonly NSCardType _hwCardType;
        private readonly string _selectedPortName;
        private readonly CheckBox _enableBox = new CheckBox { Name = "checkBox_correction", Text = "Correction on", AutoSize = true };
        private readonly CheckBox _lowGrayBox = new CheckBox { Name = "checkBox_lowGray", Text = "Chroma correction at low gray", AutoSize = true };
        private readonly NumericUpDown _modeBox = new NumericUpDown { Name = "numericUpDown_mode", Maximum = byte.MaxValue, Width = 50 };

        public bool IsInitialize { get; set; }
        public bool IsDemoMode { get; set; }
        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }
        public List<PhysicalDisplayInfo> PhyDisplayInfoList { get; set; }

        public event EventHandler<CorrectionSwitchChangeEventArgs> CorrectionSwitchChangeEvent;

        public Frm_CorrectionConfig(ILCTServerBaseProxy proxy, List<ILEDDisplayInfo> ledDisplayInfoList, NSCardType hwCardType, string selectedPortName)
            : base("Correction configuration")
        {
            _proxy = proxy;
            _ledDisplayInfoList = ledDisplayInfoList;
            _hwCardType = hwCardType;
            _selectedPortName = selectedPortName;
            ButtonPanel.Controls.AddRange(new System.Windows.Forms.Control[] { _modeBox, new Label { Text = "Mode", AutoSize = true }, _lowGrayBox, _enableBox });
            _enableBox.CheckedChanged += OnSwitchChanged;
            _lowGrayBox.CheckedChanged += OnSwitchChanged;
            _modeBox.ValueChanged += OnSwitchChanged;
        }

        private void OnSwitchChanged(object sender, EventArgs e)
        {
            if (IsInitialize)
            {
                CorrectionSwitchChangeEvent?.Invoke(this, new CorrectionSwitchChangeEventArgs { IsEnable = _enableBox.Checked, IsChromaCorrentionLowGray = _lowGrayBox.Checked, CorrectionMode = (byte)_modeBox.Value });
            }
        }

        /// <summary>Fills the window from what it was given.</summary>
        public void InitialForm()
        {
            ShowDetails();
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Port: " + TextOf(_selectedPortName) + " (server ports: " + PortsOf(_proxy) + ")";
            yield return "Card type: " + _hwCardType;
            yield return "Screens on the port: " + CountOf(_ledDisplayInfoList) + ", physical displays: " + CountOf(PhyDisplayInfoList);
            foreach (string line in ScreensPerPort(AllCommPortLedDisplayDic))
                yield return line;
            yield return "Chip types known: " + CountOf(ChipBuildInAttributeDict) + ", sending card data: " + GivenOrNone(SenderProp);
            yield return "Product information file: " + TextOf(PRODUCT_INFOFILE);
            yield return "Demo mode: " + YesNo(IsDemoMode);
        }
    }
}
