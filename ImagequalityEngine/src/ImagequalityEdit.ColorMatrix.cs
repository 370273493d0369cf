/*
 * Sends color-management and gamma settings to the receiving cards of the selected screen, and
 * turns stored gamma tables back into numeric curves. Each protocol helper looks up the
 * sender/port pairs of the screen, builds a request through TGProtocolParser and sends it through
 * _serverProxy. It then blocks the calling thread on an AutoResetEvent for up to 2000 ms, while
 * the reply callback writes the outcome into a captured local that the method returns. Some write
 * helpers wait on every port in turn; others attach a callback and wait only on the last port.
 * Set18BitGamma chains these pieces: it builds a curve, writes it to the temporary gamma files,
 * sends the files to every port and then sets the gray bit depth to 18.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Log;
using Nova.LCT.GigabitSystem.Files;
using Nova.LCT.GigabitSystem.PollingScannerRegister;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.Message.Common;
using Nova.IO.Port;

namespace ImagequalityEngine
{
    public partial class ImagequalityEdit : Form
    {
        #region 颜色管理函数
        /// <summary>
        /// 设置18bit Gamma
        /// </summary>
        private void Set18BitGamma()
        {
            // The guard covers only a missing display list and a negative index. The index is
            // later used directly on LEDDisplayInfoList, so it must also be below the list count.
            if (LEDDisplayInfoList == null || _curSelectScreenIndex <0)
                return;
            //1.0生成18bit gamma   将生成的Gamma_18BIT.txt 2.0生成18bit gamma并下发
            int[] gammaArray;
            // The null-conditional chain turns any missing link (no last info, no scan board
            // property or no module property) into ChipType_NULL, so those cases take the plain
            // 2.8 curve path.
            if ((_lastInfoList?.ScanBdProp?.StandardLedModuleProp?.DriverChipType ?? ChipType.ChipType_NULL) == ChipType.ChipType_HUB12E1)
            {
                // For HUB12E1 the chip-specific table is tried first. If its generator reports
                // false, the generic 2.8 curve replaces it, so gammaArray is filled on every path
                // before it is logged and packed.
                if (!GammaFileCreator.Generate2053GammaTable(_lastInfoList?.ScanBdProp, out gammaArray, true, HDEnableMode.MODE_62_BIT))
                {
                    GammaFileCreator.CountGammaCurve(out gammaArray, 2.8f);
                }
            }
            else
            {
                GammaFileCreator.CountGammaCurve(out gammaArray, 2.8f);
            }
            // Joins the curve values into one comma-separated string for the log, e.g. {0, 1, 3}
            // becomes "0,1,3". The empty-string check keeps a leading comma off the first value.
            string text = "";
            for (int i = 0; i < gammaArray.Length; i++)
            {
                if (text == "")
                {
                    text = gammaArray[i].ToString();
                }
                else
                {
                    text = text + "," + gammaArray[i].ToString();
                }
            }
            SystemLogCtrl.Error("18bit 标准gamma:" + text);
            // The same curve is packed into a base table and an extended table. Both are written
            // to files below and sent together in each gamma request.
            byte[] dataOrig = GetGammaTable(gammaArray);
            byte[] dataHigh = GetExtendGammaTable(gammaArray);
            // 2 数值写到临时文件夹下面
            string rFile = ConstValue.TEMP_GAMMA_FILE;
            string gFile = ConstValue.TEMP_GREEN_GAMMA_FILE;
            string bFile = ConstValue.TEMP_BLUE_GAMMA_FILE;

            string extendRFile = ConstValue.TEMP_EXTEND_GAMMA_FILE;
            string extendGFile = ConstValue.TEMP_EXTEND_GREEN_GAMMA_FILE;
            string extendBFile = ConstValue.TEMP_EXTEND_BLUE_GAMMA_FILE;
            //2.1写gamma table
            GammaFileCreator.WriteGammaTable(rFile, dataOrig);
            // Red, green and blue get identical data, so the result is the same on every channel.
            // Separate files are still written because the send call takes one file per channel.
            GammaFileCreator.WriteGammaTable(gFile, dataOrig);
            GammaFileCreator.WriteGammaTable(bFile, dataOrig);

            //2.2
            GammaFileCreator.WriteGammaTable(extendRFile, dataHigh);
            GammaFileCreator.WriteGammaTable(extendGFile, dataHigh);
            GammaFileCreator.WriteGammaTable(extendBFile, dataHigh);
            // Each entry carries a sender index and a port index. The loop below sends once per
            // entry.
            List<ScreenPortAddrInfo> ScreenInfoList;
            //3获取所有屏信息
            this.LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out ScreenInfoList);
            // 4.1 对所有屏下发
            bool isLastItem = false;
            // With three entries the isLastItem flags passed are false, false, true, because the
            // flag flips only on the final entry. An empty list sends nothing, but SetGrayBit(18)
            // still runs.
            for (int i = 0; i < ScreenInfoList.Count; i++)
            {
                if (i == ScreenInfoList.Count - 1)
                {
                    isLastItem = true;
                }
                //4.2 下发Gamma
                commonMethod_SetGammaEvent(isLastItem, _selectedPortName, ScreenInfoList[i], true, new object[] { "SetGamma_GammaValue", (byte)28,
                            "SetGamma_GammaTableR", rFile, extendRFile, gFile, extendGFile, bFile, extendBFile });
            }
            // Runs after the loop has issued every gamma send, so the 18-bit depth is set last.
            SetGrayBit(18);
        }
        
        /// <summary>
        /// 读取 Xbit功能开启状态
        /// </summary>
        /// <returns></returns>
        private byte ReadGrayBitStatue() 
        {
            string protName = string.Empty;
            byte re = 0;
            // The status is read from one live receiving card returned by GetAliveScan, not from
            // every port.
            PollingScannerRegisterAccessor.PackInfo info = GetAliveScan(_ledDisplayInfoList[_curSelectScreenIndex]);

            // Without a live card nothing is sent and 0 is returned, the same value a failed read
            // gives.
            if (info == null)
            {
                SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> {0}  获取活动状态接收卡失败", "ImagequalityEdit_Load"));
                return re;
            }
            AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);
            PackageRequestReadData request = TGProtocolParser.ReadGrayBit(_selectedPortName,
                                                                            info.Sender, info.Port, info.Scanner,
                                                                            CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", null,
                (sender, e) =>
                {
                    // Any non-success pack result, any non-success communication result or a
                    // non-zero ack code counts as failure and yields 0.
                    if (e.Request.PackResult != PackageResults.SUCCESS || e.Request.CommResult != CommResults.SUCCESS || e.Request.AckCode != 0)
                    {
                        re = 0;
                        SystemLogCtrl.Error(string.Format("{0} >> {1} >> 读取xbit开关状态失败 Faild!!!!!e.Request.PackResult：{2}, e.Request.CommResult:{3}, e.Request.AckCode:{4}",
                                                               "ImagequalityEditFunction", "ReadXbitSwitchStatue",
                                                               e.Request.PackResult,
                                                               e.Request.CommResult,
                                                               e.Request.AckCode));
                    }
                    else
                    {
                        byte[] dataInfo = (e.Request as PackageRequestReadData).Data;
                        // On success the first data byte is returned as it is.
                        re = dataInfo[0];
                    }
                    // Set runs on both branches, so the waiting thread also wakes on a failed
                    // reply.
                    waitForMoudelInfo.Set();
                }
            );

            //发送命令
            this._serverProxy.SendRequestReadData(request);
            // The wait is capped at 2000 ms. If no reply arrives in time, re is still 0 and the
            // caller gets 0.
            waitForMoudelInfo.WaitOne(2000, false);
            return re;
        }
        /// <summary>
        /// 读取颜色管理开关状态
        /// </summary>
        /// <returns></returns>
        private bool ReadAdjustMatrixAndEnable()
        {
            string protName = string.Empty;
            // re starts as true, so if no reply arrives within the 2000 ms wait the method returns
            // true. Only a failed reply, or a status byte other than 4 or 20, gives false.
            bool re = true;
            List<ScreenPortAddrInfo> list;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out list);
            if (list.Count < 1)
            {
                protName = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(protName);
                Debug.WriteLine("获取屏体信息失败！");
                return false;
            }

            AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);
            // Only the first sender/port pair is queried, with scanner address 0, and its answer
            // stands for the whole screen.
            PackageRequestReadData request = TGProtocolParser.ReadAdjustMatrixAndEnable(_selectedPortName,
                                                                                        list[0].SenderIndex,
                                                                                        list[0].PortIndex,
                                                                                        (ushort)0,
                                                                                        CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                                                                                        "",
                                                                                        null,
                (sender, e) =>
                {
                    if (e.Request.PackResult != PackageResults.SUCCESS || e.Request.CommResult != CommResults.SUCCESS || e.Request.AckCode != 0)
                    {
                        re = false;
                        SystemLogCtrl.Error(string.Format("{0} >> {1} >> 读取颜色管理开关状态失败 Faild!!!!!e.Request.PackResult：{2}, e.Request.CommResult:{3}, e.Request.AckCode:{4}",
                                                               "ImagequalityEditFunction", "ReadAdjustMatrixAndEnable",
                                                               e.Request.PackResult,
                                                               e.Request.CommResult,
                                                               e.Request.AckCode));
                    }
                    else
                    {
                        byte[] dataInfo = (e.Request as PackageRequestReadData).Data;

                        // Only the raw values 4 and 20 map to true; any other first byte maps to
                        // false.
                        if ((dataInfo[0] == 4) || (dataInfo[0] == 20))
                        {
                            re = true;
                        }
                        else
                        {
                            re = false;
                        }
                    }
                    waitForMoudelInfo.Set();
                }
            );

            //发送命令
            this._serverProxy.SendRequestReadData(request);
            waitForMoudelInfo.WaitOne(2000, false);
            return re;
        }

        /// <summary>
        /// Switches color management on or off for every sender/port pair of the selected screen,
        /// one pair at a time. Each request is broadcast to all scan boards behind that port and
        /// awaited for up to 2000 ms before the next is sent. A failed reply ends the loop and
        /// returns false at once, while a timeout is only logged and the loop moves on. An empty
        /// port list returns false without sending.
        /// </summary>
        private bool SetColorAdjustMatrixAndEnableNew(bool enable)
        {
            string protName = string.Empty;
            bool re = true;
            List<ScreenPortAddrInfo> list;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out list);
            if (list.Count < 1)
            {
                protName = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(protName);
                Debug.WriteLine("获取屏体信息失败！");
                return false;
            }

            // One AutoResetEvent serves all iterations. Releasing a waiting thread resets it, so
            // after a reply the next request starts from an unsignalled state.
            AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);
            for (int i = 0; i < list.Count; i++)
            {
                // A new callback per pair writes into the shared re, so after the loop re holds
                // the outcome of the last reply that arrived.
                CompletePackageRequestEventHandler callback = (sender, e) =>
                {
                    if (e.Request.PackResult != PackageResults.SUCCESS || e.Request.CommResult != CommResults.SUCCESS || e.Request.AckCode != 0)
                    {
                        re = false;
                        SystemLogCtrl.Error(string.Format("{0} >> {1} >> 设置颜色管理开关状态失败 Faild!!!!!e.Request.PackResult：{2}, e.Request.CommResult:{3}, e.Request.AckCode:{4}",
                                                               "ImagequalityEditFunction", "ReadAdjustMatrixAndEnable",
                                                               e.Request.PackResult,
                                                               e.Request.CommResult,
                                                               e.Request.AckCode));
                    }
                    else
                    {
                        re = true;
                    }
                    waitForMoudelInfo.Set();
                }; 
                PackageRequestWriteData request = TGProtocolParser.SetColorAdjustMatrixAndEnableNew(_selectedPortName,
                                                                                                   list[i].SenderIndex,
                                                                                                   list[i].PortIndex,
                                                                                                   SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                                                                                                   CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                                                                                                   "",
                                                                                                   false,
                                                                                                   enable,
                                                                                                   null,
                                                                                                   callback);

                //发送命令
                this._serverProxy.SendRequestWriteData(request);
                // On timeout re keeps the value left by the previous pair, or true at the start. A
                // run in which every pair times out therefore returns true.
                if (!waitForMoudelInfo.WaitOne(2000, false))
                {
                    SystemLogCtrl.Error(string.Format("#sll >> {0} >>{1} >> 设置颜色管理开关状态超时！",
                                                      "ImagequlityEngineFunction", "SetScannerRGBColor"));
                }
                else
                {
                    if (!re)
                    {
                        return false;
                    }
                }
            }
            return re;
        }
        /// <summary>
        /// Follows the same per-port flow as SetColorAdjustMatrixAndEnableNew, but each broadcast
        /// write carries the single data byte instead of an on/off flag. It returns false on an
        /// empty port list or at the first failed reply, and only logs timeouts.
        /// </summary>
        private bool SetColorAdjustMatrixAndDataNew(byte data)
        {
            string protName = string.Empty;
            bool re = true;
            List<ScreenPortAddrInfo> list;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out list);
            if (list.Count < 1)
            {
                protName = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(protName);
                Debug.WriteLine("获取屏体信息失败！");
                return false;
            }

            AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);
            for (int i = 0; i < list.Count; i++)
            {
                CompletePackageRequestEventHandler callback = (sender, e) =>
                {
                    if (e.Request.PackResult != PackageResults.SUCCESS || e.Request.CommResult != CommResults.SUCCESS || e.Request.AckCode != 0)
                    {
                        re = false;
                        SystemLogCtrl.Error(string.Format("{0} >> {1} >> 设置颜色管理开关状态失败 Faild!!!!!e.Request.PackResult：{2}, e.Request.CommResult:{3}, e.Request.AckCode:{4}",
                                                               "ImagequalityEditFunction", "ReadAdjustMatrixAndEnable",
                                                               e.Request.PackResult,
                                                               e.Request.CommResult,
                                                               e.Request.AckCode));
                    }
                    else
                    {
                        re = true;
                    }
                    waitForMoudelInfo.Set();
                };
                PackageRequestWriteData request = TGProtocolParser.SetColorAdjustMatrixAndDataNew(_selectedPortName,
                                                                                                   list[i].SenderIndex,
                                                                                                   list[i].PortIndex,
                                                                                                   SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                                                                                                   CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                                                                                                   "",
                                                                                                   false,
                                                                                                   data,
                                                                                                   null,
                                                                                                   callback);

                //发送命令
                this._serverProxy.SendRequestWriteData(request);
                // A timeout only logs and does not end the loop, unlike a failed reply.
                if (!waitForMoudelInfo.WaitOne(2000, false))
                {
                    SystemLogCtrl.Error(string.Format("#sll >> {0} >>{1} >> 设置颜色管理开关状态超时！",
                                                      "ImagequlityEngineFunction", "SetScannerRGBColor"));
                }
                else
                {
                    if (!re)
                    {
                        return false;
                    }
                }
            }
            return re;
        }

        /// <summary>
        /// 设置色域类型
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool SetColorAdjustMatrixType(int index)
        {
            string protName = string.Empty;
            bool re = true;

            List<ScreenPortAddrInfo> list;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out list);
            if (list.Count < 1)
            {
                protName = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(protName);
                Debug.WriteLine("获取屏体信息失败！");
                return false;
            }

            AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);
            // index is narrowed to one byte with the default unchecked cast, e.g. 5 stays 5 but
            // 258 becomes 2. This one-byte array is the payload sent to every pair.
            byte[] Valindex = new byte[1];
            Valindex[0] = (byte)index;
            for (int i = 0; i < list.Count; i++)
            {
                // Only the last pair gets a callback. Earlier requests are sent without one and
                // are not awaited, so re reflects the last pair's reply alone.
                CompletePackageRequestEventHandler callback = null; 
                if (i == (list.Count - 1))
                {
                    callback = (sender, e) =>
                    {
                        if (e.Request.PackResult != PackageResults.SUCCESS || e.Request.CommResult != CommResults.SUCCESS || e.Request.AckCode != 0)
                        {
                            re = false;
                            SystemLogCtrl.Error(string.Format("{0} >> {1} >> 查看色域效果失败 Faild!!!!!e.Request.PackResult：{2}, e.Request.CommResult:{3}, e.Request.AckCode:{4}",
                                                                   "ImagequalityEditFunction", "SetColorAdjustMatrixType",
                                                                   e.Request.PackResult,
                                                                   e.Request.CommResult,
                                                                   e.Request.AckCode));
                        }
                        else
                        {
                            re = true;
                        }
                        waitForMoudelInfo.Set();
                    };
                }
                PackageRequestWriteData request = TGProtocolParser.SetColorAdjustMatrixType(_selectedPortName,
                                                                                        list[i].SenderIndex,
                                                                                        list[i].PortIndex,
                                                                                        SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                                                                                        CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                                                                                        "",
                                                                                        false,
                                                                                        Valindex,
                                                                                        null,
                                                                                        callback);

                //发送命令
                this._serverProxy.SendRequestWriteData(request);
                // The thread blocks only after the final send. If that reply is still missing
                // after 2000 ms, re is still true and the method reports success.
                if (i == (list.Count - 1))
                {
                    //等待收到返回值或超时
                    waitForMoudelInfo.WaitOne(2000, false);
                }
            }
            return re;
        }
        /// <summary>
        /// 读取当前使用的色域
        /// </summary>
        /// <returns></returns>
        private bool ReadColorAdjustMatrixType(ref int Iteminfo)
        {
            string protName = string.Empty;
            bool re = true;
            List<ScreenPortAddrInfo> list;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out list);
            if (list.Count < 1)
            {
                protName = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(protName);
                Debug.WriteLine("获取屏体信息失败！");
                return false;
            }

            AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);
            // -2 marks that no value was read. It survives a failed reply or a timeout, while a
            // successful read replaces it with the first data byte (0 to 255).
            int data = -2;
            //获取当前使用的色域类型
            PackageRequestReadData request = TGProtocolParser.ReadColorAdjustMatrixType(_selectedPortName,
                                                                                    list[0].SenderIndex,
                                                                                    list[0].PortIndex,
                                                                                    (ushort)0,
                                                                                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                                                                                    "",
                                                                                    null,
                (sender, e) =>
                {
                    if (e.Request.PackResult != PackageResults.SUCCESS || e.Request.CommResult != CommResults.SUCCESS || e.Request.AckCode != 0)
                    {
                        re = false;
                        SystemLogCtrl.Error(string.Format("{0} >> {1} >> 读取颜色管理显示标签失败 Faild!!!!!e.Request.PackResult：{2}, e.Request.CommResult:{3}, e.Request.AckCode:{4}",
                                                               "ImagequalityEditFunction", "ReadAdjustMatrixAndEnable",
                                                               e.Request.PackResult,
                                                               e.Request.CommResult,
                                                               e.Request.AckCode));
                    }
                    else
                    {
                        byte[] dataInfo = (e.Request as PackageRequestReadData).Data;
                        data = dataInfo[0];
                        re = true;
                    }
                    waitForMoudelInfo.Set();
                }
            );
            //发送命令
            this._serverProxy.SendRequestReadData(request);
            waitForMoudelInfo.WaitOne(2000, false);
            // Iteminfo is written on every path past the empty-list check, so callers can test it
            // for -2. The return value stays true on timeout because re starts as true.
            Iteminfo = data;
            return re;
        }
        #endregion
        /// <summary>
        /// 从光学概念出发 gamma值的由来
        /// </summary>
        /// <returns></returns>
        private int[] GetGammaData()
        {
            // Only the red channel is used. Its stored base and extended tables are combined into
            // one integer per entry through GetGammaArray, and null is returned when no red table
            // is stored.
            if (_lastInfoList.LastRedGammaTable != null)
            {
                int[] table = new int[_lastInfoList.LastRedGammaTable.Length];
                table = GetGammaArray(_lastInfoList.LastRedGammaTable, _lastInfoList.LastRedExtendGammaTable);
                return table;
            }
            return null;
        }

        /// <summary>
        /// 描述：基础版本 扩展版本 分开的
        /// </summary>
        /// <param name="gammaLowBytes"></param>
        /// <param name="gammaHighBytes"></param>
        /// <returns></returns>
        private int[] GetGammaArray(byte[] gammaLowBytes, byte[] gammaHighBytes)
        {
            // A null base table yields 256 zeros. Otherwise the result has one entry per byte pair
            // of the base table, so a 512-byte base table gives 256 entries.
            int[] gammaArray = new int[256];
            if (gammaLowBytes == null)
            {
                return gammaArray;
            }

            // A missing extended table is replaced by zeros of the base table's length, so each
            // entry then holds only the 16-bit base value.
            if (gammaHighBytes == null)
            {
                gammaArray = new int[gammaLowBytes.Length];
                gammaHighBytes = new byte[gammaLowBytes.Length];
            }

            gammaArray = new int[gammaLowBytes.Length / 2];
            int arrayIndex = 0;
            for (int i = 0; i < gammaLowBytes.Length; i += 2)
            {
                // Both arrays are read as little-endian byte pairs: base bytes fill bits 0–15 and
                // extended bytes fill bits 16–31. Example: base {0x34, 0x12} with extended {0x02,
                // 0x01} gives 0x01023412. The base length must be even and the extended array at
                // least as long, so that i + 1 stays in range.
                gammaArray[arrayIndex] = (gammaHighBytes[i + 1] << (8 + 16)) + (gammaHighBytes[i] << 16) + (gammaLowBytes[i + 1] << 8) + (gammaLowBytes[i]);
                arrayIndex++;
            }
            return gammaArray;
        }

        //根据当前使用的gamma值算出来当前的gammatable值 用于下发灰度级数时校正色坐标
        private bool GetGammaTableVal10(ScanBoardProperty scanBoardp, bool isOpen22Bit, out int[] gammaArray)
        {
            // Produces a 1.0 gamma curve of up to 256 16-bit values for the given scan board,
            // choosing the route by driver chip type. The chip-specific converters update
            // scanBoardp so that its RedGammaTable holds the 1.0 table, while the generic path
            // writes the table to the temporary gamma file. The resulting byte pairs are then
            // unpacked into gammaArray. Returns false when a checked converter fails or no table
            // bytes result.
            bool re = false;
            string tempFile = ConstValue.TEMP_GAMMA_FILE;
            string srcFile = string.Empty;
            string destFile = string.Empty;
            // The gamma value is kept in tenths: 10 means 1.0, which is why the generic path
            // passes oldGammaValue / 10.0f.
            byte oldGammaValue = 10; //1.0

            byte[] data = new byte[512];
            gammaArray = new int[256];
            // HUB12E1 and HUB12E2 go through Change2053IPCoreGammaTo1. On failure the method
            // returns false with gammaArray still all zeros.
            if ((scanBoardp.StandardLedModuleProp.DriverChipType == ChipType.ChipType_HUB12E1) ||
                (scanBoardp.StandardLedModuleProp.DriverChipType == ChipType.ChipType_HUB12E2))
            {
                re = Change2053IPCoreGammaTo1(ref scanBoardp); //P3P4,1.0倍gamma
                if (!re)
                {
                    SystemLogCtrl.Error("#sll >> ImagequalityEdit >> GetEnterCorrectionSendParam >> Change2053IPCoreGammaTo1 : False");
                    return re;
                }
                data = scanBoardp.RedGammaTable; //2.0
            }
            else if ((scanBoardp.StandardLedModuleProp.DriverChipType == ChipType.ChipType_HUB12E) ||
                     (scanBoardp.StandardLedModuleProp.DriverChipType == ChipType.ChipType_HUB12EE) ||
                     ((int)scanBoardp.StandardLedModuleProp.DriverChipType == 167))
            {
                // HUB12E, HUB12EE and raw chip value 167 go through Change2055GammaTo1 with the
                // tenths value and the temp file. A failure returns false early.
                re = Change2055GammaTo1(ref scanBoardp, oldGammaValue, tempFile); //P3P4,1.0倍gamma
                if (!re)
                {
                    SystemLogCtrl.Error("#LD >> ImagequalityEdit >> GetEnterCorrectionSendParam >> Change2055GammaTo1 : False");
                    return re;
                }
                data = scanBoardp.RedGammaTable; //2.0
            }
            else if ((scanBoardp.StandardLedModuleProp.DriverChipType == ChipType.ChipType_1829SA ||
                      scanBoardp.StandardLedModuleProp.DriverChipType == ChipType.ChipType_1829SD ||
                      scanBoardp.StandardLedModuleProp.DriverChipType == ChipType.ChipType_1829SF) ||
                     ((int)scanBoardp.StandardLedModuleProp.DriverChipType == 137))
            {

                // For 1829SA, 1829SD, 1829SF and raw value 137, the converter's result is not
                // checked. Success then depends only on RedGammaTable holding bytes.
                Change9929GammaTo1(ref scanBoardp, oldGammaValue, tempFile); //P3P4,1.0倍gamma
                data = scanBoardp.RedGammaTable;//2.0
            }
            else
            {
                // For any other chip with isOpen22Bit set, the curve comes straight from
                // CountGammaCurve with exponent 1, and the byte unpacking below is skipped.
                if (isOpen22Bit)
                {
                    GammaFileCreator.CountGammaCurve(out gammaArray, 1d);
                    return true;
                }
                // Otherwise the 1.0 table is written to the temporary gamma file, and its bytes
                // come back through data for unpacking.
                GammaFileCreator.WriteGammaTable(tempFile, oldGammaValue / 10.0f, true, out data);//2.0
            }

            // A null or empty table returns false. The unpacking allows at most 512 bytes, since
            // gammaArray holds 256 entries.
            if (data != null && data.Length > 0)
            {
                int arrayIndex = 0;
                for (int i = 0; i < data.Length; i += 2)
                {
                    // Each pair is little-endian: bytes {0xFF, 0x03} give 0x03FF = 1023.
                    gammaArray[arrayIndex] = (data[i + 1] << 8) + (data[i]);
                    arrayIndex++;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Broadcasts the gray bit depth to the scan boards behind every sender/port pair of the
        /// selected screen. Only the last pair gets a callback and a 2000 ms wait. Results are
        /// logged, not returned, and nothing is sent when LEDDisplayInfoList is null.
        /// </summary>
        private void SetGrayBit(int graybit)
        {
            string protName = string.Empty;
            bool re = true;
            if (LEDDisplayInfoList == null)
                return;
            List<ScreenPortAddrInfo> list;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out list);
            // An empty list only shows the message. The loop below then runs zero times, so the
            // method ends without sending.
            if (list.Count < 1)
            {
                protName = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(protName);
                Debug.WriteLine("获取屏体信息失败！");
            }
            AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);
            for (int i = 0; i < list.Count; i++)
            {
                CompletePackageRequestEventHandler callback = null;
                // Earlier pairs are sent without a callback and are not awaited. The single wait
                // after the last send bounds the whole call at about 2000 ms.
                if (i == (list.Count - 1))
                {
                    callback = (sender, e) =>
                    {
                        if (e.Request.PackResult != PackageResults.SUCCESS || e.Request.CommResult != CommResults.SUCCESS || e.Request.AckCode != 0)
                        {
                            re = false;
                            SystemLogCtrl.Error(string.Format("{0} >>{1} >> 设置灰度级数失败 Faild!!!!!e.Request.PackResult：{2}, e.Request.CommResult:{3}, e.Request.AckCode:{4}",
                                                                   "ImagequalityEditFunction", "SetGrayBit",
                                                                   e.Request.PackResult,
                                                                   e.Request.CommResult,
                                                                   e.Request.AckCode));
                        }
                        else
                        {
                            re = true;
                        }
                        waitForMoudelInfo.Set();
                    };
                }

                PackageRequestWriteData request = TGProtocolParser.SetGrayBit(_selectedPortName,
                                                                    list[i].SenderIndex,
                                                                    list[i].PortIndex,
                                                                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                                                                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                                                                    "",
                                                                    false,
                                                                    graybit,
                                                                    null,
                                                                    callback);

                //发送命令
                this._serverProxy.SendRequestWriteData(request);
                if (i == (list.Count - 1))
                {
                    waitForMoudelInfo.WaitOne(2000, false);
                }
            }
        }

        /// <summary>
        /// Builds and returns a write packet that places data at the fixed address 0x120000C0 on
        /// the given sender, port and scan board, for the caller to send. data must not be null,
        /// because its length sets the write size.
        /// </summary>
        public static PackageRequestWriteData PackGraySoftadrr(string portName, byte Sender, byte portAddr,
        ushort scanBoardAddr, int timeout, string tag, byte[] data, bool bBroadcast,
        BeginPackageRequestEventHandler beginRequestEvent, CompletePackageRequestEventHandler recvReplyEvent)
        {
            // The 32-bit address is split into two 16-bit halves. Shifting right by 16 gives
            // 0x1200, and the ushort cast keeps the low half, 0x00C0; these fill the packet's two
            // address arguments.
            uint localaddr = 0x120000C0;
            ushort Startaddr = (ushort)(localaddr >> 16);
            ushort Organaddr = (ushort)(localaddr);
            // bBroadcast and both event handlers are passed through to the packet unchanged.
            PackageRequestWriteData packet = new PackageRequestWriteData(portName,
                                                                         (byte)254,
                                                                         Sender,//0
                                                                         (byte)1,
                                                                         portAddr,//MIN=备用网口; MAX=广播网口;
                                                                         scanBoardAddr,
                                                                         Startaddr,//0x1200
                                                                         Organaddr,//0x00C0
                                                                         (byte)0x00,
                                                                         timeout,
                                                                         tag,
                                                                         bBroadcast,
                                                                         data,
                                                                         data.Length,
                                                                         beginRequestEvent,
                                                                         recvReplyEvent);
            return packet;
        }
    }
}
