/*
 * Sends and reads receiving-card settings for the currently selected screen. The settings are the
 * gray-coefficient enable, the 18-bit enable, the xbit value and enable, the xbit1d8/1d9 bytes and
 * the gamma-type byte, plus saving the parameters to flash. Each write method gets the screen's
 * sender/port pairs, sends one request per pair to the scan-board broadcast address, and puts a
 * completion callback only on the last pair's request. It then blocks on an AutoResetEvent that
 * this callback signals. Each read method picks a single active card with GetAliveScan and blocks
 * the same way until a callback copies the byte out of the reply. All of them share
 * _selectedPortName, _curSelectScreenIndex and _serverProxy, and each returns a local result that
 * the callback writes from another thread.
 */
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using static Nova.LCT.GigabitSystem.Common.Common;
using System.Threading;
using Nova.LCT.GigabitSystem.Log;
using Nova.LCT.GigabitSystem.ChipMaker;
using Nova.LCT.GigabitSystem.ChipDataClass.ChipCommonData;
using System.Threading.Tasks;
using Nova.Resource.Language;
using Nova.Message.Common;
using Nova.LCT.GigabitSystem.PollingScannerRegister;
using Newtonsoft.Json;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.Windows.Forms;
using Nova.Control;
using Nova.Correct.Calculation;
using Newtonsoft.Json.Linq;
using Nova.LCT.GigabitSystem.LS9929Caculater;
using Nova.LCT.GigabitSystem.LS9935Caculater;
using Nova.LCT.GigabitSystem.LS9926Caculater;
using Nova.LCT.GigabitSystem.LS9930Caculater;


namespace ImagequalityEngine
{
    public partial class ImagequalityEdit : Form
    {
        /// <summary>
        /// Saves the receiving-card parameters to flash on every port of the selected screen.
        /// Returns true unless the ack for the last port failed, the follow-up poll reported
        /// failure, or the wait timed out. Only the last port's request carries a callback, so
        /// failures on earlier ports are never seen here.
        /// </summary>
        private bool WriteScanerSdramToSlaveFlash()
        {
            AutoResetEvent waitForMoudelInfo;
            string s = string.Empty;
            bool re = true;
            List<ScreenPortAddrInfo> listPortAddrInfo;


            // Fills listPortAddrInfo with one entry per sender/port pair of the selected screen.
            // Each entry supplies the SenderIndex and PortIndex used to address one request in the
            // loop below.
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out listPortAddrInfo);
            // With no ports, nothing is sent: the localized "screen list is null" text is shown
            // through UpdateRecv and false is returned.
            if (listPortAddrInfo.Count < 1)
            {
                s = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(s);
                System.Diagnostics.Debug.WriteLine("获取屏体信息失败！");

                return false; ;
            }
            // The event starts unsignalled, so the WaitOne after the last send blocks until the
            // failure branch or the poll continuation calls Set.
            waitForMoudelInfo = new AutoResetEvent(false);

