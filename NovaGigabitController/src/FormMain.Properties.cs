/*
 * Part of the main form that holds fixed values, file path fields, the key sequences for hidden
 * functions, native imports and the ILCTFunctionForm properties. Most properties only read and
 * write backing fields. SelectedPortName, LEDDisplayInfoList and SenderReduInfoList also copy a
 * new value to _ledScreenConfig when it is not null, so a value set before _ledScreenConfig exists
 * stays only in the form.
 */
namespace Nova.GigabitController
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Nova.LCT.GigabitSystem.Common;
    using Nova.LCT.Message.Client;

    public partial class FormMain
    {
        #region 常量与路径

        /// <summary>
        /// 重新注册服务的周期，也是与服务握手的周期（毫秒）
        /// </summary>
        private const int REGISTER_TO_SERVER_INTERVAL = 10000;

        /// <summary>
        /// Windows message sent when a window of an application other than the active one is about
        /// to be activated or deactivated.
        /// </summary>
        private const int WM_ACTIVATEAPP = 0x001C;

        /// <summary>
        /// These fields are not readonly and start empty, so code that reads them before they are
        /// assigned gets an empty path or file name.
        /// </summary>
        private string SERVER_PATH = string.Empty;
        private string PLUG_IN_PATH = string.Empty;
        private string CACULATOR_PATH = string.Empty;
        private string HELP_FILE_PATH = string.Empty;
        private string MANUAL_FILE_NAME_EN = string.Empty;
        private string MANUAL_FILE_NAME_ZHCN = string.Empty;
        private string NOTE_FILE_NAME_EN = string.Empty;
        private string NOTE_FILE_NAME_ZHCH = string.Empty;

        /// <summary>
        /// 当前语言标识，如 zh-CN、en
        /// </summary>
        private string _curLangFlag = string.Empty;

        /// <summary>
        /// 扫描板程序版本信息（快速配置读取所得）
        /// </summary>
        private Nova.LCT.GigabitSystem.HWConfigAccessor.ScanBoardProgramVersion _scanBoardVersionInfo = null;

        #endregion

        #region 隐藏功能按键序列

        /// <summary>
        /// 在主窗口依次按下这些键打开隐藏功能：自检按钮、程序加载、分布式程序加载、EDID写入
        /// </summary>
        private readonly string _password = "selftest";
        private readonly string _passwordP = "loadprogram";
        private readonly string _passwordP1 = "updateprogram";
        private readonly string _passwordP2 = "program";
        private readonly string _passwordSID = "distribute";
        private readonly string _edidPW = "writeedid";

        #endregion

        #region 外部函数

        /// <summary>
        /// Ends the process given by the handle at once with the given exit code, without letting
        /// it run its own shutdown code, and returns false on failure.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool TerminateProcess(int hProcess, int exitCode);

        /// <summary>
        /// 2053芯片的Gamma表计算（厂家原生库）
        /// </summary>
        [DllImport("Gamma2053.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int Gamma(int* gammaOutput, int brightness, int refNumPerVs, int lowAshPitsImprove, bool reverse);

        /// <summary>
        /// Takes the same inputs as Gamma plus is18Bit. Both write their result through
        /// gammaOutput, so the caller must pass a pinned buffer big enough for the table, and Cdecl
        /// must match the native library.
        /// </summary>
        [DllImport("Gamma2053.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int ExtendedGamma(int* gammaOutput, int brightness, int refNumPerVs, int lowAshPitsImprove, bool reverse, bool is18Bit);

        #endregion

        #region ILCTFunctionForm 属性

        public ILCTServerBaseProxy Proxy
        {
            get { return _proxy; }
            set { _proxy = value; }
        }

        public string SelectedPortName
        {
            get { return _selectedPortName; }
            // Stores the value first, then forwards it to _ledScreenConfig. When _ledScreenConfig
            // is null, only the form's own field changes.
            set { _selectedPortName = value; if (_ledScreenConfig != null) _ledScreenConfig.SelectedPortName = value; }
        }

        public NSCardType HWCardType
        {
            get { return _hwCardType; }
            set { _hwCardType = value; }
        }

        public ScanBoardProperty ScanBoardProp
        {
            get { return _scanBoardProp; }
            set { _scanBoardProp = value; }
        }

        public List<ILEDDisplayInfo> LEDDisplayInfoList
        {
            get { return _ledDisplayInfoList; }
            set { _ledDisplayInfoList = value; if (_ledScreenConfig != null) _ledScreenConfig.LEDDisplayInfo = value; }
        }

        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic
        {
            get { return _allCommPortLedDisplayDic; }
            set { _allCommPortLedDisplayDic = value; }
        }

        public List<PhysicalDisplayInfo> PhyDisplayInfoList
        {
            get { return _phyDisplayInfoList; }
            set { _phyDisplayInfoList = value; }
        }

        public List<SenderRedundancyInfo> SenderReduInfoList
        {
            get { return _senderReduInfoList; }
            // Unlike the other forwarding setters, this one assigns only when _ledScreenConfig
            // holds a different list reference, so setting the same list again leaves
            // _ledScreenConfig untouched.
            set { _senderReduInfoList = value; if (_ledScreenConfig != null && _ledScreenConfig.SenderReduInfoList != value) _ledScreenConfig.SenderReduInfoList = value; }
        }

        public Dictionary<string, List<SenderRedundancyInfo>> SenderReduInfoDic
        {
            get { return _senderRedundancyDic; }
            set { _senderRedundancyDic = value; }
        }

        public List<SenderModulationInfo> SenderModulationInfoList
        {
            get { return _senderModulationInfoList; }
            set { _senderModulationInfoList = value; }
        }

        public Dictionary<string, List<SenderModulationInfo>> SenderModulationInfoDic
        {
            get { return _senderModulationDict; }
            set { _senderModulationDict = value; }
        }

        /// <summary>
        /// OE极性描述列表（读自OE描述文件）
        /// </summary>
        public List<OEDiscriptionItem> OEDiscriptionItemList { get; set; }

        #endregion
    }
}
