/*
 * Decodes a scan card's module-status bytes into per-socket flat-cable health. For each LED-board
 * socket it reports whether the red, green, blue and virtual-red data lines, the ABCD row-address
 * lines and the LAT, OE and DCLK control lines read as normal. GetSoketRowLineInfo unpacks a
 * MonitorExCardFlatCableStatusEnvironment into the public ParseScanBoardRowLineData, which splits
 * the status bytes into settings plus a 16-byte row-line block. The private overload then checks
 * those settings, works out the socket count and walks each socket. Swap tables can remap which
 * socket or group a bit belongs to, and in every reader a set bit means a fault.
 */
using log4net;
using Monitor.BLL.Common;
using Nova.LCT.GigabitSystem.Common;
using System;
using System.Collections.Generic;

namespace Monitor.BLL.BaseService.DataProcess
{
    /// <summary>
    /// Module-status layout used by the offsets below: 0 scan mode, 1 decode mode, 2 data-group
    /// count, 3 columns, 4 rows, 5 cascade, 6–13 ABCD code, 14 RGB code, 15 kill mode, 16–31
    /// row-line block; the methods only read these static values.
    /// </summary>
    internal static class MonitorExCardFlatCableStatusHelper
    {
        /// <summary>
        /// 灯板状态数据的长度
        /// </summary>
        public static byte RowLineBytesLength = 16;

        /// <summary>
        /// 模块状态字节数据的长度
        /// </summary>
        public static byte ModuleStatusDataLength = 31;

        /// <summary>
        /// 扫描方式的索引
        /// </summary>
        public static byte ScanModeIndex = 0;

        /// <summary>
        /// 译码方式的索引
        /// </summary>
        public static byte DecodeModeIndex = 1;

        /// <summary>
        /// 模块数据组数的索引
        /// </summary>
        public static byte DataGroupCountIndex = 2;

        /// <summary>
        /// 模块单元列数的索引
        /// </summary>
        public static byte ModuleColsIndex = 3;

        /// <summary>
        /// 模块单元行数的索引
        /// </summary>
        public static byte ModuleRowsIndex = 4;

        /// <summary>
        /// 级联方式的索引
        /// </summary>
        public static byte CascadeTypeIndex = 5;
        /// <summary>
        /// The ABCD code spans eight bytes from here, 6 through 13, ending just before
        /// RGBCodeIndex.
        /// </summary>
        public static byte ABCDCodeIndex = 6;

        /// <summary>
        ///  RGB码的索引
        /// </summary>
        public static byte RGBCodeIndex = 14;

        /// <summary>
        ///  灭灯模式的索引
        /// </summary>
        public static byte KillModeIndex = 15;

        /// <summary>
        /// 排线数据起始字节的索引
        /// </summary>
        public static byte RowLineIndex = 16;
        /// <summary>
        /// 检测模式使用的扫描板(拼接盒接口)
        /// </summary>
        private static bool Is20GroupData = false;
        /// <summary>
        /// 一个屏体帯载的最大插座个数
        /// </summary>
        private static byte MaxSoketCount = 8;

        /// <summary>
        /// 控制信号排线上的数据个数
        /// </summary>
        private static byte DataSignalBytesCount = 8;

        /// <summary>
        /// 最大输出数据组数
        /// </summary>
        private static byte MaxGroupCount = 16;

        /// <summary>
        /// ABCD数据的字节数
        /// </summary>
        private static byte ABCDCodeBytesLength = 8;

        /// <summary>
        /// 一个组的数据占用的BIT数
        /// </summary>
        private static byte BitsCountOfOneGroup = 4;

        /// <summary>
        /// ABCD译码数据占用的bit数
        /// </summary>
        private static byte BytesCountOfABCDCode = 4;

        /// <summary>
        /// 获取单字节的最低bit位
        /// </summary>
        private static byte GetLowestBitData = 0x01;

        /// <summary>
        /// 获取单字节的最低两bit位
        /// </summary>
        private static byte GetLowestTwoBitData = 0x03;

        /// <summary>
        /// 每字节的最大有效bit位数
        /// </summary>
        private static byte ByteDataBitLength = 8;

        /// <summary>
        /// 获取灯板排线信息
        /// </summary>
        internal static List<SoketRowLineInfo> GetSoketRowLineInfo(byte[] moduleStatusBytes,
            MonitorExCardFlatCableStatusEnvironment environment)
        {
            // A null environment yields null, the same result as a parse failure; a card that is
            // not connected yields an empty list instead.
            if(environment==null)
            {
                return null;
            }
            List<SoketRowLineInfo> soketRowLineStatusList3;
           // The status bytes parsed are environment.ModuleStatus; on success the list from the
           // parser is returned as is.
           if(ParseScanBoardRowLineData(environment.GroupSwapEnable,environment.GroupSwapInfo,
                environment.MgroupSwapEnble,environment.MonitorGroupData,environment.ModuleStatus,environment.IsConnectMC,
                environment.VirModeType,environment.ScanBdProp,out soketRowLineStatusList3))
            {
                return soketRowLineStatusList3;
            }
            return null;

        }

        