            for (int i = 0; i < listPortAddrInfo.Count; i++)
            {
                CompletePackageRequestEventHandler getPack = null;
                // Requests for earlier ports carry a null handler. Only the last request reports
                // back, so the wait below measures that last port alone.
                if (i == listPortAddrInfo.Count - 1)
                {
                    getPack = (sender, e) =>
                    {
                        //1：获取数据成功并校验成功ok
                        if ((e.Request.PackResult != PackageResults.Success) || (e.Request.CommResult != Nova.IO.Port.CommResults.OK) || (e.Request.AckCode != (int)AddrOutputOrAckCode.ACKCODE_SUCCESS))
                        {
                            re = false;
                            SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> SaveToHardware >> 保存接收卡参数 Faild!!!!!" + "e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}",
                                e.Request.PackResult, e.Request.CommResult, e.Request.AckCode));
                            // The failure branch signals at once, so the caller stops waiting
                            // without using up the full 20 s.
                            waitForMoudelInfo.Set();
                        }
                        else
                        {
                            // The poll is started on a separate task so that this completion
                            // callback returns straight away. The task builds a
                            // PollingScannerRegisterAccessor over the same _serverProxy and checks
                            // the selected screen with the arguments shown.
                            System.Threading.Tasks.Task.Factory.StartNew(() =>
                            {
                                PollingScannerRegisterAccessor poll = new PollingScannerRegisterAccessor(_serverProxy);

                                poll.CheckOneScreenScannerState(_selectedPortName, (byte)0,
                                 200, 50, _ledDisplayInfoList[_curSelectScreenIndex]).Then(ren =>
                                 {
                                     // Only CheckResult.Success keeps re true. Any other result
                                     // logs an error and sets re to false before the event is
                                     // signalled.
                                     if (ren == CheckResult.Success)
                                     {
                                         re = true;
                                     }
                                     else
                                     {
                                         re = false;
                                         SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> SaveToHardware >> 保存接收卡参数轮询返回失败"));
                                     }

                                     waitForMoudelInfo.Set();
                                 });
                            });
                            // This assignment runs before the poll completes. If the wait below
                            // times out, the method returns false because the poll never
                            // reported a result.
                            re = true;
                        }
                    };
                }

                // Each request goes to SCANBOARD_BROADCAST_ADDRESS on one sender/port pair, so
                // every card behind that port gets the same save command.
                PackageRequestWriteData request = TGProtocolParser.WriteScanerSdramToSlaveFlash(_selectedPortName, listPortAddrInfo[i].SenderIndex,
                    listPortAddrInfo[i].PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "SetGrayScaleState", false, null, getPack);

                _serverProxy.SendRequestWriteData(request);
                if (i == listPortAddrInfo.Count - 1)
                {
                    // Writing to flash followed by a poll is given 20 seconds, far longer than the
                    // 2 s used by the register writes. On timeout a log entry is written and
                    // `re` is set to false.
                    if (!waitForMoudelInfo.WaitOne(20000, false))
                    {
                        re = false;
                        SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> SaveToHardware >> 保存接收卡参数轮询等待超时!"));
                    }

                }
            }

            // Holds whatever the callback, the poll continuation or the timeout branch last wrote;
            // it stays true only if none of them reported a failure.
            return re;
        }

        /// <summary>
        /// Writes the gray-coefficient enable flags to every port of the selected screen through
        /// SetGrayCoefficientEN. It then waits up to 2 s for the last port's acknowledgement.
        /// </summary>
        private bool SetGrayCoeffSwitchStatue(bool isopen)
        {
            AutoResetEvent waitForMoudelInfo;
            string s = string.Empty;
            bool re = true;

            // A null display list returns false without any message to the user, unlike the
            // empty-port case below.
            if (LEDDisplayInfoList == null) { return false; }
            List<ScreenPortAddrInfo> listPortAddrInfo;

            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out listPortAddrInfo);
            if (listPortAddrInfo.Count < 1)
            {
                s = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(s);
                System.Diagnostics.Debug.WriteLine("获取屏体信息失败！");

                return false; ;
            }
            waitForMoudelInfo = new AutoResetEvent(false);
            // The flag byte is 0x03 when isopen is true and 0 when it is false. The same byte is
            // sent to every port.
            byte enableflags = 0;
            if (isopen)
            {
                enableflags = 0x03;
            }
            for (int i = 0; i < listPortAddrInfo.Count; i++)
            {
                CompletePackageRequestEventHandler getPack = null;
                if (i == listPortAddrInfo.Count - 1)
                {
                    // Both branches signal the event, so the wait ends as soon as the last port
                    // answers, whether it succeeded or not.
                    getPack = (sender, e) =>
                    {
                        //1：获取数据成功并校验成功ok
                        if ((e.Request.PackResult != PackageResults.Success) || (e.Request.CommResult != Nova.IO.Port.CommResults.OK) || (e.Request.AckCode != (int)AddrOutputOrAckCode.ACKCODE_SUCCESS))
                        {
                            re = false;
                            SystemLogCtrl.Error(string.Format("ImagequalityEdit >> SetGrayCoeffSwitchStatue >> 精细灰度开关设置失败 Faild!!!!!" + "e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}",
                                e.Request.PackResult, e.Request.CommResult, e.Request.AckCode));
                        }
                        else
                        {
                            re = true;
                        }
                        waitForMoudelInfo.Set();
                    };
                }

                PackageRequestWriteData request = TGProtocolParser.SetGrayCoefficientEN(_selectedPortName, listPortAddrInfo[i].SenderIndex,
                    listPortAddrInfo[i].PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "SetGrayScaleState", enableflags, false, null, getPack);

                _serverProxy.SendRequestWriteData(request);
                if (i == listPortAddrInfo.Count - 1)
                {
                    // The result of WaitOne is not checked. After 2 s the method returns re as it
                    // stands: still true unless the callback has already stored false.
                    waitForMoudelInfo.WaitOne(2000, false);

                }
            }
            return re;
        }

        /// <summary>
        /// Reads the gray-coefficient enable byte from one active card rather than from every port.
        /// The result is the first byte of the reply, or 0 if no card is found, the ack fails or no
        /// reply comes within 2 s.
        /// </summary>
        private byte ReadGrayCoeffSwitchStatue()
        {
            AutoResetEvent waitForMoudelInfo;
            string s = string.Empty;
            byte re = 0;

            // GetAliveScan gives the Sender, Port and Scanner of a card to read from. A null
            // result means no card is available, and the method returns 0 without sending
            // anything.
            PollingScannerRegisterAccessor.PackInfo pack = GetAliveScan(_ledDisplayInfoList[_curSelectScreenIndex]);
            if (pack == null)
            {
                SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> ImagequalityEdit_Load  获取活动状态接收卡失败"));
                return re;
            }

            waitForMoudelInfo = new AutoResetEvent(false);

            CompletePackageRequestEventHandler getPack = (sender, e) =>
            {
                //1：获取数据成功并校验成功ok
                if ((e.Request.PackResult != PackageResults.Success) || (e.Request.CommResult != Nova.IO.Port.CommResults.OK) || (e.Request.AckCode != (int)AddrOutputOrAckCode.ACKCODE_SUCCESS))
                {
                    re = 0;
                    SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> ReadXbitSwitchStatue >> 读取xbit开关状态失败 Faild!!!!!" + "e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}",
                        e.Request.PackResult, e.Request.CommResult, e.Request.AckCode));
                }
                else
                {

                    // The reply bytes are reached by casting the completed request back to
                    // PackageRequestReadData. Only data[0] is kept.
                    PackageRequestReadData req = (PackageRequestReadData)e.Request;
                    byte[] data = req.Data;
                    re = data[0];
                }
                waitForMoudelInfo.Set();
            };

            // The read is addressed with pack.Sender, pack.Port and pack.Scanner, so only that one
            // card answers.
            PackageRequestReadData request = TGProtocolParser.GetGrayCoefficientEN(_selectedPortName, 0xFE,
                pack.Sender, pack.Port, pack.Scanner, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", null, getPack);

            _serverProxy.SendRequestReadData(request);
            // A timeout is not reported separately. re keeps its initial 0, which looks the same
            // as a card that really holds 0.
            waitForMoudelInfo.WaitOne(2000, false);

            return re;
        }

        /// <summary>
        /// Writes the 18-bit enable flag to every port of the selected screen through
        /// SetScanner18BitEnable. It waits up to 2 s for the last port's acknowledgement.
        /// </summary>
        private bool Set18bitSwitchStatue(bool enable)
        {
            AutoResetEvent waitForMoudelInfo;
            string s = string.Empty;
            bool re = true;

            // Besides the null check, a negative _curSelectScreenIndex also returns false before
            // the list is indexed.
            if (LEDDisplayInfoList == null || _curSelectScreenIndex < 0) { return false; }
            List<ScreenPortAddrInfo> listPortAddrInfo;

            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out listPortAddrInfo);
            if (listPortAddrInfo.Count < 1)
            {
                s = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(s);
                System.Diagnostics.Debug.WriteLine("获取屏体信息失败！");

                return false; ;
            }
            waitForMoudelInfo = new AutoResetEvent(false);
            for (int i = 0; i < listPortAddrInfo.Count; i++)
            {
                CompletePackageRequestEventHandler getPack = null;
                if (i == listPortAddrInfo.Count - 1)
                {
                    getPack = (sender, e) =>
                    {
                        //1：获取数据成功并校验成功ok
                        if ((e.Request.PackResult != PackageResults.Success) || (e.Request.CommResult != Nova.IO.Port.CommResults.OK) || (e.Request.AckCode != (int)AddrOutputOrAckCode.ACKCODE_SUCCESS))
                        {
                            re = false;
                            SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> SetXbitSwitchStatue >> 设置xbit开关状态失败 Faild!!!!!" + "e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}",
                                e.Request.PackResult, e.Request.CommResult, e.Request.AckCode));
                        }
                        else
                        {
                            re = true;
                        }
                        waitForMoudelInfo.Set();
                    };
                }

                // The enable flag is passed straight to the request builder. The description text
                // is empty, unlike the "SetGrayScaleState" label used by the two methods above.
                PackageRequestWriteData request = TGProtocolParser.SetScanner18BitEnable(_selectedPortName, listPortAddrInfo[i].SenderIndex,
                    listPortAddrInfo[i].PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", false, enable, null, getPack);


                _serverProxy.SendRequestWriteData(request);
                if (i == listPortAddrInfo.Count - 1)
                {
                    // As in the other write methods, the WaitOne result is ignored. re stays true
                    // unless the last port's callback stored false.
                    waitForMoudelInfo.WaitOne(2000, false);

                }
            }

            return re;
        }

        /// <summary>
        /// 设置
        /// </summary>
        private bool SetXbitSwitchStatue(byte data)
        {
            // For each port, sends two writes: first a single xbit value computed from the current
            // scan-board properties through SetScannerxBit1d9, then the caller's data byte through
            // SetScannerxBitEnable. Only the enable write on the last port carries the callback
            // that ends the 2 s wait.
            AutoResetEvent waitForMoudelInfo;
            string s = string.Empty;
            bool re = true;

            // Returns false when there is no display list or no screen is selected, before any
            // request is built.
            if (LEDDisplayInfoList == null || _curSelectScreenIndex < 0) { return false; }
            List<ScreenPortAddrInfo> listPortAddrInfo;

            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out listPortAddrInfo);
            if (listPortAddrInfo.Count < 1)
            {
                s = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(s);
                System.Diagnostics.Debug.WriteLine("获取屏体信息失败！");

                return false; ;
            }
            waitForMoudelInfo = new AutoResetEvent(false);
            for (int i = 0; i < listPortAddrInfo.Count; i++)
            {
                CompletePackageRequestEventHandler getPack = null;
                if (i == listPortAddrInfo.Count - 1)
                {
                    getPack = (sender, e) =>
                    {
                        //1：获取数据成功并校验成功ok
                        if ((e.Request.PackResult != PackageResults.Success) || (e.Request.CommResult != Nova.IO.Port.CommResults.OK) || (e.Request.AckCode != (int)AddrOutputOrAckCode.ACKCODE_SUCCESS))
                        {
                            re = false;
                            SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> SetXbitSwitchStatue >> 设置xbit开关状态失败 Faild!!!!!" + "e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}",
                                e.Request.PackResult, e.Request.CommResult, e.Request.AckCode));
                        }
                        else
                        {
                            re = true;
                        }
                        waitForMoudelInfo.Set();
                    };
                }

                //更新xbit值
                ScanBoardProperty sbprop_temp = new ScanBoardProperty();
                // The scan-board properties are copied into sbprop_temp so that the capability
                // update below changes only the copy, not _lastInfoList.ScanBdProp.
                _lastInfoList.ScanBdProp.CopyTo(sbprop_temp);

                // If the driver chip type has chip info with a scan-board capability, that object
                // recalculates the copy for the sender's field rate. Otherwise
                // ScanBoardCapabilityFactory fills it from _senderProp.
                ChipInfoBase chipinfo = ChipDataMaker.GetChipInfo(sbprop_temp.StandardLedModuleProp.DriverChipType);
                if (chipinfo != null && chipinfo.ScanBdCap != null)
                {
                    chipinfo.ScanBdCap.UpdateParameters(sbprop_temp, _senderProp.FieldRate);
                }
                else//在芯片列表里没有找到芯片信息的时候，走标准算法
                {
                    ScanBoardCapabilityFactory.GetScanBoardCapability(ref sbprop_temp, _senderProp);
                }

                // 0xFF is the chip type passed on when the module properties or their
                // DriverChipType are not available.
                ChipType chiptype = (ChipType)0xFF;

                if (_lastInfoList != null &&
                        _lastInfoList.ScanBdProp != null &&
                        _lastInfoList.ScanBdProp.StandardLedModuleProp != null &&
                        _lastInfoList.ScanBdProp.StandardLedModuleProp.DriverChipType != null)
                {
                    chiptype = (ChipType)_lastInfoList.ScanBdProp.StandardLedModuleProp.DriverChipType;
                }

                // GetGrayBit turns the chip type and the recalculated GrayDepth into the single
                // byte sent as the xbit value. This is repeated for each port with the same
                // inputs, so every port gets the same byte.
                byte xbit_value = (byte)_lastInfoList.ScanBdProp.GetGrayBit((ChipType)chiptype, sbprop_temp.GrayDepth);

                // This write has no callback, so its outcome never affects re. Only the enable
                // write that follows is acknowledged.
                PackageRequestWriteData request = TGProtocolParser.SetScannerxBit1d9(_selectedPortName, listPortAddrInfo[i].SenderIndex,
                    listPortAddrInfo[i].PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", false, new byte[] { xbit_value }, null, null);
                _serverProxy.SendRequestWriteData(request);

                // The data byte from the caller goes out as the enable value, after the xbit value
                // on the same port. On the last port, getPack is attached here.
                request = TGProtocolParser.SetScannerxBitEnable(_selectedPortName, listPortAddrInfo[i].SenderIndex,
                    listPortAddrInfo[i].PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", false, data, null, getPack);
                _serverProxy.SendRequestWriteData(request);
                if (i == listPortAddrInfo.Count - 1)
                {
                    waitForMoudelInfo.WaitOne(2000, false);

                }
            }

            return re;
        }

        /// <summary>
        /// Reads one byte from a single active card and returns data[0]. The request it sends is
        /// ReadScanner18BitEnable. It returns 0 when no card is found, the ack fails, the reply has
        /// no data, or 2 s pass with no answer.
        /// </summary>
        private byte ReadXbitSwitchStatue()
        {
            AutoResetEvent waitForMoudelInfo;
            string s = string.Empty;
            byte re = 0;

            PollingScannerRegisterAccessor.PackInfo pack = GetAliveScan(_ledDisplayInfoList[_curSelectScreenIndex]);
            if (pack == null)
            {
                SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> ImagequalityEdit_Load  获取活动状态接收卡失败"));
                return re;
            }

            waitForMoudelInfo = new AutoResetEvent(false);

            CompletePackageRequestEventHandler getPack = (sender, e) =>
            {
                //1：获取数据成功并校验成功ok
                if ((e.Request.PackResult != PackageResults.Success) || (e.Request.CommResult != Nova.IO.Port.CommResults.OK) || (e.Request.AckCode != (int)AddrOutputOrAckCode.ACKCODE_SUCCESS))
                {
                    re = 0;
                    SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> ReadXbitSwitchStatue >> 读取xbit开关状态失败 Faild!!!!!" + "e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}",
                        e.Request.PackResult, e.Request.CommResult, e.Request.AckCode));
                }
                else
                {

                    PackageRequestReadData req = (PackageRequestReadData)e.Request;
                    byte[] data = req.Data;
                    // A null data array leaves re at 0 rather than throwing inside the callback.
                    if (data != null)
                    {
                        re = data[0];
                    }
                }

                waitForMoudelInfo.Set();
            };
            // As in the other read methods, the request is addressed to the card chosen by
            // GetAliveScan, and there is only one request, so its callback always signals.
            PackageRequestReadData request = TGProtocolParser.ReadScanner18BitEnable(_selectedPortName, pack.Sender, pack.Port, pack.Scanner,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", null, getPack);
            _serverProxy.SendRequestReadData(request);
            waitForMoudelInfo.WaitOne(2000, false);

            return re;
        }
        /// <summary>
        /// Writes the caller's bytes to every port through SetScannerxBit1d8. It waits up to 2 s
        /// for the last port's acknowledgement and returns re, which stays true unless that
        /// callback stored false.
        /// </summary>
        private bool SetScannerxBit1d8(byte[] data)
        {
            AutoResetEvent waitForMoudelInfo;
            string s = string.Empty;
            bool re = true;

            List<ScreenPortAddrInfo> listPortAddrInfo;

            // There is no null check on LEDDisplayInfoList or the index here, unlike the 18-bit
            // and xbit setters.
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out listPortAddrInfo);
            if (listPortAddrInfo.Count < 1)
            {
                s = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(s);
                System.Diagnostics.Debug.WriteLine("获取屏体信息失败！");

                return false; ;
            }
            waitForMoudelInfo = new AutoResetEvent(false);
            for (int i = 0; i < listPortAddrInfo.Count; i++)
            {
                CompletePackageRequestEventHandler getPack = null;
                if (i == listPortAddrInfo.Count - 1)
                {
                    getPack = (sender, e) =>
                    {
                        //1：获取数据成功并校验成功ok
                        if ((e.Request.PackResult != PackageResults.Success) || (e.Request.CommResult != Nova.IO.Port.CommResults.OK) || (e.Request.AckCode != (int)AddrOutputOrAckCode.ACKCODE_SUCCESS))
                        {
                            re = false;
                            SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> SetScannerxBit1d7 >> 设置xbit开关状态失败 Faild!!!!!" + "e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}",
                                e.Request.PackResult, e.Request.CommResult, e.Request.AckCode));
                        }
                        else
                        {
                            re = true;
                        }
                        waitForMoudelInfo.Set();
                    };
                }


                // The same data array is sent unchanged to each sender/port pair through the
                // broadcast address.
                PackageRequestWriteData request = TGProtocolParser.SetScannerxBit1d8(_selectedPortName, listPortAddrInfo[i].SenderIndex,
                    listPortAddrInfo[i].PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", false, data, null, getPack);
                _serverProxy.SendRequestWriteData(request);
                if (i == listPortAddrInfo.Count - 1)
                {
                    waitForMoudelInfo.WaitOne(2000, false);

                }
            }

            return re;
        }

        /// <summary>
        /// Reads a 512-byte block of receiving-card parameters from one active card with
        /// ReadOnePackageSBParameters and returns the byte at offset 402. It returns 0 when no card
        /// is found, the ack fails, the data is null or the wait runs out.
        /// </summary>
        private byte ReadGammaType()
        {
            AutoResetEvent waitForMoudelInfo;
            string s = string.Empty;
            byte re = 0;

            PollingScannerRegisterAccessor.PackInfo pack = GetAliveScan(_ledDisplayInfoList[_curSelectScreenIndex]);
            if (pack == null)
            {
                SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> ImagequalityEdit_Load  获取活动状态接收卡失败"));
                return re;
            }

            waitForMoudelInfo = new AutoResetEvent(false);

            CompletePackageRequestEventHandler getPack = (sender, e) =>
            {
                //1：获取数据成功并校验成功ok
                if ((e.Request.PackResult != PackageResults.Success) || (e.Request.CommResult != Nova.IO.Port.CommResults.OK) || (e.Request.AckCode != (int)AddrOutputOrAckCode.ACKCODE_SUCCESS))
                {
                    // Unlike the other callbacks, a failed read here is not logged; it only leaves
                    // re at 0.
                    re = 0;
                }
                else
                {

                    PackageRequestReadData req = (PackageRequestReadData)e.Request;
                    byte[] data = req.Data;
                    if (data != null)
                    {
                        // Offset 402 is taken from the 512-byte reply requested below. Any other
                        // byte of the block is thrown away.
                        re = data[402];
                    }
                }

                waitForMoudelInfo.Set();
            };

            // The 512 passed here is the read length that makes offset 402 fall inside the
            // returned data.
            PackageRequestReadData request = TGProtocolParser.ReadOnePackageSBParameters(_selectedPortName, pack.Sender,
                pack.Port, pack.Scanner, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", 512, null, getPack);
            _serverProxy.SendRequestReadData(request);
            waitForMoudelInfo.WaitOne(2000, false);

            return re;
        }
        /// <summary>
        /// Writes the caller's bytes to every port through SetScannerxBit1d9, the same request
        /// SetXbitSwitchStatue uses for its computed byte, but here with no enable write after it.
        /// </summary>
        private bool SetScannerxBit1d9(byte[] data)
        {
            AutoResetEvent waitForMoudelInfo;
            string s = string.Empty;
            bool re = true;

            List<ScreenPortAddrInfo> listPortAddrInfo;

            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out listPortAddrInfo);
            if (listPortAddrInfo.Count < 1)
            {
                s = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(s);
                System.Diagnostics.Debug.WriteLine("获取屏体信息失败！");

                return false; ;
            }
            waitForMoudelInfo = new AutoResetEvent(false);
            for (int i = 0; i < listPortAddrInfo.Count; i++)
            {
                CompletePackageRequestEventHandler getPack = null;
                if (i == listPortAddrInfo.Count - 1)
                {
                    //设置接收卡返回处理
                    getPack = (sender, e) =>
                    {
                        //1：获取数据成功并校验成功ok
                        if ((e.Request.PackResult != PackageResults.Success) || (e.Request.CommResult != Nova.IO.Port.CommResults.OK) || (e.Request.AckCode != (int)AddrOutputOrAckCode.ACKCODE_SUCCESS))
                        {
                            re = false;
                            SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> SetScannerxBit1d7 >> 设置高低有效和灰度级数状态失败 Faild!!!!!" + "e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}",
                                e.Request.PackResult, e.Request.CommResult, e.Request.AckCode));
                        }
                        else
                        {
                            re = true;
                        }
                        waitForMoudelInfo.Set();
                    };
                }

                // Each port gets the same data array at the broadcast address. Only the last
                // request carries getPack.
                PackageRequestWriteData request = TGProtocolParser.SetScannerxBit1d9(_selectedPortName, listPortAddrInfo[i].SenderIndex,
                    listPortAddrInfo[i].PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", false, data, null, getPack);
                _serverProxy.SendRequestWriteData(request);
                if (i == listPortAddrInfo.Count - 1)
                {
                    // The wait starts only after the last request is sent, so earlier ports are
                    // never waited on. A timeout leaves re at true unless the callback already set
                    // it to false.
                    waitForMoudelInfo.WaitOne(2000, false);

                }
            }

            return re;
        }
    }
}
