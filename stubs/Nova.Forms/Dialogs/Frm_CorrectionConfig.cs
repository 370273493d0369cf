// Stand-in for the maker's correction configuration window (Nova.LCT.GigabitSystem.UI.Frm_CorrectionConfig): lists the port, card type, screens and displays it was given.
using System;
using System.Collections.Generic;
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