        /// <summary>
        /// Splits a module-status block into its fields using the offsets above. Every output gets
        /// a default first, so on a false return any field not yet reached holds NULL_VALUE, zero,
        /// false or a zero-filled array.
        /// </summary>
        public static bool GetModuleStatusRelatedData(
            byte[] moduleStatus,
            out ModuleCascadeDiretion cascadeDire,
            out DecodeType decodeType,
            out ScanType scanMode,
            out int moduleRows,out int moduleCols,
            out int dataGroupCount,
            out byte rgbCode,
            out bool isKillMode,
            out byte[] abcdCode,
            out byte[] rowLineData)
        {
            cascadeDire = ModuleCascadeDiretion.NULL_VALUE;
            decodeType = DecodeType.NULL_VALUE;
            scanMode = ScanType.NULL_VALUE;
            moduleRows = 0;
            moduleCols = 0; 
            dataGroupCount = 0; 
            rgbCode = 0;
            isKillMode = false;
            abcdCode = new byte[ABCDCodeBytesLength] ;
            rowLineData = new byte[RowLineBytesLength];
            // ModuleStatusDataLength is 31, but the row-line block ends at 16 + 16 = 32, so the
            // second length test is the one that binds: at least 32 bytes are needed.
            if (moduleStatus == null || moduleStatus.Length < ModuleStatusDataLength || moduleStatus.Length < RowLineIndex + RowLineBytesLength)
            {
                return false;
            }

            int cascadeValue = 0;
            object cascadeTypeValue = null;
            
            cascadeValue = moduleStatus[CascadeTypeIndex];
            // Enum.Parse on a numeric string succeeds even for a number with no named member, so
            // IsDefined is what rejects an unknown code; cascade is checked first, and a bad
            // cascade byte returns before decode and scan are read.
            cascadeTypeValue = Enum.Parse(typeof(ModuleCascadeDiretion), cascadeValue.ToString());
            if (Enum.IsDefined(typeof(ModuleCascadeDiretion), cascadeTypeValue))
            {
                cascadeDire = (ModuleCascadeDiretion)cascadeTypeValue;
            }
            else
            {
                cascadeDire = ModuleCascadeDiretion.NULL_VALUE;
                return false;
            }

            //解析译码方式
            cascadeValue = moduleStatus[DecodeModeIndex];
          
            cascadeTypeValue = Enum.Parse(typeof(DecodeType), cascadeValue.ToString());
            if (Enum.IsDefined(typeof(DecodeType), cascadeTypeValue))
            {
                decodeType = (DecodeType)cascadeTypeValue;
            }
            else
            {
                decodeType = DecodeType.NULL_VALUE;
                return false;
            }

            //解析扫描方式
            cascadeValue = moduleStatus[ScanModeIndex];
            
            cascadeTypeValue = Enum.Parse(typeof(ScanType), cascadeValue.ToString());
            if (Enum.IsDefined(typeof(ScanType), cascadeTypeValue))
            {
                scanMode = (ScanType)cascadeTypeValue;
            }
            else
            {
                scanMode = ScanType.NULL_VALUE;
                return false;
            }

            // Rows, columns and group count are raw bytes in 0–255; their range checks happen in
            // the private ParseScanBoardRowLineData.
            moduleRows = moduleStatus[ModuleRowsIndex];
            moduleCols = moduleStatus[ModuleColsIndex];
            dataGroupCount = moduleStatus[DataGroupCountIndex];
            rgbCode = moduleStatus[RGBCodeIndex];
            // Array.Copy fills the arrays allocated above, so the caller gets ABCD and row-line
            // arrays separate from moduleStatus.
            Array.Copy(moduleStatus, ABCDCodeIndex,abcdCode,0, ABCDCodeBytesLength);
            cascadeValue = moduleStatus[KillModeIndex];

            // Any nonzero kill-mode byte counts as kill mode, which later makes OE read as OK
            // without checking its bit.
            if (cascadeValue == 0)
            {
                isKillMode = false;
            }
            else
            {
                isKillMode = true;
            }
            Array.Copy(moduleStatus, RowLineIndex, rowLineData, 0, RowLineBytesLength);
            return true;
        }

