/*
 * Part of the image-quality editing form that reads a receiver card's live state through the
 * server proxy and caches it in `_lastInfoList`. `GetAliveScan` finds the first responding
 * receiver card for a screen, and the other methods use its sender, port and scanner indexes to
 * address that card. `GetScanFunction` uses that card to fetch its function list. `GetHardMessage`
 * reads the online correction parameters and gamma tables, checks the gray-bit setting, copies
 * driver-chip PM data, and then reads chip-specific registers. Each hardware call is asynchronous
 * and is turned into a blocking call with an `AutoResetEvent` that the reply callback sets, so
 * these methods stall the calling thread until a reply arrives or a timeout passes.
 */
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Correction;
using Nova.LCT.GigabitSystem.Log;
using Nova.LCT.Message.Client;
using Nova.Message.Common;
using Nova.Resource.Language;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using PollingScannerRegister = Nova.LCT.GigabitSystem.PollingScannerRegister;
using HWConfigAccessor = Nova.LCT.GigabitSystem.HWConfigAccessor;
using ChipDataClass = Nova.LCT.GigabitSystem.ChipDataClass;
using Equipment = Nova.Equipment;

namespace ImagequalityEngine
{
    public partial class ImagequalityEdit : Form
    {
        /// <summary>
        /// Every accessor and read request in this part is built on this proxy, so it must be
        /// assigned before any hardware query runs.
        /// </summary>
        public ILCTServerBaseProxy ServerProxy { get { return _serverProxy; } set { _serverProxy = value; } }
        /// <summary>
        /// `GetAliveScan` refuses to search when this is the empty string, and the special-register
        /// read in `GetHardMessage` is sent on this port rather than on the combo box text.
        /// </summary>
        public string SelectedPortName { get { return _selectedPortName; } set { _selectedPortName = value; } }



        /// <summary>
        /// Write-only flag; the setter stores the value only when it differs from the current one.
        /// </summary>
        public bool IsDemoMode
        {
            set
            {
                if (_isDemoMode != value)
                {
                    _isDemoMode = value;

                }

            }
        }
        /// <summary>
        /// `GetHardMessage` indexes this list with `_curSelectScreenIndex`, so that index must be
        /// in range before a read.
        /// </summary>
        public List<ILEDDisplayInfo> LEDDisplayInfoList
        {
            get
            {
                return _ledDisplayInfoList;
            }

            set
            {
                _ledDisplayInfoList = value;
            }
        }

        public List<PhysicalDisplayInfo> PhyDisplayInfoList
        {
            get
            {
                return _phyDisplayInfoList;
            }

            // Assigning null replaces the list with a new empty one. Otherwise the existing list
            // instance is cleared and refilled, so holders of the old reference see the new
            // contents.
            set
            {
                if (null == value)
                {
                    _phyDisplayInfoList = new List<PhysicalDisplayInfo>();
                    return;
                }
                if (_phyDisplayInfoList != null)
                {
                    _phyDisplayInfoList.Clear();
                }
                else
                {
                    _phyDisplayInfoList = new List<PhysicalDisplayInfo>();
                }
                for (int i = 0; i < value.Count; i++)
                {
                    // An entry is kept only if every `LedInfoDic` value is a non-null, non-empty
                    // list with no null items. An entry whose dictionary is empty passes
                    // unchanged.
                    bool enableAdd = true;
                    foreach (KeyValuePair<string, List<ILEDDisplayInfo>> led in value[i].LedInfoDic)
                    {
                        if (led.Value == null || led.Value.Count == 0) { enableAdd = false; break; }
                        foreach (ILEDDisplayInfo info in led.Value)
                        {
                            if (null == info) { enableAdd = false; break; }
                        }
                    }
                    if (enableAdd)
                    {
                        _phyDisplayInfoList.Add(value[i]);
                    }
                }

            }
        }

