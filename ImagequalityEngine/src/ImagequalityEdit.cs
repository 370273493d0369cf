/*
 * Hosts a Windows Forms editor that launches an external quality-adjust program and shuts it down
 * again when the form closes. The start button checks that screen information is loaded, picks one
 * of two executable paths from the device's function table, starts a file watcher and then the
 * process with the UI language as its argument. Closing stops the TCP server, kills the processes,
 * stops the watcher and raises the closed event. Assigning the port dictionary refills the port
 * combo box from the server proxy's equipment table. Localised text comes from a hash table loaded
 * by UpdateLanguage, and static wrappers pass colour and gamma calculations to
 * Nova.Correct.Calculation.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using Nova.Control.ColorGamut;
using Nova.Resource.Language;
using Nova.Control.Panel;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.UI;
using Nova.LCT.Message.Client;
using System.Threading;
using Nova.LCT.GigabitSystem.Correction;
using Newtonsoft.Json;
using Nova.Equipment.Protocol.TGProtocol;
namespace ImagequalityEngine
{
    public partial class ImagequalityEdit : Form
    {
        #region 
        string _curOriginalName = string.Empty;
         #endregion
        #region 构造和变量
        #region 
        /// <summary>
        /// These are the standard Win32 values; calling ReleaseCapture and then SendMessage(handle,
        /// WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0) is the usual way to let a mouse drag move a
        /// window by its client area.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        #endregion

        /// <summary>
        /// 串口参数信息 list< ILEDDisplayInfo>
        /// </summary>
        private Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic = null;
        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic
        {
            get { return _allCommPortLedDisplayDic; }
            // Besides storing the dictionary, the setter rebuilds the port list from the server
            // proxy, so assigning it while _serverProxy is null only stores the value and leaves
            // the combo box as it was.
            set
            {
                _allCommPortLedDisplayDic = value;
                if (_serverProxy != null)
                {
                    // The array is sized from the key count before the lock is taken, and CopyTo
                    // inside the lock fills it.
                    string[] equipmentKeyList = new string[_serverProxy.EquipmentTable.Keys.Count];
                    this.comboBox_SerilPort.Items.Clear();
                    // The equipment table is shared with the proxy, so keys and entries are read
                    // only while holding EquimentObject.
                    lock (_serverProxy.EquimentObject)
                    {
                        _serverProxy.EquipmentTable.Keys.CopyTo(equipmentKeyList, 0);
                        for (int i = 0; i < equipmentKeyList.Length; i++)
                        {
                            EquipmentInfo retEquipmentInfo = _serverProxy.EquipmentTable[equipmentKeyList[i]] as EquipmentInfo;
                            // Only equipment whose module ID passes IsSystemController is listed,
                            // so other equipment in the table never appears in the combo box.
                            if (Nova.LCT.GigabitSystem.Common.CustomTransform.IsSystemController((int)(retEquipmentInfo.ModuleID)))
                            {
                                comboBox_SerilPort.Items.Add(equipmentKeyList[i]);

                            }
                        }
                        // The default port is the first copied key, taken whether or not that
                        // entry passed the controller filter above; with an empty table the
                        // previous selection stays.
                        if (equipmentKeyList.Count() > 0)
                        {
                            _selectedPortName = equipmentKeyList[0];
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 修正管理器
        /// </summary>
        private Nova.LCT.GigabitSystem.Correction.CorrectionManager _coefManger = null;
        TcpServer server;
        /// <summary>
        /// Working directory given to every process this form starts, so relative paths inside the
        /// started tool resolve against LCTQuality\bin rather than the tool's own folder.
        /// </summary>
        string strtPath = Application.StartupPath + "\\LCTQuality\\bin";
        private List<ColorGamut> _colorGamuts = new List<ColorGamut>();
        private bool _isopen22bit2 = false;
        private bool _isopenSGrayCoefficient2 = false;
        /// <summary>
        /// 写入色域文件
        /// </summary>
        private readonly string _colorPath = Application.StartupPath + "\\colorgamut2.cfg";
        /// <summary>
        /// 写入Gamma文件
        /// </summary>
        private readonly string _gammaPath = Application.StartupPath + "\\Gamma2.8_18bitLC_step8_OFSET16";
        /// <summary>
        /// ICC填充的8个坐标点
        /// </summary>
        private List<ColorGamut> _colorCoordinatesSource = new List<ColorGamut>();
        /// <summary>
        /// _colorCoordinatesSource中，索引为0的项名
        /// </summary>
        private readonly string _originalName = "Original";
        /// <summary>
        /// _colorCoordinatesSource中，索引为1的项名
        /// </summary>
        private readonly string _targetName = "Target";
        /// <summary>
        /// 是否支持18bit
        /// </summary>
        bool _is18bit = false;
        /// <summary>
        /// 是否升级到支持18bit
        /// </summary>
        bool _isSupport18Bit = false;
        private bool _haveColorGamut = false;
        private bool _haveGary = false;

        #endregion 
        #region
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="serverProxy"></param>
        /// <param name="lang"></param>
        /// <param name="senderProp"></param>
        public ImagequalityEdit(Nova.LCT.Message.Client.ILCTServerBaseProxy serverProxy, string lang,SenderProperty senderProp)
        {
            InitializeComponent();

            this._senderProp = senderProp;
            // The watcher is only created here; RunNewImagequalityEngine starts it and
            // StopNewImagequalityEngine stops it.
            fileWather = new NovaFileSystemWather(Nova.LCT.GigabitSystem.Common.ConstValue.CONFIG_FOLDER, NewImagequalityEngineName);
            _testToolsLangFlag = lang;
            // While this form is open, monitor data sending is stopped and the proxy's
            // auto-connect is switched off.
            Nova.LCT.GigabitSystem.MonitorClientManager.MonitorClient.Instance().StopMonitorDataSend("ImagequalityEdit");
            serverProxy.SetAutoConnectSwitch(false);
            colorGamut_colorAdjust.IsMouseOper = false;
        }

        /// <summary>
        /// 启动新画质
        /// </summary>
        /// <param name="sender">事件参数发送方</param>
        /// <param name="e">事件参数</param>
        private void crystalButton_start_Click(object sender, EventArgs e)
        {
            try
            {
                if (LEDDisplayInfoList == null)
                {
                    string msg = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                    ShowProcessForm(msg, false);
                    return;
                }
                // func must hold the IsSupportQualityAdjust2 key; if func is null or lacks it, the
                // indexer throws and the empty catch ends the click with no message.
                if (func[ScannerFunctionListEnum.IsSupportQualityAdjust2])
                {
                    RunNewImagequalityEngine(NewImagequalityEngine2Path);
                }
                else
                {
                    RunNewImagequalityEngine(NewImagequalityEnginePath);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 运行新画质
        /// </summary>
        /// <param name="path">新画质的路径</param>
        public void RunNewImagequalityEngine(string path)
        {
            string runPath = path;
            // The watcher starts before the process so that files written as soon as the tool
            // launches are seen; the result of StartProcess is not checked.
            fileWather.Start();
            StartProcess(runPath, _testToolsLangFlag);
        }
        #endregion

        #region 停止和结束检测
        /// <summary>
        /// 停止
        /// </summary>
        public void StopNewImagequalityEngine()
        {
            // Both names are "QualityAdjust", so the first call already ends every process with
            // that name and the second normally finds none; the watcher is stopped afterwards
            // either way.
            KillProcess(NewImagequalityEngineName);
            KillProcess(NewImagequalityEngine2Name);
            fileWather.Stop();
        }

        /// <summary>
        /// 结束指定名称的进程
        /// </summary>
        /// <param name="processName">进程名称</param>
        private void KillProcess(string processName)
        {
            Process[] processes = Process.GetProcessesByName(processName);
            if (processes != null && processes.Length != 0)
            {
                foreach (Process process in processes)
                {
                    // Kill can throw for a process that has already exited or cannot be accessed;
                    // catching per process lets the loop go on to the rest.
                    try
                    {
                        process.Kill();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 启动进程
        /// </summary>
        /// <param name="runpath">程序路径</param>
        /// <param name="args">启动参数</param>
        /// <returns>是否启动成功</returns>
        private bool StartProcess(string runpath, string args)
        {
            Process process = new Process();
            process.StartInfo.FileName = runpath;
            // The argument is the language flag passed in from the constructor, "zh-CN" unless
            // changed.
            process.StartInfo.Arguments = args;
            process.StartInfo.WorkingDirectory = strtPath;
            process.EnableRaisingEvents = true;
            if (process.Start())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 点关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImagequalityEdit_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Shutdown order is server, external tools, then the HClosedEvent notification, so
            // listeners run only after the child processes have been asked to end.
            if (server != null)
            {
                server.stopService();
            }
            StopNewImagequalityEngine();
            if (HClosedEvent != null)
            {
                HClosedEvent();
            }
        }

        /// <summary>
        /// 网络连接状态改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnConnectChanged(object sender, Nova.SiteManager.SiteStatusChangedEventArgs args)
        {
            // The event can arrive on a background thread after the form is gone; without this
            // check Invoke would throw on a disposed form or one with no handle.
            if (this.IsDisposed || !this.IsHandleCreated) return;
            this.Invoke(new Action(() =>
            {
                // Smart brightness for the selected port and screen is turned off while connected
                // and turned back on when the connection drops.
                if (args.bConnect)
                {
                    Debug.WriteLine("网络连接成功！");
                    Nova.LCT.GigabitSystem.MonitorClientManager.MonitorClient.Instance().SetIsEnableSmartBright(_selectedPortName, _curSelectScreenIndex, false);
                }
                else
                {
                    Debug.WriteLine("网络连接断开！");
                    Nova.LCT.GigabitSystem.MonitorClientManager.MonitorClient.Instance().SetIsEnableSmartBright(_selectedPortName, _curSelectScreenIndex, true);
                }
            }));
        }

        /// <summary>
        /// 更新多语言
        /// </summary>
        /// <param name="langFileName">语言文件</param>
        /// <param name="proxyLangName"></param>
        /// <returns></returns>
        public bool UpdateLanguage(string langFileName, string proxyLangName)
        {
            // Control captions are updated first, then the "ImagequalityEdit_String" section
            // replaces _hsLangTable; the method reports true whatever these calls do.
            MultiLanguageUtils.UpdateLanguage(langFileName, this);
            MultiLanguageUtils.ReadLanguageResource(langFileName, "ImagequalityEdit_String", ref _hsLangTable);
            return true;
        }

        /// <summary>
        /// 获取多语言信息
        /// </summary>
        /// <param name="mark">标识</param>
        /// <param name="defaultStr">默认值</param>
        /// <returns></returns>
        public string GetLanguageInfo(string mark, string defaultStr)
        {
            // Keys are matched in lower case, so GetLanguageInfo("ScreenListisNull", "…") looks up
            // "screenlistisnull"; before UpdateLanguage has loaded the table, the default string
            // is returned, and a null mark throws.
            if (_hsLangTable != null && _hsLangTable.Contains(mark.ToLower()))
            {
                return (string)_hsLangTable[mark.ToLower()];
            }
            else return defaultStr;
        }

        #region
        private ILCTServerBaseProxy _serverProxy = null;

        /// <summary>
        /// 选择的屏体索引
        /// 主控串口名称
        /// </summary>
        public int _curSelectScreenIndex = -1;
        private string _selectedPortName = string.Empty;

        #endregion

        /// <summary>
        /// 是否上了年限
        /// </summary>
        bool _isDemoMode = false;
        /// <summary>
        /// 是否点了Y修正系数
        /// </summary>
        bool _isopenSGrayCoefficient = false;
        /// <summary>
        /// 是否点了22bit
        /// </summary>
        bool _isopen22bit = false;
        /// <summary>
        /// 显示屏信息数组
        /// </summary>
        private List<ILEDDisplayInfo> _ledDisplayInfoList = null;
        /// <summary>
        /// 物理屏信息数组
        /// </summary>
        private List<PhysicalDisplayInfo> _phyDisplayInfoList = null;
        /// <summary>
        /// Function-support flags for the device, keyed by function; it starts null and must be
        /// filled before the start button is clicked.
        /// </summary>
        public Dictionary<ScannerFunctionListEnum, bool> func = null;

        /// <summary>
        /// 多语言HASH表 
        /// </summary>
        private Hashtable _hsLangTable = null;

        LastStatusdata _lastInfoList = new LastStatusdata();
        Color _LastGrayColor = Color.White;

        byte xbitdata = 0x00;

        /// <summary>
        /// 处理窗体
        /// </summary>
        private Form_ProcessingEx _processForm = null;
        /// <summary>
        /// 新画质的路径
        /// </summary>
        private string NewImagequalityEnginePath = Application.StartupPath + "\\LCTQuality\\QualityAdjust\\QualityAdjust\\QualityAdjust.exe";
        /// <summary>
        /// Used instead of NewImagequalityEnginePath when func reports IsSupportQualityAdjust2.
        /// </summary>
        private string NewImagequalityEngine2Path = Application.StartupPath + "\\LCTQuality\\QualityAdjust2\\QualityAdjust\\QualityAdjust.exe";
        /// <summary>
        /// 新画质的名称
        /// </summary>
        private string NewImagequalityEngineName = "QualityAdjust";
        private string NewImagequalityEngine2Name = "QualityAdjust";
        /// <summary>
        /// 工具语言标识
        /// </summary>
        private string _testToolsLangFlag = "zh-CN";
        /// <summary>
        /// 针对左面吸取时的数据接收事件
        /// </summary>
        private System.Threading.AutoResetEvent au = new System.Threading.AutoResetEvent(false);

        /// <summary>
        /// 针对左面的亮度吸取-201-2-10
        /// </summary>
        private System.Threading.AutoResetEvent auBright = new System.Threading.AutoResetEvent(false);
        /// <summary>
        /// 记录原始的Gamma值
        /// </summary>
        private ScanBoardGammaBackUpInfo _scanBoardGammaBackUp = new ScanBoardGammaBackUpInfo();
        /// <summary>
        /// 发送卡属性
        /// </summary>
        private SenderProperty _senderProp = new SenderProperty();
        /// <summary>
        /// 测量后的色域
        /// </summary>
        private ColorGamutMode measuredcolorGamut = new ColorGamutMode();
        #endregion

        readonly string STR_TAG_ISpecialRegister = "ISpecialRegister";
        #region ICC色域校调

        // The colour libraries ColorGamutICC.dll, ColorTemper.dll and IcnGamma.dll exist only as
        // Windows DLLs; the same entry points are served by the managed stand-ins in
        // Nova.Correct.Calculation, so these keep the imports' names and signatures.

        /// <summary>
        /// Matrix coefficients (10000 = 1.0) that make the LED primaries show the original
        /// (target) gamut; WhiteLumRatio is the share of the LED white's luminance kept.
        /// </summary>
        static double ICCMatrixCoef(
                                //--输出
                                Int16[] pMatTRCCoef,
                                out double WhiteLumRatio,  //LED基色色域坐标矫正矩阵系数(10000倍整数)!
                                //---输入参数
                                DoubleColorGamutPARM OrgColorGamut,  //原始Gamut值
                                DoubleColorGamutPARM LEDColorGamut,  //LED基色Gamut值
                                OnePointLxy TargetTemp,
                                OnePointLxy TestTemp
                                )
        {
            // The gamuts are flattened into six-element arrays ordered red x, red y, green x,
            // green y, blue x, blue y, and each white point is passed as its x and y; the caller
            // must supply pMatTRCCoef already allocated for the callee to fill.
            return Nova.Correct.Calculation.ColorGamutICC.ICCMatrixCoef(pMatTRCCoef, out WhiteLumRatio,
                new[] { OrgColorGamut.Red_x, OrgColorGamut.Red_y, OrgColorGamut.Green_x, OrgColorGamut.Green_y, OrgColorGamut.Blue_x, OrgColorGamut.Blue_y },
                new[] { LEDColorGamut.Red_x, LEDColorGamut.Red_y, LEDColorGamut.Green_x, LEDColorGamut.Green_y, LEDColorGamut.Blue_x, LEDColorGamut.Blue_y },
                TargetTemp.x, TargetTemp.y, TestTemp.x, TestTemp.y);
        }

        static double GetColorTemperatureFromXY(
                                //---输入参数--------------------
                                double x, //x色度坐标
                                double y, //y色度坐标
                                //---输出参数-------------
                                out double Tc//相关色温
                                )
        {
            // Passes the coordinates straight through; Tc receives the correlated colour
            // temperature and the return value is whatever ColorTemper returns.
            return Nova.Correct.Calculation.ColorTemper.GetColorTemperatureFromXY(x, y, out Tc);
        }

        static double GetXYFromTemperature(//---输入参数--------------------
                                double Tc, //相关色温
                                //---输出参数-------------
                                out double x, //x色度坐标
                                out double y //y色度坐标
                                )
        {
            // Inverse of GetColorTemperatureFromXY: a colour temperature in, x and y chromaticity
            // out.
            return Nova.Correct.Calculation.ColorTemper.GetXYFromTemperature(Tc, out x, out y);
        }

        /// <summary>
        /// Needs an unsafe context, and GammaOutput must point to a buffer of 256 ints.
        /// </summary>
        static unsafe int CalibrationGamma(int* GammaOutput, int nRefreshRate)
        {
            // The gamma table is computed into a managed array first and copied to the native
            // buffer only when the call succeeds.
            int[] table = new int[Nova.Correct.Calculation.IcnGamma.TableEntries];
            int result = Nova.Correct.Calculation.IcnGamma.CalibrationGamma(table, nRefreshRate);
            // On a negative result nothing is written, so GammaOutput keeps its earlier contents
            // and the caller must check the return value.
            if (result >= 0)
            {
                // The copy writes table.Length ints, so the buffer must hold at least
                // IcnGamma.TableEntries values.
                for (int i = 0; i < table.Length; i++)
                {
                    GammaOutput[i] = table[i];
                }
            }
            return result;
        }

        #endregion
        private System.ComponentModel.IContainer components = null;
        

        /// <summary>
        /// Watches the configuration folder for the quality-adjust tool; it runs only between
        /// RunNewImagequalityEngine and StopNewImagequalityEngine.
        /// </summary>
        private NovaFileSystemWather fileWather;
    }
}
