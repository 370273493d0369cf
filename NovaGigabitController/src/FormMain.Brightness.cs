/*
 * Reads and restores LED screen brightness around the lightspot-correction step by talking to
 * receiving cards through the _proxy network service. StartLightspotCorrection reads each screen's
 * current level into lastscreenLum, keyed by screen index. CloseLightspotCorrection writes those
 * saved levels back, so Start's reads must have been answered before Close can restore anything.
 * Both reading and writing take one of two paths based on the driver chip. For 2053 and ICND2153
 * chips the level is split across a computed red gamma table, a gamma max register and the global
 * brightness register, while other chips use only the global brightness register scaled to 0–255.
 * Every network step first checks DetectSeverWhenSetInfo and quietly does nothing when no
 * equipment is connected.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Net.Mail;
using System.Net.Sockets;
using System.Resources;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

using Nova.Monitoring;
using Nova;
using Nova.LCT.GigabitSystem.Common;
using Nova.Windows.Forms;
using Nova.LCT.GigabitSystem.UI;
using System.Linq;
using Nova.Monitoring.Common;
using Nova.LCT.GigabitSystem.Assistant;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.Message.Client;
using Nova.LCT.GigabitSystem.Files;
using Nova.Message.Common;
using Nova.Message.Common;
using Nova.IO.Port;
using Nova.Diagnostics;

namespace Nova.GigabitController
{
    using System.Threading;
    using System.Windows.Forms;
    using ImagequalityEngine;
    using LightspotCorrectionTool;
    using Nova.Diagnostics;
    using Nova.IO.Port;
    using Nova.LCT.GigabitSystem.Common;
    using Nova.LCT.GigabitSystem.Files;
    using Nova.LCT.GigabitSystem.HWPointDetect;
    using Nova.LCT.GigabitSystem.UI;

    /// <summary>
    /// 软件主界面
    /// </summary>
    public partial class FormMain : Form, ILCTFunctionForm
    {
        private delegate void UpdateAsynControlDele(Boolean enable);

        private delegate void ChangeSystemDisplayDele();

        private delegate void ChangeProcessStatusDele(string strMsg);

        private delegate bool RegisterToServerDele(SystemType sysType);

        private delegate void ReadSoftwareInfoCompeleteDele(object sender,
                                                    Nova.LCT.GigabitSystem.CommonInfoAccessor.CommonInfoCompeleteArgs args);

        private delegate void ChangeDeviceListDele(
            Dictionary<string, EquipmentInfo> equipmentTable);

        private delegate void ChangeSoftwareModeDele(bool isNoHardware);

        #region #变量初始化

        /// <summary>
        /// The event starts in the signaled state, so the first wait on it passes without an
        /// earlier Set.
        /// </summary>
        private static System.Threading.AutoResetEvent autoResetEvent = new System.Threading.AutoResetEvent(true);

        /// <summary>
        /// 程序语言配置文件路径
        /// </summary>
        private static string APPLICATION_LANG_PATH = System.AppDomain.CurrentDomain.BaseDirectory + "\\Lang\\";

        /// <summary>
        /// 标题栏高度
        /// </summary>
        public static int SM_CYCAPTION = 4;

        /// <summary>
        /// 小标题栏高度
        /// </summary>
        public static int SM_CYSMCAPTION = 51;

        /// <summary>
        /// 固定边框的宽度
        /// </summary>
        public static int SM_CXFIXEDFRAME = 7;

        /// <summary>
        /// 固定边框的高度
        /// </summary>
        public static int SM_CYFIXEDFRAME = 8;

        /// <summary>
        /// 获取可调边框的水平
        /// </summary>
        public static int SM_CXFRAME = 32;

        /// <summary>
        /// 可调边框的垂直高度
        /// </summary>
        public static int SM_CYFRAME = 33;

        /// <summary>
        /// 三维边框宽度
        /// </summary>
        public static int SM_CXEDGE = 45;

        /// <summary>
        /// 三维边框高度
        /// </summary>
        public static int SM_CYEDGE = 46;

        /// <summary>
        /// 不激活窗口
        /// </summary>
        public static uint SWP_NOACTIVATE = 0x0010;

        /// <summary>
        /// 保留当前大小(忽略CX和CY参数)
        /// </summary>
        public static uint SWP_NOSIZE = 0x0001;

        /// <summary>
        /// 保留当前位置(忽略X和Y参数)
        /// </summary>
        public static uint SWP_NOMOVE = 0x0002;

        /// <summary>
        /// 显示窗口
        /// </summary>
        public static uint SWP_SHOWWINDOW = 0x0040;

        /// <summary>
        /// 隐藏窗口
        /// </summary>
        public static uint SWP_HIDEWINDOW = 0x0080;

        public static uint SWP_NOZORDER = 0x0004;

        private static List<OEDiscriptionItem> _oeDiscriptionItemList = null;

        /// <summary>
        /// 灯光校正到亮度调节大约为10%（13/255）,故以此为临界值判断是否使用2053R60单降扫的gamma表值
        /// </summary>
        public static int GammaBrightMinValueFor2053 = 13;
        /// <summary>
        /// This is the percent floor for the 2053 path: at or below it, Send2053Brightness pins the
        /// gamma max register to this value and carries the rest of the level in the global
        /// brightness byte, and GetGammaTable builds its table at this percent.
        /// </summary>
        public static byte GammaBrightMinValuePercentFor2053 = 5;
        #endregion

        /// <summary>
        /// 语言配置选项
        /// </summary>
        [Serializable]
        private class LanguageConfig
        {
            /// <summary>
            /// The folder name, display text and file name of one language entry are always set
            /// together by the constructor.
            /// </summary>
            public String LangFolderName = string.Empty;
            public String LangText = String.Empty;
            public String LangFileName = String.Empty;
            public LanguageConfig(String langFolderName, String langText, String langFileName)
            {
                LangFolderName = langFolderName;
                LangText = langText;
                LangFileName = langFileName;
            }
        }

        /// <summary>
        /// Pairs a selected port name with the card type found on it.
        /// </summary>
        private class DeviceMenuInfo
        {
            private string _selectPortName;
            private NSCardType _nsCardType;

            public string SelectPortName
            {
                get { return _selectPortName; }
                set { _selectPortName = value; }
            }

            public NSCardType NSCardType
            {
                get { return _nsCardType; }
                set { _nsCardType = value; }
            }

            public DeviceMenuInfo(string selectPortName, NSCardType nsCardType)
            {
                this._selectPortName = selectPortName;
                this._nsCardType = nsCardType;
            }
        }

        /// <summary>
        /// Pairs a port name with the card type read for it.
        /// </summary>
        private class ReadSysCOMInfo
        {
            public String PortName;
            public NSCardType HWCardType;

            public ReadSysCOMInfo(String portName, NSCardType hwCardType)
            {
                PortName = portName;
                HWCardType = hwCardType;
            }
        }

        /// <summary>
        /// Identifies the functional module currently shown; the explicit values run from 0 to 19
        /// with no gaps.
        /// </summary>
        private enum CurDisplayModule
        {
            None = 0,
            ScreenConfig = 1,
            Brightness = 2,
            LibraryManager = 3,
            Correction = 4,
            DisplayCtrl = 5,
            Monitor = 6,
            FuncCard = 7,
            GlobalSetting = 8,
            CombineManager = 9,
            PointDetect = 10,
            PicturePrestore = 11,
            ColorRestroe = 12,
            ProfessorSetting = 13,
            MultiBatchControl = 14,
            ScreenEffectAdjust = 15,
            ModelId = 16,
            ErrorBitTest = 17,
            QuickScreenConfig=18,
            Imagequality = 19,
        }

        private enum LanguageType
        {
            Chinese = 0,
            English = 1,
        }

        /// <summary>
        /// Holds point-detection counts for one screen; Equals and CompareTo both use only
        /// ScreenName, so two entries with the same name but different counts are equal and sort
        /// together.
        /// </summary>
        private class EmailPointDetectInfo : ICloneable, IComparable, IEquatable<EmailPointDetectInfo>
        {
            public String ScreenName;
            public Int32 AllPointCount;
            public Int32 AllErrPointCount;
            public Int32 AllScanBCount;
            public Int32 ErrScanBCount;

            /// <summary>
            /// Copies all five fields into a new instance; the string field is copied by reference,
            /// which is harmless because strings are immutable.
            /// </summary>
            public Object Clone()
            {
                EmailPointDetectInfo returnValue = new EmailPointDetectInfo();
                returnValue.ScreenName = this.ScreenName;
                returnValue.AllErrPointCount = this.AllErrPointCount;
                returnValue.AllPointCount = this.AllPointCount;
                returnValue.AllScanBCount = this.AllScanBCount;
                returnValue.ErrScanBCount = this.ErrScanBCount;
                return returnValue;
            }

            public bool Equals(EmailPointDetectInfo other)
            {
                if (other == null)
                {
                    return false;
                }
                // The four counts are ignored; only the screen name decides equality.
                if (other.ScreenName == ScreenName)
                {
                    return true;
                }
                return false;
            }

            public override bool Equals(Object obj)
            {
                if (obj == null)
                    return false;

                EmailPointDetectInfo objAsPart = obj as EmailPointDetectInfo;
                if (objAsPart == null)
                    return false;
                else
                    return Equals(objAsPart);
            }

            /// <summary>
            /// Orders entries by ScreenName using string.CompareTo, which compares with the current
            /// culture.
            /// </summary>
            public int CompareTo(Object obj)
            {
                EmailPointDetectInfo other = obj as EmailPointDetectInfo;
                int returnValue = this.ScreenName.CompareTo(other.ScreenName);
                return returnValue;
            }
        }

        #region CCT前置步骤

        /// <summary>
        /// 灯光校正 
        /// </summary>
        void StartLightspotCorrection()
        {
            // Issues one read per screen index; each read stores a value in lastscreenLum only
            // after its reply arrives and passes verification.
            List<ILEDDisplayInfo> infoList = LEDDisplayInfoList;
            if (infoList != null && infoList.Count > 0)
            {
                for (int i = 0; i < infoList.Count; i++)
                {
                    ReadScreenLum(i);
                }
            }
        }

        /// <summary>
        /// 灯光校正关闭
        /// </summary>
        void CloseLightspotCorrection()
        {
            // Screens are matched to saved values by their index in LEDDisplayInfoList, so the
            // list order must match the order used when the levels were read.
            List<ILEDDisplayInfo> infoList = LEDDisplayInfoList;
            if (infoList != null && infoList.Count > 0)
            {
                for (int i = 0; i < infoList.Count; i++)
                {
                    // A screen that was never read, or whose read failed verification, has no
                    // entry and keeps its current brightness.
                    if (this.lastscreenLum.ContainsKey(i))
                    {
                        var les = lastscreenLum[i];
                      
                        // -1 means no value and is skipped; the read methods themselves never
                        // store -1.
                        if (les != -1)
                        {
                            SetScreenLum(i, les);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 读取亮度值
        /// </summary>
        /// <param name="selectedScreen"></param>
        void ReadScreenLum(int selectedScreen)
        {
            // Any exception is swallowed, including First finding no port whose SenderIndex
            // differs from 255, and lastscreenLum is then left unchanged for this screen.
            try
            {
                //检查连接状态
                if (!DetectSeverWhenSetInfo())
                {
                    return;
                }
                // The chip type decides which read path runs, so nothing is read without the
                // module properties.
                if (_scanBoardProp == null || _scanBoardProp.StandardLedModuleProp == null)
                {
                    return;
                }
                
                // The list includes redundancy slave ports, but both read paths query only one
                // port from it.
                List<ScannerAddr> allPortList = GetScreenAllPort(_selectedPortName, LEDDisplayInfoList, selectedScreen, _senderRedundancyDic);

                // 2053 and ICND2153 chips spread the level over the gamma max and global
                // registers, so reading the global register alone would not give the level.
                if (_scanBoardProp.StandardLedModuleProp.DriverChipType == ChipType._2053 || _scanBoardProp.StandardLedModuleProp.DriverChipType == ChipType.ICND2153)
                {
                    Read2053Brightness(allPortList, selectedScreen);
                }
                else
                {
                    ReadBrightness(allPortList, selectedScreen);
                }
            }
            catch { }

        }
        /// <summary>
        /// 2053驱动芯片开启使用读取亮度
        /// </summary>
        /// <param name="scanners"></param>
        private void Read2053Brightness(List<ScannerAddr> scanners, int selectedScreen)
        {
            if (!DetectSeverWhenSetInfo()) return;
            if (scanners != null && scanners.Count > 0)
            {
                // Entries whose SenderIndex is 255 are skipped and the first remaining one is
                // used; if none remains, First throws.
                ScannerAddr firstPort = scanners.First(a => a.SenderIndex != 255);
                // Both registers are read in one request, and the callback relies on the replies
                // coming back in this order: global brightness at res[0], gamma max at res[1].
                ReadDataStruct globalBrightReadDataStruct = new ReadDataStruct(AddressMapping.GlobalBrightnessAddr, 1, "ReadGlobalBrightness", 1000);
                ReadDataStruct readGammaMaxValue2053AddrMap = new ReadDataStruct(AddressMapping.GammaMaxValue2053Addr, 1, "ReadGammaMaxValue2053Addr", 1000);
                List<ReadDataStruct> readList = new List<ReadDataStruct>();
                readList.Add(globalBrightReadDataStruct);
                readList.Add(readGammaMaxValue2053AddrMap);

                // All result handling is inside the Then callback; lastscreenLum changes only
                // there, never before the reply.
                ScannerReader.ReadAllScannerData(_proxy, firstPort, readList).Then(res =>
                {
                    if (res != null && res.Count > 0)
                    {
                        PackageRequestReadData globalBright = res[0];
                        PackageRequestReadData gammaMaxValue = res[1];
                        if (VerifyPackageResult(globalBright) && VerifyPackageResult(gammaMaxValue))
                        {
                            // -1 marks "not computed"; if a reply has no data byte, the catch
                            // leaves it at -1 and nothing is stored.
                            int lum = -1;
                            try
                            {
                                int brightValue = globalBright.Data[0];
                                int gammaMaxValueV = gammaMaxValue.Data[0];
                                // This reverses Send2053Brightness: above the floor, that method
                                // writes global 255 and gamma max equal to the percent, so gamma
                                // max alone is the level.
                                if (brightValue == 255)
                                {
                                    lum = gammaMaxValueV;
                                }
                                else
                                {
                                    // At or below the floor the level was split between the two
                                    // registers. For example, 3 percent is written as gamma max 5
                                    // and global (3/5)*255 = 153, and 153/255*5 reads back as
                                    // about 3.
                                    lum = (int)((brightValue) / 255.0f * gammaMaxValueV);
                                }
                            }
                            catch { }

                            if (lum != -1)
                            {
                                // The entry is overwritten or added so that a later
                                // CloseLightspotCorrection can restore this screen.
                                if (lastscreenLum != null)
                                {
                                    if (lastscreenLum.ContainsKey(selectedScreen))
                                    {
                                        lastscreenLum[selectedScreen] = lum;
                                    }
                                    else
                                    {
                                        lastscreenLum.Add(selectedScreen, lum);
                                    }
                                }
                            }
                        }
                    }
                });
            }

        }

        /// <summary>
        /// 读普通亮度值
        /// </summary>
        /// <param name="scanners"></param>
        /// <param name="selectedScreen"></param>
        private void ReadBrightness(List<ScannerAddr> scanners, int selectedScreen)
        {
            //检查连接状态
            if (!DetectSeverWhenSetInfo()) return;
            if (scanners != null && scanners.Count > 0)
            {
                // Uses the same port choice as Read2053Brightness: the first port whose
                // SenderIndex is not 255.
                ScannerAddr firstPort = scanners.First(a => a.SenderIndex != 255);
                List<ScannerAddr> firstScanners = new List<ScannerAddr>();
                firstScanners.Add(firstPort);

                ReadDataStruct brightValuePercentDataStruct = new ReadDataStruct(AddressMapping.GlobalBrightnessAddr, 1, "ReadGlobalBrightness", 1000);

                // Only the global brightness register is read here, because this path writes the
                // level into that register alone.
                ScannerReader.ReadAllScannerData(_proxy, firstScanners, brightValuePercentDataStruct).Then(res =>
                {
                    if (res != null && res.Count > 0)
                    {
                        int lum = -1;
                        PackageRequestReadData globalBright = res[0];

                        if (VerifyPackageResult(globalBright))
                        {
                            // Converts the 0–255 register to a percent with integer division. For
                            // example, register 127 gives 12700/255 = 49, so a 50 percent setting
                            // written as 127 reads back as 49.
                            lum = globalBright.Data[0] * 100 / 255;
                        }

                        if (lum != -1)
                        {
                            if (lastscreenLum != null)
                            {
                                if (lastscreenLum.ContainsKey(selectedScreen))
                                {
                                    lastscreenLum[selectedScreen] = lum;
                                }
                                else
                                {
                                    lastscreenLum.Add(selectedScreen, lum);
                                }
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 设置屏体亮度
        /// </summary>
        /// <param name="selectedScreen"></param>
        void SetScreenLum(int selectedScreen, int lum)
        {
            // Exceptions, such as a bad screen index or a failed gamma table copy, are swallowed,
            // and the screen keeps its current brightness.
            try
            {
                //检查连接状态
                if (!DetectSeverWhenSetInfo())
                {
                    return;
                }
                if (_scanBoardProp == null || _scanBoardProp.StandardLedModuleProp == null)
                {
                    return;
                }
                // Writes go to every master port of the screen plus its redundancy slaves, whereas
                // reads use only one port.
                List<ScannerAddr> allPortList = GetScreenAllPort(_selectedPortName, LEDDisplayInfoList, selectedScreen, _senderRedundancyDic);

                // The chip test matches ReadScreenLum, so a value read on one path is written back
                // on the same path.
                if (_scanBoardProp.StandardLedModuleProp.DriverChipType == ChipType._2053 || _scanBoardProp.StandardLedModuleProp.DriverChipType == ChipType.ICND2153)
                {
                    Send2053Brightness(allPortList, lum);
                }
                else
                {
                    SendBrightness(allPortList, lum);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取指定屏的所有接收卡端口
        /// </summary>
        /// <param name="selectedPortName"></param>
        /// <param name="lEDDisplayInfoList"></param>
        /// <param name="selectedScreen"></param>
        /// <param name="senderRedundancyDic"></param>
        /// <returns></returns>
        private List<ScannerAddr> GetScreenAllPort(string selectedPortName, List<ILEDDisplayInfo> lEDDisplayInfoList, int selectedScreen, Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic)
        {
            List<ScannerAddr> scanners;
            // Returns null when there are no screens or when the chosen screen reports no port
            // information.
            if (lEDDisplayInfoList == null || lEDDisplayInfoList.Count == 0)
            {
                return null;
            }
            // selectedScreen must be a valid index into the screen list, otherwise the indexer
            // throws.
            ILEDDisplayInfo ledDispInfo = LEDDisplayInfoList[selectedScreen];
            List<ScreenPortAddrInfo> screenPortAddrLIst;
            ledDispInfo.GetScreenPortAddrInfo(out screenPortAddrLIst);
            if (screenPortAddrLIst == null)
            {
                return null;
            }
            scanners = new List<ScannerAddr>();
            screenPortAddrLIst.ForEach(masterPort =>
            {
                // Each master port is addressed with the scan-board broadcast address, so every
                // receiving card on that port takes the data.
                scanners.Add(new ScannerAddr(selectedPortName, masterPort.SenderIndex, masterPort.PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS));
            });

            // Redundancy links are looked up by the selected port name; with no entry for it, only
            // master ports are returned.
            if (senderRedundancyDic != null && senderRedundancyDic.Count != 0)
            {
                if (senderRedundancyDic.ContainsKey(selectedPortName))
                {
                    if (senderRedundancyDic[selectedPortName] != null && senderRedundancyDic[selectedPortName].Count != 0)
                    {
                        // Keeps only the redundancy records whose master sender/port pair is one
                        // of this screen's ports, then adds each record's slave sender/port so
                        // backup links get the same data.
                        List<SenderRedundancyInfo> allmap = senderRedundancyDic[selectedPortName].FindAll(w =>
                        {
                            return scanners.FindIndex(w1 => w1.SenderIndex == w.MasterSenderIndex && w1.PortIndex == w.MasterPortIndex) >= 0;
                        });
                        allmap.ForEach(slavePort =>
                        {
                            scanners.Add(new ScannerAddr(selectedPortName, slavePort.SlaveSenderIndex, slavePort.SlavePortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS));
                        });
                    }
                }
            }

            return scanners;
        }

        /// <summary>
        /// 发送普通功能卡的亮度
        /// </summary>
        /// <param name="scanners"></param>
        /// <param name="brightValuePercent"></param>
        private void SendBrightness(List<ScannerAddr> scanners, int brightValuePercent)
        {
            if (!DetectSeverWhenSetInfo()) return;
            // The percent maps linearly to 0–255 and is truncated. For example, 50 gives 127.5,
            // stored as 127, and 100 gives 255.
            WriteDataStruct brightValuePercentDataStruct = new WriteDataStruct(AddressMapping.GlobalBrightnessAddr, new byte[] { (byte)((brightValuePercent / 100.0f) * 255) }, "", 1000);
            ScannerSender.SendAllScannerData(_proxy, scanners, brightValuePercentDataStruct).Then(res =>
            {
                // The brightness is flagged for saving to hardware only when every port
                // acknowledges.
                if (VertifyResIsOk(res))
                {
                    if (_saveDataToHWInfo != null)
                    {
                        _saveDataToHWInfo.IsSaveBrightAdjustInfo = true;
                    }
                }
            });

        }

        /// <summary>
        /// 发送2053功能卡单8Bt的亮度 和GammaPara
        /// </summary>
        /// <param name="scanners"></param>
        /// <param name="brightValuePercent"></param>
        private void Send2053Brightness(List<ScannerAddr> scanners, int brightValuePercent)
        {
            //检查连接状态
            if (!DetectSeverWhenSetInfo()) return;

            // Building the table also copies it into _scanBoardProp.RedGammaTable; if the gamma
            // calculation fails, nothing is sent.
            byte[] gammaTable = GetGammaTable(brightValuePercent);
            if (gammaTable == null)
                return;
            WriteDataStruct redGammaTableADDR = new WriteDataStruct(AddressMapping.RedGammaTableAddr, gammaTable, "", 1000);
            WriteDataStruct gammaMaxValueDataStruct;
            WriteDataStruct globalBrightDataStruct;

            // At or below 5 percent, gamma max stays at 5 and the global register supplies the
            // fraction; for example, 2 percent gives global (2/5)*255 = 102, and 0 percent gives
            // 0.
            if (brightValuePercent <= GammaBrightMinValuePercentFor2053)
            {
                gammaMaxValueDataStruct = new WriteDataStruct(AddressMapping.GammaMaxValue2053Addr, new byte[] { GammaBrightMinValuePercentFor2053 }, "", 1000);
                globalBrightDataStruct = new WriteDataStruct(AddressMapping.GlobalBrightnessAddr, new byte[] { (byte)(((float)brightValuePercent / GammaBrightMinValuePercentFor2053) * 255) }, "", 1000);
            }
            else
            {
                // Above the floor, gamma max carries the percent directly and global brightness is
                // full scale.
                gammaMaxValueDataStruct = new WriteDataStruct(AddressMapping.GammaMaxValue2053Addr, new byte[] { (byte)brightValuePercent }, "", 1000);
                globalBrightDataStruct = new WriteDataStruct(AddressMapping.GlobalBrightnessAddr, new byte[] { 255 }, "", 1000);
            }

            // The writes are ordered as table, gamma max, global brightness, and
            // GetspecifySendScannerDatas keeps this order for each port.
            List<WriteDataStruct> globalBrightnessList = new List<WriteDataStruct> { redGammaTableADDR, gammaMaxValueDataStruct, globalBrightDataStruct };
            List<SpecifySendScannerData> specifySendScannerDatas = GetspecifySendScannerDatas(scanners, globalBrightnessList);
            ScannerSender.SendAllScannerData(_proxy, specifySendScannerDatas).Then(res =>
            {
                if (VertifyResIsOk(res))
                {
                    if (_saveDataToHWInfo != null)
                    {
                        _saveDataToHWInfo.IsSaveBrightAdjustInfo = true;
                    }
                }
            });
        }

        /// <summary>
        /// 扫描板是否正确应答
        /// </summary>
        /// <param name="package"></param>
        /// <returns></returns>
        private bool VerifyPackageResult(PackageBase package)
        {
            if (package == null)
            {
                return false;
            }
            // A reply is good only if the package result is general, the communication result is
            // correct and the ack code is 0; a null package fails.
            if (package.PackResult == PackageResults.general && package.CommResult == CommResults.correct && package.AckCode == 0)
            {
                return true;
            }
            return false;
        }

        private bool VertifyResIsOk(List<bool> res)
        {
            // An empty or null result list counts as failure, so a send that reached no port does
            // not set the save flag.
            if (res == null || res.Count == 0)
            {
                return false;
            }
            // One false entry, meaning one port that did not confirm the write, is enough to fail
            // the whole batch.
            for (int i = 0; i < res.Count; i++)
            {
                if (!res[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null if either list is null or empty.
        /// </summary>
        private List<SpecifySendScannerData> GetspecifySendScannerDatas(List<ScannerAddr> scanners, List<WriteDataStruct> writeDataStructs)
        {
            if (scanners == null || scanners.Count == 0 || writeDataStructs == null || writeDataStructs.Count == 0)
            {
                return null;
            }
            List<SpecifySendScannerData> scannerData = new List<SpecifySendScannerData>();
            // Builds one entry per port and per write, grouped by port. For example, 2 ports and 3
            // writes give 6 entries: port 0's three writes, then port 1's three.
            for (int i = 0; i < scanners.Count; i++)
            {
                for (int j = 0; j < writeDataStructs.Count; j++)
                {
                    scannerData.Add(new SpecifySendScannerData(scanners[i], writeDataStructs[j]));
                }
            }
            return scannerData;
        }

        /// <summary>
        /// 获取gamma表
        /// </summary>
        /// <returns></returns>
        private unsafe byte[] GetGammaTable(int brightValuePercent)
        {
            // The 512 bytes hold 256 16-bit gamma entries; this first array is replaced by the
            // result of GetGammaTableValue.
            byte[] gammaTable = new byte[512];
            int refNumPerVs = 0;
            ScannerCapabilitySUM2030 currentScannerCapability = new ScannerCapabilityICN2053();
            currentScannerCapability.UpdateParameters(_scanBoardProp, _senderProp.FieldRate);
            // RefNumPerVs comes from an ICN2053 capability object updated with the current scan
            // board properties and the sender field rate, and is then scaled by 60.
            refNumPerVs = (int)(currentScannerCapability.RefNumPerVs * (_senderProp.FieldRate / _senderProp.FieldRate) * 60.0);

            int[] gammaOutput = new int[256];
            // The percent is scaled onto 0–65535; for example, 50 gives 32767.
            int brightness = (int)((brightValuePercent / 100.0f) * 65535.0f);

            int rAberrationOptimize;//R通道校正disable
            int lowAshPitImprove;//r低灰pit改善
            bool bReverse;
            int result = 0;

            // This floor test uses GammaBrightMinValueFor2053 (13), while the substituted
            // brightness uses GammaBrightMinValuePercentFor2053 (5). As a result, any percent up
            // to 13 builds the table at 5 percent, which is 3276.
            if (brightValuePercent <= GammaBrightMinValueFor2053)
            {
                brightness = (int)((GammaBrightMinValuePercentFor2053 / 100.0f) * 65535.0f);
            }

            // Both correction settings are read from the chip property cast to
            // Chip2053ExtendPropety; the R aberration flag becomes the bReverse argument.
            rAberrationOptimize = (_scanBoardProp.ChipPropey as Chip2053ExtendPropety).RAberrationOptimize ? 1 : 0;

            lowAshPitImprove = (_scanBoardProp.ChipPropey as Chip2053ExtendPropety).RLowAshPitsImprove;

            // gammaOutput is pinned so the gamma routines can fill its 256 ints through the
            // pointer.
            fixed (int* p = &gammaOutput[0])
            {
                bReverse = rAberrationOptimize != 0 ? true : false;
                // The 18-bit model uses ExtendedGamma, where a negative result means failure;
                // either failure makes the method return null.
                if (_scanBoardProp.Enable18BitModel)
                {
                    if ((result = ExtendedGamma(p, brightness, refNumPerVs, lowAshPitImprove, bReverse, true)) < 0)
                    {
                        return null;
                    }
                }
                else
                {
                    // Without the 18-bit model, Gamma is used, and any nonzero result counts as
                    // failure.
                    result = Gamma(p, brightness, refNumPerVs, lowAshPitImprove, bReverse);
                    if (result != 0)
                    {
                        return null;
                    }
                }
            }
            gammaTable = GetGammaTableValue(gammaOutput);
            // Overwrites the first 512 bytes of the cached red gamma table, so RedGammaTable must
            // be at least that long or the copy throws.
            Array.Copy(gammaTable, _scanBoardProp.RedGammaTable, gammaTable.Length);
            return gammaTable;
        }

        private byte[] GetGammaTableValue(int[] gammaArray)
        {
            byte[] bs = new byte[(int)gammaArray.Length * 2];
            // Each value is written little-endian, low byte then high byte, and only its low 16
            // bits are kept; for example, 0x1234 becomes 0x34, 0x12.
            for (int j = 0, i = 0; i < gammaArray.Length; j++, i++)
            {
                bs[j] = (byte)(gammaArray[i]);
                j++;
                bs[j] = (byte)(gammaArray[i] >> 8);
            }
            return bs;
        }

        /// <summary>
        /// 检查后台节点服务是否已连接
        /// </summary>
        private bool DetectSeverWhenSetInfo()
        {
            // Connected means a proxy exists and its equipment table has at least one entry;
            // otherwise every caller returns without doing anything.
            if (_proxy == null)
            {
                return false;
            }
            if (!(_proxy.EquipmentTable.Count > 0))
            {
                return false;
            }
            return true;
            
        }

        #endregion

    }
}