        public event HClosed HClosedEvent;//关闭事件
        /// <summary>
        /// Returns `func` only after the card's function list has been fetched. `func` is replaced
        /// only when the query succeeds and the dictionary contains `Func_Support_LS9935T`;
        /// otherwise the previous value is returned. Returns null when no live receiver card is
        /// found.
        /// </summary>
        private Dictionary<ScannerFunctionListEnum, bool> GetScanFunction(ILEDDisplayInfo ledDisplay)
        {
            AutoResetEvent locker = new AutoResetEvent(false);
            //获取活动状态的接收卡
            PollingScannerRegister.PollingScannerRegisterAccessor.PackInfo link = GetAliveScan(ledDisplay);
            if (null != link)
            {
                //查询接收卡功能列表是否有数据
                HWConfigAccessor.ScannerFunctionManagmentAccessor accessor = new HWConfigAccessor.ScannerFunctionManagmentAccessor(_serverProxy);
                ScanBoardPosition scanPosition = new ScanBoardPosition();
                scanPosition.SenderIndex = link.Sender;
                scanPosition.PortIndex = link.Port;
                scanPosition.ScanBdIndex = link.Scanner;
                // The callback runs on another thread and always sets the event, whether the query
                // succeeded or failed, so the wait below ends in both cases.
                accessor.GetSannerFunctionList(link.Com, scanPosition, (result, info) =>
                {
                    if (result)
                    {
                        if (info.ScannerFunctionDic?.Keys.Count > 0 && info.ScannerFunctionDic.ContainsKey(ScannerFunctionListEnum.Func_Support_LS9935T))
                        {
                            func = info.ScannerFunctionDic;
                        }
                    }
                    else
                    {
                        SystemLogCtrl.Error($"FormMain >> GetScanFunction >> GetScannerFunctionListFail");
                    }
                    locker.Set();
                });
                // This wait has no timeout, so the caller blocks until the callback fires.
                locker.WaitOne();
                return func;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Asks the polling accessor for the first live receiver card on `_selectedPortName` for
        /// the given screen. Waits up to 5 seconds and returns the `PackInfo` that addresses it, or
        /// null.
        /// </summary>
        private PollingScannerRegister.PollingScannerRegisterAccessor.PackInfo GetAliveScan(ILEDDisplayInfo ledDisplay)
        {
            AutoResetEvent locker = new AutoResetEvent(false);
            //查询
            PollingScannerRegister.PollingScannerRegisterAccessor pollingaccessor = new PollingScannerRegister.PollingScannerRegisterAccessor(_serverProxy);
            PollingScannerRegister.PollingScannerRegisterAccessor.PackInfo linkInfo = null;
            // An empty port name or a null screen makes the method return immediately without
            // sending anything.
            if ("" == _selectedPortName || null == ledDisplay)
            {
                SystemLogCtrl.Error($"#dev01 >> FormMain >> GetScanFunction >> param is null,_selectedPortName：{_selectedPortName}");
                return null;
            }
            pollingaccessor.GetFirstAliveScan(_selectedPortName, ledDisplay).Then(ren =>
            {
                linkInfo = ren;
                locker.Set();
            }
            );
            // On timeout the method logs and returns whatever `linkInfo` holds, which is null
            // unless the callback has already run.
            if (!locker.WaitOne(5000, false))
            {
                SystemLogCtrl.Error($"#dev01 >> FormMain >> GetScanFunction >> locker.WaitOne == false");
            }
            return linkInfo;
        }
        /// <summary>
        /// 获取接收卡上最新的硬件校正系数
        /// </summary>
        private bool GetHardMessage(out byte[] RecvCardParam, ref string str)
        {
            // On success `RecvCardParam` receives a copy of the card parameters and the method
            // returns true. On every false return `str` carries a localized message for the user.
            RecvCardParam = null;
            bool result = false;
            string serilName = comboBox_SerilPort.Text;
            // The card address found here (sender, port, scanner) is reused by every read that
            // follows in this method.
            PollingScannerRegister.PollingScannerRegisterAccessor.PackInfo link = GetAliveScan(_ledDisplayInfoList[_curSelectScreenIndex]);
            if (null == link)
            {
                //获取接收卡参数
                SystemLogCtrl.Error($"#dev01 >> TcpServer >> ImagequalityEdit_Load  获取活动状态接收卡参数失败");
                str = GetLanguageInfo("GetScanerFileFild", "获取接收卡参数失败！");
                return false;
            }

            // `ComPort` comes from the serial-port combo box text, while `GetAliveScan` searched
            // on `_selectedPortName`.
            ScreenRequestParam requestParam = new ScreenRequestParam();
            requestParam.ScreenIndex = _curSelectScreenIndex;
            requestParam.ComPort = serilName;
            requestParam.SenderIndex = link.Sender;
            requestParam.Port = link.Port;
            requestParam.RecvCardIndex = link.Scanner;
            CorrectionEnterParam param = null;
            try
            {
                result = _coefManger.GetOnlineParamFromHardware(requestParam, out param);
                if (!result)
                {
                    SystemLogCtrl.Error($"#dev01 >> TcpServer >> ImagequalityEdit_Load  获取接收卡参数失败");
                    str = GetLanguageInfo("GetScanerFileFild", "获取接收卡参数失败！");
                    return false;
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error($"#dev01 >> TcpServer >> ImagequalityEdit_Load error:{ex.Message}");
                str = GetLanguageInfo("GetScanerFileFild", "获取接收卡参数失败！");
                return false;
            }
            // If the read throws, the catch above logs and returns false, so param is set here.
            RecvCardParam = new byte[param.RecvCardParam.Length];
            // The out array is a separate copy, while `ScanBdProp.FromArray` below is fed the
            // buffer returned by the read.
            Array.Copy(param.RecvCardParam, 0, RecvCardParam, 0, RecvCardParam.Length);
            _lastInfoList.ScanBdProp.FromArray(param.RecvCardParam);
            // Byte 473 carries the gray bit in its low 7 bits; `HighLowEnable` keeps the whole
            // byte including bit 7. For example, 0x8C gives `Graybit` 12 and `HighLowEnable` 0x8C.
            _lastInfoList.Graybit = (byte)(param.RecvCardParam[473] & 0x7f);
            _lastInfoList.HighLowEnable = param.RecvCardParam[473];
            _lastInfoList.LastRedGammaTable = param.Red8BitGamma;
            _lastInfoList.LastRedExtendGammaTable = param.ExtendRed8BitGamma;
            _lastInfoList.LastGreenGammaTable = param.Green8BitGamma;
            _lastInfoList.LastGreenExtendGammaTable = param.ExtendGreen8BitGamma;
            _lastInfoList.LastBlueGammaTable = param.Blue8BitGamma;
            _lastInfoList.LastBlueExtendGammaTable = param.ExtendBlue8BitGamma;
            SetCoefLog(param.Red8BitGamma, "回读到的红色gamma为：");
            SetCoefLog(param.ExtendRed8BitGamma, "回读到的红色扩展gamma为：");
            SetCoefLog(param.Green8BitGamma, "回读到的绿色gamma为：");
            SetCoefLog(param.ExtendGreen8BitGamma, "回读到的绿色扩展gamma为：");
            SetCoefLog(param.Blue8BitGamma, "回读到的蓝色gamma为：");
            SetCoefLog(param.ExtendBlue8BitGamma, "回读到的蓝色扩展gamma为：");


            // Only gray-bit values 9 to 16 inclusive are accepted. For example, 0x05 fails and
            // 0x90 (16) passes. On failure `_lastInfoList` already holds the read-back data, but
            // `IsEnterCorrenct` stays unset.
            if (((param.RecvCardParam[473] & 0x7F) < 9) || ((param.RecvCardParam[473] & 0x7F) > 16))
            {
                //提示之前没有下发过接收卡参数
                str = GetLanguageInfo("NeedReSendScanerParam", "请重新下发接收卡参数，才能继续");
                return false;
            }
            ///查看是否是ND2153 是ND2153则不给修改亮度模式gamma
            if (_lastInfoList?.ScanBdProp?.StandardLedModuleProp?.DriverChipType == ChipType.ND2153)
            {
                // For ND2153 driver chips the gamma mode selector is disabled; for any other chip
                // it is re-enabled, so the combo box always reflects the last board read.
                comboBox_GammaMode.Enabled = false;
            }
            else
            {
                comboBox_GammaMode.Enabled = true;
            }
            // Set only after the gray-bit check has passed.
            _lastInfoList.IsEnterCorrenct = true;
            //读取99XX的PM数据
            if (null != param.LS99XXChipPmData && param.LS99XXChipPmData.Length > 0)
            {
                // PM data is stored only for LS9929, LS9935, LS9926 and FP9830 boards, and each
                // holder is created on first use. For other chip types the PM bytes are ignored.
                if (_lastInfoList.ScanBdProp.StandardLedModuleProp.DriverChipType == ChipType.LS9929)
                {
                    if (_lastInfoList.ScanBdProp.LS9929Data == null)
                    {
                        _lastInfoList.ScanBdProp.LS9929Data = new LS9929Data();
                    }
                    // Copies no more than the shorter array. For example, a 64-byte holder and 100
                    // received bytes copy 64 bytes, and the rest of the reply is dropped.
                    int copyLen = Math.Min(_lastInfoList.ScanBdProp.LS9929Data.PmData.Length, param.LS99XXChipPmData.Length);
                    Array.Copy(param.LS99XXChipPmData, _lastInfoList.ScanBdProp.LS9929Data.PmData, copyLen);
                }
                else if (_lastInfoList.ScanBdProp.StandardLedModuleProp.DriverChipType == ChipType.LS9935)
                {
                    if (_lastInfoList.ScanBdProp.LS9935Data == null)
                    {
                        _lastInfoList.ScanBdProp.LS9935Data = new LS9935Data();
                    }
                    int copyLen = Math.Min(_lastInfoList.ScanBdProp.LS9935Data.PmData.Length, param.LS99XXChipPmData.Length);
                    Array.Copy(param.LS99XXChipPmData, _lastInfoList.ScanBdProp.LS9935Data.PmData, copyLen);
                }
                else if (_lastInfoList.ScanBdProp.StandardLedModuleProp.DriverChipType == ChipType.LS9926)
                {
                    if (_lastInfoList.ScanBdProp.LS9926Data == null)
                    {
                        _lastInfoList.ScanBdProp.LS9926Data = new LS9926Data();
                    }
                    int copyLen = Math.Min(_lastInfoList.ScanBdProp.LS9926Data.PmData.Length, param.LS99XXChipPmData.Length);
                    Array.Copy(param.LS99XXChipPmData, _lastInfoList.ScanBdProp.LS9926Data.PmData, copyLen);
                }
                else if (_lastInfoList.ScanBdProp.StandardLedModuleProp.DriverChipType == ChipType.FP9830)
                {
                    // FP9830 boards keep their PM data in the `LS9930Data` holder.
                    if (_lastInfoList.ScanBdProp.LS9930Data == null)
                    {
                        _lastInfoList.ScanBdProp.LS9930Data = new LS9930Data();
                    }
                    int copyLen = Math.Min(_lastInfoList.ScanBdProp.LS9930Data.PmData.Length, param.LS99XXChipPmData.Length);
                    Array.Copy(param.LS99XXChipPmData, _lastInfoList.ScanBdProp.LS9930Data.PmData, copyLen);
                }
            }


            // Reads extra chip registers after the main parameters. Each branch waits at most 1500
            // ms. Timeouts, failed replies and exceptions are not reported, and the method still
            // returns true.
            try
            {
                // The interface check comes first, so a chip that implements
                // `ISpecialGroupRegistor` takes this branch even if its type matches a later one.
                if (_lastInfoList.ScanBdProp.ChipPropey is ChipDataClass.ChipInterface.ISpecialGroupRegistor)
                {
                    AutoResetEvent locker = new AutoResetEvent(false);
                    int readLength = (_lastInfoList.ScanBdProp.ChipPropey as ChipDataClass.ChipInterface.ISpecialGroupRegistor).SpecialDataLen;
                    if (_lastInfoList.ScanBdProp.StandardLedModuleProp.DriverChipType == ChipType.ND2151)
                    {
                        // ND2151 overrides the interface's length. For example, with `ICNumber` 16
                        // it reads 48 + 64 + 4 = 116 bytes.
                        readLength = 48 + (_lastInfoList.ScanBdProp.ICNumber * 4) + 4;
                    }
                    uint regAddress = (_lastInfoList.ScanBdProp.ChipPropey as ChipDataClass.ChipInterface.ISpecialGroupRegistor).SpecialRegisterAddr;
                    // The 32-bit register address is split into its high and low 16-bit halves.
                    // For example, 0x0A001234 becomes 0x0A00 and 0x1234.
                    PackageRequestReadData request = new PackageRequestReadData(_selectedPortName, (byte)ComTransmitType.Normal, link.Sender, (byte)UartFlag.SenderToScanner, link.Port
                       , link.Scanner, (ushort)(regAddress >> 16), (ushort)regAddress, (byte)0, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, STR_TAG_ISpecialRegister
                       , readLength, null, (sender, e) =>
                       {
                           if (VerifyRequestPackageIsOk(e.Request) && e.Request is PackageRequestReadData)
                           {
                               PackageRequestReadData readReg = e.Request as PackageRequestReadData;
                               byte[] data = new byte[readReg.DataLength];
                               Array.Copy(readReg.Data, data, data.Length);
                               ParserSpecialGroupRegistor(_lastInfoList.ScanBdProp, data);
                           }

                           // The event is set even when verification fails, so the wait ends
                           // without parsing instead of running to the full timeout.
                           locker.Set();
                       });

                    // Like the other chip branches, this waits on the locker for the reply to be
                    // parsed on the callback thread.
                    _serverProxy.SendRequestReadData(request);
                    // The return value is not checked; after 1500 ms the method goes on whether or
                    // not the reply was parsed.
                    locker.WaitOne(1500);
                }
                else if (_lastInfoList.ScanBdProp.StandardLedModuleProp.DriverChipType == ChipType.ICND2055)
                {
                    AutoResetEvent locker = new AutoResetEvent(false);
                    PackageRequestReadData request = Equipment.Protocol.TGProtocol.TGProtocolParser.Read2200RegisterData(serilName, link.Sender, link.Port, link.Scanner
                        , CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT, "Read2200RegValue", null, (sender, e) =>
                        {
                            if (VerifyRequestPackageIsOk(e.Request) && e.Request is PackageRequestReadData)
                            {
                                PackageRequestReadData readReg = e.Request as PackageRequestReadData;

                                // The raw register bytes are stored as-is in the
                                // `Chip2200ExtendProperty` `RegisterList`; no decoding happens
                                // here.
                                byte[] data = new byte[readReg.DataLength];
                                Array.Copy(readReg.Data, data, data.Length);
                                (_lastInfoList.ScanBdProp.ChipPropey as Chip2200ExtendProperty).RegisterList = data;
                            }

                            locker.Set();
                        });
                    _serverProxy.SendRequestReadData(request);
                    locker.WaitOne(1500);
                }
                else if (_lastInfoList.ScanBdProp.StandardLedModuleProp.DriverChipType == ChipType.ChipW5359)
                {
                    AutoResetEvent locker = new AutoResetEvent(false);
                    PackageRequestReadData request = Equipment.Protocol.TGProtocol.TGProtocolParser.Read5359RegAddress(serilName, link.Sender, link.Port, link.Scanner
                      , CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", 54, null, (sender, e) =>
                      {
                          if (VerifyRequestPackageIsOk(e.Request) && e.Request is PackageRequestReadData)
                          {
                              PackageRequestReadData readReg = e.Request as PackageRequestReadData;

                              byte[] data = new byte[readReg.DataLength];
                              Array.Copy(readReg.Data, data, data.Length);
                              // The reply is decoded into a `ChipMBI5359RegistorConfig`, and its
                              // board and chip parts are copied back onto the cached `ScanBdProp`
                              // and its `ChipPropey`.
                              ChipMBI5359RegistorConfig configReg = new ChipMBI5359RegistorConfig(_lastInfoList.ScanBdProp.ChipPropey as Chip5359RGBExtendProperty, _lastInfoList.ScanBdProp);
                              configReg.FromBytes(data);
                              configReg.ScanBdPrpperty.CopyTo(_lastInfoList.ScanBdProp);
                              configReg.ExtendProperty.CopyTo(_lastInfoList.ScanBdProp.ChipPropey);
                          }
                          locker.Set();
                      });
                    _serverProxy.SendRequestReadData(request);
                    locker.WaitOne(1500);
                }
                else if (_lastInfoList.ScanBdProp.StandardLedModuleProp.DriverChipType == ChipType.GW6808)
                {
                    AutoResetEvent locker = new AutoResetEvent(false);

                    PackageRequestReadData request = Equipment.Protocol.TGProtocol.TGProtocolParser.ReadScanner_MutiChipRamB(serilName, link.Sender, link.Port, link.Scanner
                      , CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT, "", 32, null
                      , (sener, e) =>
                      {
                          if (VerifyRequestPackageIsOk(e.Request) && e.Request is PackageRequestReadData)
                          {
                              byte[] pData = null;
                              int pDataLen;
                              // The multi-chip RAM B reply is unpacked first, and only the
                              // resulting payload is handed to `GetGW6808Config`.
                              Equipment.Protocol.TGProtocol.TGProtocolParser.ParseScanner_MutiChipRamB((PackageRequestReadData)e.Request, out pData, out pDataLen);
                              GetGW6808Config(pData, _lastInfoList.ScanBdProp);
                          }
                          locker.Set();
                      });
                    _serverProxy.SendRequestReadData(request);
                    locker.WaitOne(1500);
                }
            }
            catch (Exception ex
                )
            {
                //do nothing
            }
            // True means the main parameters were read and the gray bit was in range; the
            // chip-register reads above do not affect this result.
            return true;
        }

        /// <summary>
        /// Hands the raw special-group bytes to the chip property for decoding. It returns silently
        /// on a null board, a null chip property, or null or empty data, and does nothing if the
        /// chip does not implement `ISpecialGroupRegistor`.
        /// </summary>
        private void ParserSpecialGroupRegistor(ScanBoardProperty scanBdProperty, byte[] data)
        {

            if (scanBdProperty == null || scanBdProperty.ChipPropey == null || data == null || data.Length == 0)
            {
                return;
            }
            if (scanBdProperty.ChipPropey is ChipDataClass.ChipInterface.ISpecialGroupRegistor)
            {
                (scanBdProperty.ChipPropey as ChipDataClass.ChipInterface.ISpecialGroupRegistor).FromSpecialGroupBytes(data);
            }
        }

        /// <summary>
        /// Decodes an ICND2055 register dump in which each register index uses 8 bytes: red at
        /// offsets 0–1, green at 2–3, blue at 4–5 and VRed at 6–7, each as a little-endian word.
        /// `ChipPropey` must be null or a `ChipICND2055RGBVExtendProperty`. `data` must hold at
        /// least `RegLength` × 8 bytes and reach index 222.
        /// </summary>
        private void Parse2055RegToUshort(byte[] data, ScanBoardProperty _scanBdProperty)
        {
            //多点测量
            if (_scanBdProperty.ChipPropey == null)
            {
                _scanBdProperty.ChipPropey = new ChipICND2055RGBVExtendProperty();
            }

            // Multi-point values come from offsets 6 and 7 of each 8-byte group. For example, for
            // i = 2 the bytes at 22 = 0x34 and 23 = 0x12 give 0x1234.
            ushort[] regValue = new ushort[ChipICND2055ExtendProperty.RegLength];
            for (int i = 0; i < ChipICND2055ExtendProperty.RegLength; i++)
            {
                regValue[i] = (ushort)(data[(i * 8) + 6]);
                regValue[i] += (ushort)(data[(i * 8) + 7] << 8);
            }
            (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).VRedProperty.RegValue = regValue;
            (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).VRedProperty.IsAdvancedMode = true;
            (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).RedProperty.FineTuningTheFirstSweepDarkCompensationEnable = GetCompensationEnable(data[198]);
            (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).GreenProperty.FineTuningTheFirstSweepDarkCompensationEnable = GetCompensationEnable(data[206]);
            (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).BlueProperty.FineTuningTheFirstSweepDarkCompensationEnable = GetCompensationEnable(data[214]);

            //单点测量
            ushort[] redregValue = new ushort[ChipICND2055ExtendProperty.RegLength];
            // Single-point red uses the first two bytes of each group, so i = 1 reads `data[8]` as
            // the low byte and `data[9]` as the high byte.
            for (int i = 0; i < ChipICND2055ExtendProperty.RegLength; i++)
            {
                redregValue[i] = (ushort)(data[(i * 8)]);
                redregValue[i] += (ushort)(data[(i * 8) + 1] << 8);
            }
            (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).RedProperty.IsAdvancedMode = true;
            (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).RedProperty.RegValue = redregValue;

            ushort[] greenregValue = new ushort[ChipICND2055ExtendProperty.RegLength];
            for (int i = 0; i < ChipICND2055ExtendProperty.RegLength; i++)
            {
                greenregValue[i] = (ushort)(data[(i * 8) + 2]);
                greenregValue[i] += (ushort)(data[(i * 8) + 3] << 8);
            }
            (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).GreenProperty.IsAdvancedMode = true;
            (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).GreenProperty.RegValue = greenregValue;

            ushort[] blueregValue = new ushort[ChipICND2055ExtendProperty.RegLength];
            for (int i = 0; i < ChipICND2055ExtendProperty.RegLength; i++)
            {
                blueregValue[i] = (ushort)(data[(i * 8) + 4]);
                blueregValue[i] += (ushort)(data[(i * 8) + 5] << 8);
            }
            (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).BlueProperty.IsAdvancedMode = true;
            (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).BlueProperty.RegValue = blueregValue;
            // All four channels are marked advanced while this conversion runs. The stored mode
            // from bit 0 of byte 222 is applied only afterwards, so the conversion sees advanced
            // mode whatever that byte holds.
            ConvertDataAndProp(_scanBdProperty); //RegValue到PropertyValue
            (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).RedProperty.IsAdvancedMode = GetIsAdcancedMode(data[222]);
            (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).GreenProperty.IsAdvancedMode = GetIsAdcancedMode(data[222]);
            (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).BlueProperty.IsAdvancedMode = GetIsAdcancedMode(data[222]);
            (_scanBdProperty.ChipPropey as ChipICND2055RGBVExtendProperty).VRedProperty.IsAdvancedMode = GetIsAdcancedMode(data[222]);
        }

        /// <summary>
        /// Tests bit 1 only. For example, 0x02 or 0x03 returns true and 0x01 returns false.
        /// </summary>
        private bool GetCompensationEnable(byte data)
        {
            if ((data & 0x02) >> 1 == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Tests bit 0 only. For example, 0x03 returns true and 0x02 returns false.
        /// </summary>
        private bool GetIsAdcancedMode(byte data)
        {
            if ((data & 0x01) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