        /// <summary>
        /// Packs four 2-bit channel codes into one byte, entry i at bits 2i and 2i+1. Example: {1,
        /// 0, 2, 3} gives 1 | 0&lt;&lt;2 | 2&lt;&lt;4 | 3&lt;&lt;6 = 0xE1. A table with a repeated
        /// code falls back to 0xE4, the same default the caller starts from.
        /// </summary>
        private static byte GetRGBCodeByMonitor(byte[] monitorRGBCode)
        {
            byte rgbCode = 0;
            int count = 0;

            if (IsRepeat(monitorRGBCode))
            {
                return 0XE4;
            }
            for (int i = 0; i < monitorRGBCode.Length; i++)
            {
                rgbCode |= (byte)(monitorRGBCode[i] << count);
                count += 2;
            }
            return rgbCode;

        }
        /// <summary>
        /// Reports whether any value occurs twice; values index a four-slot table, so entries are
        /// expected to lie in 0–3. An empty array returns false.
        /// </summary>
        private static bool IsRepeat(byte[] data)
        {
            int[] dataCounts = new int[4];
            for (int i = 0; i < data.Length; i++)
            {
                int index = data[i];
                if (dataCounts[index] != 0)
                {
                    return true;
                }
                dataCounts[index] = 1;

            }
            return false;
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="scanBdProp"></param>
        /// <param name="rowLineStatusList"></param>
        /// <returns></returns>
        public static bool ParseScanBoardRowLineData(bool GroupSwapEnable,byte[] GroupSwapInfo,bool mgroupSwapEnble,byte[] monitorGroupData,
           byte[] moduleStatus,bool isConnectMC,
            VirtualModeType virModeType, ScanBoardProperty scanBdProp,out List<SoketRowLineInfo> rowLineStatusList)
        {

            // Creating the list first means the out value is never null; a card that is not
            // connected returns it empty with success.
            rowLineStatusList = new List<SoketRowLineInfo>();
            if(!isConnectMC)
            {
                return true;
            }
            ModuleCascadeDiretion cascadeDire;
            DecodeType decodeType;
            ScanType scanMode;
            int moduleRows, moduleCols, dataGroupCount;
            byte rgbCode;
            bool isKillMode;
            byte[] abcdCode;
            byte[] rowLineData;
            int doorCount = 8;
            // Sockets per module board come from the scan-board properties and multiply the board
            // count in the private overload.
            doorCount = CustomTransform.GetDoorCountFromScanBdInfo(scanBdProp);
                    if(!GetModuleStatusRelatedData(moduleStatus,out cascadeDire,out decodeType,out scanMode,out moduleRows,out moduleCols,
                                out dataGroupCount,out rgbCode,out isKillMode,out abcdCode,out rowLineData))
                    {
                        OutputDebugInfoStr(false, "解析模块状态的相关类型数据失败!");
                        return false;
                    }
                    // 不管设备原始响应是什么 默认处理为E4
                    rgbCode = 0xE4;
                    // Only when the scan board enables its own RGB table is 0xE4 replaced, by the
                    // packed MonitorRGBCode; 0xE4 decodes to red, green, blue and virtual red at
                    // bits 0, 1, 2 and 3 of each 4-bit group.
                    if(scanBdProp.IsEnableMonitorRGB)
                    {
                        rgbCode = GetRGBCodeByMonitor(scanBdProp.MonitorRGBCode);
                }
                    
                    List<SoketRowLineInfo> parsedRowLineStatusList;
                    // The overload below does the validation and per-socket work; on its failure
                    // the out list stays the empty one created at the start.
                    if(!ParseScanBoardRowLineData(GroupSwapEnable,GroupSwapInfo,
                        mgroupSwapEnble,monitorGroupData,
                        cascadeDire, virModeType,decodeType,scanMode, moduleRows,
                                moduleCols,dataGroupCount,rgbCode,isKillMode,
                                abcdCode,rowLineData,doorCount,out parsedRowLineStatusList))
                    {
                        OutputDebugInfoStr(false, "解析排线数据失败!");
                        return false;
                    }
                    rowLineStatusList = parsedRowLineStatusList;

            return true;
        }

        /// <summary>
        /// Validates the decoded settings, derives the socket count and builds one SoketRowLineInfo
        /// per socket. A failure returns false, and the out list may by then hold entries for
        /// earlier sockets.
        /// </summary>
        private static bool ParseScanBoardRowLineData(bool groupSwapEnable, byte[] groupSwapInfo, bool mgroupSwapEnble, byte[] monitorGroupData,
            ModuleCascadeDiretion cascadeDire,VirtualModeType virModeType, DecodeType decodeType,
            ScanType scanMode, int moduleRows,
                                int moduleCols, int dataGroupCount, byte rgbCode, bool isKillMode,
                                byte[] abcdCode, byte[] rowLineData, int doorCount,out List<SoketRowLineInfo> soketRowLineStatusList)
        {
          
            soketRowLineStatusList= new List<SoketRowLineInfo>();
            
            if (cascadeDire == ModuleCascadeDiretion.NULL_VALUE)
            {
                OutputDebugInfoStr(false, "灯板级联方式未知，解析排线数据失败!");
                return false;
            }
            if (decodeType == DecodeType.NULL_VALUE)
            {
                OutputDebugInfoStr(false, "灯板译码方式未知，解析排线数据失败!");
                return false;
            }
            if (scanMode == ScanType.NULL_VALUE)
            {
                OutputDebugInfoStr(false, "灯板扫描方式未知，解析排线数据失败!");
                return false;
            }
            if (moduleCols <= 0 || moduleRows <= 0)
            {
                OutputDebugInfoStr(false, "箱体帯载的模块行列数小于等于0，解析排线数据失败!");
                return false;
            }
            // Only the upper bound is checked here; the group count is constrained again together
            // with the socket count below.
            if (dataGroupCount > MaxGroupCount)
            {
                OutputDebugInfoStr(false, "灯板数据组数大于16，解析排线数据失败!");
                return false;
            }
            if (abcdCode == null || abcdCode.Length != ABCDCodeBytesLength)
            {
                OutputDebugInfoStr(false, "ABCDCode数据长度出错，解析排线数据失败!");
                return false;
            }
            if (rowLineData == null || rowLineData.Length < RowLineBytesLength)
            {
                OutputDebugInfoStr(false, "排线数据长度出错，解析排线数据失败!");
                return false;
            }

            int boardCount = 0;
            // Horizontal cascades (left or right) count boards by module rows, vertical ones by
            // module columns.
            switch (cascadeDire)
            {
                case ModuleCascadeDiretion.LEFT_TO_RIGHT:
                    boardCount = moduleRows;
                    break;
                case ModuleCascadeDiretion.RIGHT_TO_LEFT:
                    boardCount = moduleRows;
                    break;
                case ModuleCascadeDiretion.TOP_TO_BOTTOM:
                    boardCount = moduleCols;
                    break;
                case ModuleCascadeDiretion.BOTTOM_TO_TOP:
                    boardCount = moduleCols;
                    break;
                case ModuleCascadeDiretion.NULL_VALUE:
                    OutputDebugInfoStr(false, "灯板级联方式未知，解析排线数据失败!");
                    return false;
            }

            //箱体实际带载的插座数
            boardCount = boardCount * doorCount;
            // Example: LEFT_TO_RIGHT with 2 rows and doorCount 2 gives 4 sockets; with 4 data
            // groups each that is 16 groups and passes, with 5 it is 20 and fails against
            // MaxGroupCount.
            if (boardCount * dataGroupCount > MaxGroupCount)
            {
                OutputDebugInfoStr(false, "实际连接的插座个数为:" + boardCount.ToString() + "不否和要求，解析排线数据失败!");
                return false;
            }
            // Outside the 20-group layout each control-signal byte holds one bit per socket, so at
            // most 8 sockets fit.
            if (!Is20GroupData && boardCount > MaxSoketCount)
            {
                OutputDebugInfoStr(false, "实际连接的插座个数为:" + boardCount.ToString() + "不否和要求，解析排线数据失败!");
                return false;
            }
            RGBIndexInfo rgbIndexInf = null;
            // The RGB mapping is decoded once and shared by every socket in the loop.
            if (!GetRGBIndexInfo(rgbCode, out rgbIndexInf))
            {
                OutputDebugInfoStr(false, "获取rgb的对应关系失败，解析排线数据失败!");
                return false;
            }

            // Every socket is parsed from the same rowLineData; ParseOneSoketRGBCodeData rewrites
            // only its own copy, so a swap applied for one socket does not affect the next.
            for (byte i = 0; i < boardCount; i++)
            {
                SoketRowLineInfo soketRowLineStatus = new SoketRowLineInfo();
                List<OneGroupRGBStatus> groupRGBInfList;
                if (!ParseOneSoketRGBCodeData(groupSwapEnable,groupSwapInfo,mgroupSwapEnble,monitorGroupData, rowLineData, rgbIndexInf, dataGroupCount, i,virModeType, out groupRGBInfList))
                {
                    OutputDebugInfoStr(false, "解析RGB信号失败，解析排线数据失败!");
                    return false;
                }

                soketRowLineStatus.RGBStatusList=groupRGBInfList;
                bool isABCDOk;
                if (!ParseABCDCodeData(groupSwapEnable, groupSwapInfo, mgroupSwapEnble, monitorGroupData, dataGroupCount,
                    rowLineData, decodeType, scanMode, i, out isABCDOk))
                {
                    OutputDebugInfoStr(false, "解析ABCD信号失败，解析排线数据失败!");
                    return false;
                }
                soketRowLineStatus.IsABCDOk = isABCDOk;
                // LAT, OE and DCLK each read one bit of their own control byte at the socket's
                // possibly remapped position.
                soketRowLineStatus.IsLatchOk = ParseCtrlSignalData(groupSwapEnable, groupSwapInfo, mgroupSwapEnble, monitorGroupData, dataGroupCount, 
                    rowLineData, CtrlSignalType.LATSignal, i);
                // In kill mode the OE bit is not read and OE is reported OK.
                if (isKillMode)
                {
                    soketRowLineStatus.IsOEOk = true;
                }
                else
                {
                    soketRowLineStatus.IsOEOk = ParseCtrlSignalData(groupSwapEnable, groupSwapInfo, mgroupSwapEnble, monitorGroupData, dataGroupCount,
                        rowLineData, CtrlSignalType.OESignal, i);
                }
                soketRowLineStatus.IsDCLKOk = ParseCtrlSignalData(groupSwapEnable, groupSwapInfo, mgroupSwapEnble, monitorGroupData, dataGroupCount,
                    rowLineData, CtrlSignalType.DCLKSignal, i);
                
                //默认控制信号表示正常
                soketRowLineStatus.IsCtrlOk = true;

                soketRowLineStatusList.Add(soketRowLineStatus);
            }

            return true;

        }

        /// <summary>
        /// Returns true when the socket's bit in control byte 8 + (int)signalType is clear. The
        /// socket is remapped first: the table is searched for the entry equal to the socket's
        /// first group index, and that position divided by the group count gives the physical
        /// socket. With several matches the last wins, and with none the index is kept. The monitor
        /// table takes precedence over the group-swap table. Example: with 2 groups per socket,
        /// socket 1 looks for 2; if table[4] == 2, the bit for socket 2 is read.
        /// </summary>
        private static bool ParseCtrlSignalData(bool groupSwapEnble,byte[] groupSwapInfo, bool mgroupSwapEnble, byte[] monitorGroupData, int dataGroupCount,
            byte[] rowLineData, CtrlSignalType signalType,byte soketIndex)
        {
            byte realDataSoketIndex = soketIndex;
            if (mgroupSwapEnble)
            {
                int groupDataIndex = soketIndex * dataGroupCount;
                for (int j = 0; j < monitorGroupData.Length; j++)
                {
                    
                    if (monitorGroupData[j] == groupDataIndex)
                    {
                        realDataSoketIndex = (byte)(j/dataGroupCount);

                    }
                }
            }
            else
            {
                if (groupSwapEnble)
                {
                    int groupDataIndex = soketIndex * dataGroupCount;
                    for (int j = 0; j < groupSwapInfo.Length; j++)
                    {
                        if (groupSwapInfo[j] == groupDataIndex)
                        {
                            realDataSoketIndex = (byte)(j/dataGroupCount);
                        }
                    }
                }
            }

            // In the 20-group layout, sockets from the ninth on have no control bit and read as
            // OK.
            if (Is20GroupData && soketIndex >= MaxSoketCount)
            {
                return true;
            }


            if (((rowLineData[DataSignalBytesCount + (int)signalType] >> realDataSoketIndex) & GetLowestBitData) != 1)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Counts how many of the four ABCD address lines, bytes 8–11, show a clear bit at the
        /// remapped socket, then compares that count with what the decode type and scan mode need.
        /// The verdict goes in isABCDOk; the return is false only when the scan mode has no rule
        /// for the decode type.
        /// </summary>
        private static bool ParseABCDCodeData(bool groupSwapEnble, byte[] groupSwapInfo, bool mgroupSwapEnble, byte[] monitorGroupData, int dataGroupCount,
            byte[] rowLineData, DecodeType decodeType, ScanType scanMode, byte soketIndex, out bool isABCDOk)
        {
            isABCDOk = true;
            int ABCDNormalNum = 0;
            byte realDataSoketIndex = soketIndex;
            // Same remapping as ParseCtrlSignalData: the last table position holding socket ×
            // group count, divided by the group count.
            if (mgroupSwapEnble)
            {
                int groupDataIndex = soketIndex * dataGroupCount;
                for (int j = 0; j < monitorGroupData.Length; j++)
                {
                    if (monitorGroupData[j] == groupDataIndex)
                    {
                        realDataSoketIndex = (byte)(j / dataGroupCount);
                    }
                }
            }
            else
            {
                if (groupSwapEnble)
                {
                    int groupDataIndex = soketIndex * dataGroupCount;
                    for (int j = 0; j < groupSwapInfo.Length; j++)
                    {
                        if (groupSwapInfo[j] == groupDataIndex)
                        {
                            realDataSoketIndex = (byte)(j / dataGroupCount);
                        }
                    }
                }
            }

            soketIndex = realDataSoketIndex;
            // A socket at position 8 or beyond has no ABCD bit and counts as having all four lines
            // normal.
            if (soketIndex < MaxSoketCount)
            {
                for (byte i = 0; i < BytesCountOfABCDCode; i++)
                {
                    if (((rowLineData[DataSignalBytesCount + i] >> soketIndex) & GetLowestBitData) == 0)
                    {
                        ABCDNormalNum += 1;
                    }
                }
            }
            else
            {
                ABCDNormalNum = 4;
            }


            // For 138 decoding the thresholds follow the ceiling of log2 of the scan count: 1/2
            // needs 1 line, up to 1/4 needs 2, up to 1/8 needs 3, up to 1/16 needs all 4. Example:
            // bits 0, 0, 1, 0 at the socket give 3 normal lines, OK for 1/8 but not for 1/16.
            if (decodeType == DecodeType.TYPE_138)
            {
                switch (scanMode)
                {
                    case ScanType.STATIC:
                        isABCDOk = true;
                        break;
                    case ScanType.SCAN_1_2:
                        isABCDOk = (ABCDNormalNum < 1) ? false : true;
                        break;
                    case ScanType.SCAN_1_3:
                    case ScanType.SCAN_1_4:
                        isABCDOk = (ABCDNormalNum < 2) ? false : true;
                        break;
                    case ScanType.SCAN_1_5:
                    case ScanType.SCAN_1_6:
                    case ScanType.SCAN_1_7:
                    case ScanType.SCAN_1_8:
                        isABCDOk = (ABCDNormalNum < 3) ? false : true;
                        break;
                    case ScanType.SCAN_1_9:
                    case ScanType.SCAN_1_10:
                    case ScanType.SCAN_1_11:
                    case ScanType.SCAN_1_12:
                    case ScanType.SCAN_1_13:
                    case ScanType.SCAN_1_14:
                    case ScanType.SCAN_1_15:
                    case ScanType.SCAN_1_16:
                        isABCDOk = (ABCDNormalNum < 4) ? false : true;
                        break;
                    default:
                        {
                            OutputDebugInfoStr(false, "138译码时扫描方式为:" + scanMode.ToString() + "，解析ABCD扫描数据失败!");
                            return false;
                        }
                }
            }
            else if (decodeType == DecodeType.DIRECT_8D)
            {
                // For direct decoding the count must reach the scan count itself: 2, 3 or 4 lines
                // for 1/2, 1/3 and 1/4.
                switch (scanMode)
                {
                    case ScanType.STATIC:
                        isABCDOk = true;
                        break;
                    case ScanType.SCAN_1_2:
                        isABCDOk = (ABCDNormalNum < 2) ? false : true;
                        break;
                    case ScanType.SCAN_1_3:
                        isABCDOk = (ABCDNormalNum < 3) ? false : true;
                        break;
                    case ScanType.SCAN_1_4:
                        isABCDOk = (ABCDNormalNum < 4) ? false : true;
                        break;
                    default:
                        {
                            OutputDebugInfoStr(false, "直通译码时扫描方式为:" + scanMode.ToString() + "，解析ABCD扫描数据失败!");
                            return false;
                        }
                }
            }
            else if (decodeType == DecodeType.TYPE_9_Bit)
            {
                // With 9-bit decoding the lines are OK only when exactly two read normal, whatever
                // the scan mode.
                if (ABCDNormalNum > 1 && ABCDNormalNum <= 2)
                {
                    isABCDOk = true;
                }
                else
                {
                    isABCDOk = false;
                }
            }
            else
            {
                // Other decode types have no rule here and are reported OK with success.
                OutputDebugInfoStr(false, "译码方式为为:" + decodeType.ToString() + "无该译码方式的ABCD数据解析方法，所以ABCD扫描信号默认为OK!");
                isABCDOk = true;
            }
            return true;
        }

        /// <summary>
        /// Reads four 2-bit codes from rgbCode, lowest bits first. The code at position i names
        /// which signal sits at bit i of a group: 0 red, 1 green, 2 blue, 3 virtual red. Example:
        /// 0xE4 = 11 10 01 00 gives R 0, G 1, B 2, VR 3. A code seen twice fails; the tests rely on
        /// RGBIndexInfo marking unassigned indices as -1.
        /// </summary>
        private static bool GetRGBIndexInfo(byte rgbCode, out RGBIndexInfo rgbIndexInfo)
        {
            rgbIndexInfo = new RGBIndexInfo();
            byte curIndex = 0;
            byte curCode = 0;

            for (byte i = 0; i < BitsCountOfOneGroup; i++)
            {
                curCode = (byte)((rgbCode >> curIndex) & GetLowestTwoBitData);
                if (curCode == 0x00 && rgbIndexInfo.RIndex == -1)
                {
                    rgbIndexInfo.RIndex = i;
                }
                else if (curCode == 0x01 && rgbIndexInfo.GIndex == -1)
                {
                    rgbIndexInfo.GIndex = i;
                }
                else if (curCode == 0x02 && rgbIndexInfo.BIndex == -1)
                {
                    rgbIndexInfo.BIndex = i;
                }
                else if (curCode == 0x03 && rgbIndexInfo.VRIndex == -1)
                {
                    rgbIndexInfo.VRIndex = i;
                }
                else
                {
                    OutputDebugInfoStr(false, "RGB映射位置的数据:" + curCode.ToString() + "已存在，所以获取RGB映射位置失败！");
                    return false;
                }
                curIndex = (byte)(curIndex + 2);
            }

            if (rgbIndexInfo.BIndex == -1 || rgbIndexInfo.GIndex == -1 || rgbIndexInfo.RIndex == -1)
            {
                OutputDebugInfoStr(false, "RGB信号映射信息中存在未找到映射位置的信号，所以获取RGB映射位置失败！");
                return false;
            }

            // Outside the 20-group layout, virtual red must also have a position.
            if (!Is20GroupData && rgbIndexInfo.VRIndex == -1)
            {
                OutputDebugInfoStr(false, "虚拟红信号映射信息中存在未找到映射位置的信号，所以获取RGB映射位置失败！");
                return false;
            }

            return true;

        }

        //解析一个插座灯板排线上的RGB数据
        // 输入数据为排线数据
        //输出为RGB可用组数
        private static bool ParseOneSoketRGBCodeData(bool groupSwapEnble,byte[] groupSwapInfo,
            bool mgroupSwapEnble, byte[] monitorGroupData,byte[] rowLineData1, RGBIndexInfo rgbIndexInf,
            int dataGroupCount, byte soketIndex,VirtualModeType virModeType, out List<OneGroupRGBStatus> groupRGBInfList)
        {
            // The row-line data is copied because an active swap rewrites its first 8 bytes, and
            // the caller passes the same array for every socket.
            byte[] rowLineData = new byte[rowLineData1.Length];
            Array.Copy(rowLineData1, 0, rowLineData, 0, rowLineData1.Length); 
            groupRGBInfList = new List<OneGroupRGBStatus>();
            // Groups are numbered consecutively across sockets: socket s starts at group s ×
            // dataGroupCount.
            int curGroupIndex = dataGroupCount * soketIndex;
            int curByteDataIndex = 0;

            if (Is20GroupData)
            {

                // In this layout bytes 0–7 form two 32-bit halves, each with ten 3-bit groups
                // under two pad bits. The pads are dropped, result group i takes the 3 bits of
                // source group table[i], and the pads are restored as 1s before the bytes are
                // written back.
                if (mgroupSwapEnble)
                {
                    string scontrolCMState = ConvertToString(rowLineData);
                    if (scontrolCMState.Length != 64)
                    {
                        string temp = "";
                        for (int i = 0; i < 64 - scontrolCMState.Length; i++)
                        {
                            temp = temp + "0";
                        }
                        scontrolCMState = scontrolCMState.Insert(0, temp);
                    }

                    string scontrolCMState2 = "";
                    for (int i = 7; i >= 0; i--)
                    {
                        scontrolCMState2 = scontrolCMState2 + scontrolCMState.Substring(i*8,8);
                    }

                    // Removing at 32 before removing at 0 keeps the first position valid; the two
                    // cuts take the top two bits of byte 3 and of byte 7.
                    scontrolCMState2 = scontrolCMState2.Remove(32,2);
                    scontrolCMState2 = scontrolCMState2.Remove(0,2);

                    string scontrolCMState3 = "11";
                    for (int i = 19; i >= 0; i--)
                    {
                        // Example: table[0] = 5 takes chars 42–44, source group 5, and since i = 0
                        // is appended last it lands at the right end as group 0.
                        scontrolCMState3 = scontrolCMState3+scontrolCMState2.Substring(57 - monitorGroupData[i] * 3,3);
                    }

                    // The leading "11" plus 60 group bits plus this inserted "11" restores a
                    // 64-character string.
                    scontrolCMState3 = scontrolCMState3.Insert(32,"11");

                    string scontrolCMState4 = "";
                    for (int i = 7; i >= 0; i--)
                    {
                        scontrolCMState4 = scontrolCMState4+ scontrolCMState3.Substring(i*8,8);
                    }

                    Array.Copy(GetStrToArray(scontrolCMState4), 0, rowLineData, 0, 8);
                }
                else
                {
                    if (groupSwapEnble)
                    {
                        string scontrolCMState = ConvertToString(rowLineData);
                        if (scontrolCMState.Length != 64)
                        {
                            string temp = "";
                            for (int i = 0; i < 64 - scontrolCMState.Length; i++)
                            {
                                temp = temp + "0";
                            }
                            scontrolCMState = scontrolCMState.Insert(0, temp);
                        }



                        string scontrolCMState2 = "";
                        for (int i = 7; i >= 0; i--)
                        {
                            scontrolCMState2 = scontrolCMState2 + scontrolCMState.Substring(i * 8, 8);
                        }

                        scontrolCMState2 = scontrolCMState2.Remove(32, 2);
                        scontrolCMState2 = scontrolCMState2.Remove(0, 2);

                        string scontrolCMState3 = "11";
                        for (int i = 19; i >= 0; i--)
                        {
                            scontrolCMState3 = scontrolCMState3 + scontrolCMState2.Substring(57 - groupSwapInfo[i] * 3, 3);
                        }

                        scontrolCMState3 = scontrolCMState3.Insert(32, "11");

                        string scontrolCMState4 = "";
                        for (int i = 7; i >= 0; i--)
                        {
                            scontrolCMState4 = scontrolCMState4 + scontrolCMState3.Substring(i * 8, 8);
                        }

                        Array.Copy(GetStrToArray(scontrolCMState4), 0, rowLineData, 0, 8);
                    }

                }
        
           

                OneGroupRGBStatus tempStatus = null;
                byte tempByteData = 0;
                // Groups here are still stepped 4 bits at a time: groups 0–7 from bytes 0–3, and
                // groups 8 and up from byte 4 on. For example, group 9 gives bit 4 of byte 4. Red,
                // green and blue are read through ParseRGBOneData.
                for (int i = 0; i < dataGroupCount; i = i + 1)
                {
                    //0-7排线  8-15数据

                    if (curGroupIndex < MaxGroupCount / 2)
                    {
                        int curGroupBeginBitIndex = curGroupIndex * BitsCountOfOneGroup;
                        curByteDataIndex = curGroupBeginBitIndex / ByteDataBitLength;
                        tempByteData = (byte)(curGroupBeginBitIndex % ByteDataBitLength);
                        if (curGroupBeginBitIndex > ByteDataBitLength * (curByteDataIndex + 1))
                        {
                            curByteDataIndex++;
                        }
                    }
                    else
                    {
                        int curGroupBeginBitIndex = (curGroupIndex - MaxGroupCount / 2) * BitsCountOfOneGroup;
                        curByteDataIndex = curGroupBeginBitIndex / ByteDataBitLength;
                        tempByteData = (byte)(curGroupBeginBitIndex % ByteDataBitLength);
                        if (curGroupBeginBitIndex > ByteDataBitLength * (curByteDataIndex + 1))
                        {
                            curByteDataIndex++;
                        }
                        curByteDataIndex = (DataSignalBytesCount / 2) + curByteDataIndex;

                    }
                    // A group that lands past byte 7 fails the whole socket; for example, group 16
                    // gives byte 8.
                    if (rowLineData == null || curByteDataIndex >= rowLineData.Length || curByteDataIndex >= DataSignalBytesCount)
                    {
                        OutputDebugInfoStr(false, "需要解析的RGB信号数据无效，所以解析RGB信号失败!");
                        return false;
                    }
                    tempStatus = new OneGroupRGBStatus();
                    bool isOk;
                    //虚拟红一直默认是OK
                    tempStatus.IsVRedOk=true;
                    ParseRGBOneData(rowLineData, rgbIndexInf.RIndex,
                         tempByteData, curByteDataIndex,  out isOk);
                    tempStatus.IsRedOk = isOk;
                    ParseRGBOneData(rowLineData, rgbIndexInf.GIndex,
                       tempByteData, curByteDataIndex, out isOk);
                    tempStatus.IsGreenOk = isOk;
                    ParseRGBOneData(rowLineData, rgbIndexInf.BIndex,
                      tempByteData, curByteDataIndex, out isOk);
                    tempStatus.IsBlueOk = isOk;

                    groupRGBInfList.Add(tempStatus);
                    curGroupIndex = curGroupIndex + 1;
                }

                return true;
            }
            else
            {

              

                // With a swap active, bytes 0–7 are rearranged as 16 four-bit groups. After byte
                // reversal, group g sits at chars 60 − 4g to 63 − 4g, and result group i takes
                // source group table[i], so the table needs at least 16 entries with values 0–15.
                if (mgroupSwapEnble)
                {
                    string scontrolCMState = ConvertToString(rowLineData);
                    string scontrolCMState2, scontrolCMState3, scontrolCMState4;
                    if (scontrolCMState.Length != 64)
                    {
                        string temp = "";
                        for (int i = 0; i < 64 - scontrolCMState.Length; i++)
                        {
                            temp = temp + "0";
                        }
                        scontrolCMState = scontrolCMState.Insert(0, temp);
                    }

                    scontrolCMState2 = "";
                    for (int i = 7; i >= 0; i--)
                    {
                        scontrolCMState2 = scontrolCMState2 + scontrolCMState.Substring(i * 8, 8);
                    }

                    scontrolCMState3 = "";
                    for (int i = 15; i >= 0; i--)
                    {
                        // Example: table[0] = 3 moves the high nibble of byte 1 into the low
                        // nibble of byte 0.
                        scontrolCMState3 = scontrolCMState3 + scontrolCMState2.Substring(60 - monitorGroupData[i] * 4, 4);
                    }

                    scontrolCMState4 = "";
                    for (int i = 7; i >= 0; i--)
                    {
                        // Reversing the byte chunks again puts byte 0 first, the order
                        // GetStrToArray and Array.Copy expect.
                        scontrolCMState4 = scontrolCMState4 + scontrolCMState3.Substring(i * 8, 8);
                    }

                    Array.Copy(GetStrToArray(scontrolCMState4), 0, rowLineData, 0, 8);
                }
                else
                {
                    // Same rearrangement as the branch above, driven by groupSwapInfo.
                    if (groupSwapEnble)
                    {
                        string scontrolCMState = ConvertToString(rowLineData);
                        string scontrolCMState2, scontrolCMState3, scontrolCMState4;
                        if (scontrolCMState.Length != 64)
                        {
                            string temp = "";
                            for (int i = 0; i < 64 - scontrolCMState.Length; i++)
                            {
                                temp = temp + "0";
                            }
                            scontrolCMState = scontrolCMState.Insert(0, temp);
                        }

                        scontrolCMState2 = "";
                        for (int i = 7; i >= 0; i--)
                        {
                            scontrolCMState2 = scontrolCMState2 + scontrolCMState.Substring(i * 8, 8);
                        }

                        scontrolCMState3 = "";
                        for (int i = 15; i >= 0; i--)
                        {
                            scontrolCMState3 = scontrolCMState3 + scontrolCMState2.Substring(60 - groupSwapInfo[i] * 4, 4);
                        }

                        scontrolCMState4 = "";
                        for (int i = 7; i >= 0; i--)
                        {
                            scontrolCMState4 = scontrolCMState4 + scontrolCMState3.Substring(i * 8, 8);
                        }

                        Array.Copy(GetStrToArray(scontrolCMState4), 0, rowLineData, 0, 8);
                    }

                }
                

                // Each byte holds two groups, even ones in the low nibble and odd ones in the high
                // nibble; an even start group sets this flag true and begins at bit 0, an odd one
                // at bit 4.
                bool isStartFromSecondHalf = (curGroupIndex % 2) == 0 ? true : false;
                curByteDataIndex = curGroupIndex / 2;
                if (rowLineData == null || curByteDataIndex >= rowLineData.Length || curByteDataIndex >= DataSignalBytesCount)
                {
                    OutputDebugInfoStr(false, "需要解析的RGB信号数据无效，所以解析RGB信号失败!");
                    return false;
                }

                byte curBeginBitIndex = 0;
                if (!isStartFromSecondHalf)
                {
                    curBeginBitIndex = (byte)(curBeginBitIndex + BitsCountOfOneGroup);
                }

                byte tempByteData = 0;
                OneGroupRGBStatus tempStatus = null;
                // Example: with 2 groups per socket, socket 3 starts at group 6, so it reads the
                // low then the high nibble of byte 3 and returns after two entries.
                for (int i = curByteDataIndex; i < DataSignalBytesCount; i++)
                {
                    tempByteData = rowLineData[i];
                    for (int j = (curBeginBitIndex / BitsCountOfOneGroup); j < 2; j++)
                    {
                        // The shift accumulates within a byte: the first pass shifts by 0 or 4,
                        // the next by 4 more, so bits 0–3 of tempByteData always hold the current
                        // group.
                        tempByteData = (byte)(tempByteData >> curBeginBitIndex);
                        tempStatus = new OneGroupRGBStatus();
                        // A set bit means the signal failed.
                        tempStatus.IsRedOk = ((((tempByteData >> rgbIndexInf.RIndex) & GetLowestBitData) == 1) ? false : true);
                        tempStatus.IsGreenOk = ((((tempByteData >> rgbIndexInf.GIndex) & GetLowestBitData) == 1) ? false : true); ;
                        tempStatus.IsBlueOk = ((((tempByteData >> rgbIndexInf.BIndex) & GetLowestBitData) == 1) ? false : true); ;
                        // Virtual red is read only for virtual modes other than none, unset and
                        // horizontal; for those three it is reported OK.
                        switch (virModeType)
                        {
                            case VirtualModeType.NO_VIRTUAL:
                            case VirtualModeType.NULL_VALUE:
                            case VirtualModeType.VIRTUAL_HORIZONTAL:
                                {
                                    tempStatus.IsVRedOk = true;
                                }
                                break;
                            default:
                                {
                                    tempStatus.IsVRedOk = ((((tempByteData >> rgbIndexInf.VRIndex) & GetLowestBitData) == 1) ? false : true); ;
                                }
                                break;
                        
                        }
                        
                        groupRGBInfList.Add(tempStatus);
                        // The entry is added before the count test, so one group is returned even
                        // when dataGroupCount is 0.
                        if (groupRGBInfList.Count >= dataGroupCount)
                        {
                            return true;
                        }
                        curBeginBitIndex = (byte)(curBeginBitIndex + BitsCountOfOneGroup);
                    }
                    if (groupRGBInfList.Count >= dataGroupCount)
                    {
                        return true;
                    }
                    curBeginBitIndex = 0;
                }

                // Running out of bytes before dataGroupCount groups are read fails the socket.
                return false;
            }
        }

        /// <summary>
        /// Renders bytes 0–7 as a 64-character binary string, each byte most significant bit first;
        /// for example, 0x05 becomes 00000101. The array must hold at least 8 bytes.
        /// </summary>
        private static string ConvertToString(byte[] bytedata)
        {

            string byteData = "";
            for (int i = 0; i < 8; i++)
            {
                string bytedata1 = "";
                for (int j = 7; j >= 0; j--)
                {

                    bytedata1 = bytedata1 + ((byte)(bytedata[i] >> j & 1)).ToString();
                }
                byteData = byteData + bytedata1;
            }

            return byteData;
        }

        /// <summary>
        /// Parses each full 8-character chunk as a base-2 byte, so 0000010111111111 gives {0x05,
        /// 0xFF}; trailing characters short of a chunk are ignored.
        /// </summary>
        private static byte[] GetStrToArray(string msg)
        {
            byte[] dateString = new byte[msg.Length / 8];
            for (int i = 0; i < msg.Length / 8; i++)
            {
                String str;
                str = msg.Substring(i * 8, 8);
                dateString[i] = Convert.ToByte(str, 2);
            }
            return dateString;
        }


        /// <summary>
        /// Reads the bit at offset start + signal in the group's byte, and moves into the next byte
        /// when that offset reaches 8. Example: start 4 with signal 2 reads bit 6; with signal 5 it
        /// reads bit 1 of the next byte. A set bit makes isOk false; the return is false only when
        /// that next byte does not exist.
        /// </summary>
        private static bool ParseRGBOneData(byte[] rowLineData, int SignalIndex, int curGroupBeginBitIndex, int curGroupBeginByteIndex, out bool isOk)
        {
            byte curByteData = 0;

            int curGroupBeginBitIndex1 = 0;
            if (curGroupBeginBitIndex + SignalIndex < ByteDataBitLength)
            {
                curGroupBeginBitIndex1= curGroupBeginBitIndex + SignalIndex;
                curByteData = rowLineData[curGroupBeginByteIndex];
                isOk = ((((curByteData >> curGroupBeginBitIndex1) & GetLowestBitData) == 1) ? false : true);
            }
            else
            {
                if (curGroupBeginByteIndex + 1 >= rowLineData.Length)
                {
                    isOk = false;
                    return false;
                }
                curGroupBeginBitIndex1= curGroupBeginBitIndex + SignalIndex - ByteDataBitLength;
                curByteData = rowLineData[curGroupBeginByteIndex + 1];
                isOk = ((((curByteData >> curGroupBeginBitIndex1) & GetLowestBitData) == 1) ? false : true);
            }
            return true;
        }

        private static void OutputDebugInfoStr(bool v1, string v2)
        {

        }
    }

    /// <summary>
    /// Holds the inputs that GetSoketRowLineInfo passes to ParseScanBoardRowLineData.
    /// </summary>
    internal class MonitorExCardFlatCableStatusEnvironment
    {
        public bool GroupSwapEnable
        {
            get;set;
        }
        /// <summary>
        /// Group index table, used to remap groups and sockets when GroupSwapEnable is set and
        /// MgroupSwapEnble is not.
        /// </summary>
        public byte[] GroupSwapInfo{get;set;}

        public bool MgroupSwapEnble { get; set; }
        /// <summary>
        /// Used instead of GroupSwapInfo whenever MgroupSwapEnble is true; it needs at least 16
        /// entries, or 20 in the 20-group layout.
        /// </summary>
        public byte [] MonitorGroupData { get; set; }

        /// <summary>
        /// Needs at least 32 bytes in the layout GetModuleStatusRelatedData reads.
        /// </summary>
        public byte [] ModuleStatus { get; set; }
        
        /// <summary>
        /// When false, parsing succeeds with an empty list.
        /// </summary>
        public bool IsConnectMC { get; set; }

        public VirtualModeType VirModeType { get; set; }

        public ScanBoardProperty ScanBdProp { get; set; }
    }
}
