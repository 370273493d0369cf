/*
 * Decodes one module's raw status bytes into per-group cable line states. Each group uses two
 * bytes. In the low byte, bits 0 to 2 flag the red, green and blue lines and bits 4 to 7 the A to
 * D row lines. In the high byte, bit 0 flags the E row line and bits 1 to 3 the latch, OE and DCLK
 * lines. A cleared bit means the line is OK. GetMuduleRowLineStatus checks the decoding
 * environment, then ParseOneSoketRGBCodeData calls ParseABCDECodeData and ParseCtrlSignalData for
 * each group. Which row lines must be OK depends on the decode type and scan mode.
 */
using System;
using System.Collections.Generic;
using Nova.LCT.GigabitSystem.Common;
using Monitor.BLL.Common;

namespace Monitor.BLL.BaseService.DataProcess
{
    /// <summary>
    /// 类说明：智能模组扁平线线缆状态帮助类
    /// </summary>
    internal static class SmartModelFlatCableStatusHelper
    {
        /// <summary>
        /// 获取模组扁平线的行列状态
        /// </summary>
        /// <param name="oneModuleInfo">模组监控信息</param>
        /// <param name="moduleGroupIndex">模组组索引</param>
        /// <param name="lineStatusEnvironment">解析行列状态</param>
        /// <returns></returns>
        internal static MuduleRowLineStatus GetMuduleRowLineStatus(
            OneModuleInfo oneModuleInfo, int moduleGroupIndex, GetMuduleRowLineStatusEnvironment lineStatusEnvironment)
        {
            // Returns null when the environment is missing, or when its decode type or scan mode
            // equals the value 255 cast to that enum.
            if ((lineStatusEnvironment == null) ||
                ((DecodeType)255 == lineStatusEnvironment.DecodeType) ||
                ((ScanType)255 == lineStatusEnvironment.ScanMode))
            {
                return null;
            }

            List<ModuleOneGroupRGBStatus> rgbStatus = new List<ModuleOneGroupRGBStatus>();
            // The out list replaces the empty one above, and it is wrapped with the group index
            // only when parsing reports success.
            var isNormal = ParseOneSoketRGBCodeData(oneModuleInfo, lineStatusEnvironment.DecodeType, lineStatusEnvironment.ScanMode, out rgbStatus);
            if (isNormal)
            {
                return new MuduleRowLineStatus()
                {
                    RGBStatus = rgbStatus,
                    ModuleGroupIndex = moduleGroupIndex
                };
            }
            else
            {
                return null;
            }
        }

        public static void Custom()
        {
        }

        /// <summary>
        /// abcd码byte数组长度8
        /// </summary>
        public static byte ABCDCodeBytesLength = 8;
        /// <summary>
        /// abcd码byte数组字节数据4字节
        /// </summary>
        private static byte BytesCountOfABCDCode = 4;
        /// <summary>
        /// 取最低位数据的数值
        /// </summary>
        private static byte GetLowestBitData = 00000001;

        /// <summary>
        /// 按照模组解析
        /// </summary>
        /// <param name="info"></param>
        /// <param name="decodeType"></param>
        /// <param name="scanMode"></param>
        /// <param name="groupRGBInfList"></param>
        /// <returns></returns>
        private static bool ParseOneSoketRGBCodeData(OneModuleInfo info, 
            DecodeType decodeType,
            ScanType scanMode,
            out List<ModuleOneGroupRGBStatus> groupRGBInfList)
        {
            groupRGBInfList = new List<ModuleOneGroupRGBStatus>();

            // Two bytes per group, and an odd trailing byte is ignored: 7 status bytes give 3
            // groups.
            var count = info.ModuleStatusBytes.Length / 2;

            for (int i = 0; i < count; i++)
            {
                ModuleOneGroupRGBStatus groupRGBStatus = new ModuleOneGroupRGBStatus();
                // A group of a module that is not connected is still added, but none of its status
                // fields are set, so it keeps the type's defaults.
                if (info.IsConnectModule)
                {
                    byte[] dataABCDRGB = new byte[2];

                    if ((2 * i + dataABCDRGB.Length) <= info.ModuleStatusBytes.Length)
                    {
                        Array.Copy(info.ModuleStatusBytes, 2*i, dataABCDRGB, 0, 2);
                    }
                    //第一个byte数据 rgb线状态
                    groupRGBStatus.IsVRedOk = true;
                    // Each colour flag is only ever set to true, so a set bit leaves the type's
                    // default. Example: a low byte of 0x05 leaves red and blue unset and marks
                    // green OK.
                    if ((dataABCDRGB[0] & 0x01) == 0)
                    {
                        groupRGBStatus.IsRedOk = true;
                    }

                    if ((dataABCDRGB[0] & 0x02) == 0)
                    {
                        groupRGBStatus.IsGreenOk = true;
                    }

                    if ((dataABCDRGB[0] & 0x04) == 0)
                    {
                        groupRGBStatus.IsBlueOk = true;
                    }

                    //abcd码
                    bool isABCDOk;
                    // A false return here abandons the whole module and makes the caller return
                    // null.
                    if (!ParseABCDECodeData(dataABCDRGB[0], dataABCDRGB[1], decodeType, scanMode, out isABCDOk))
                    {
                        return false;
                    }

                    groupRGBStatus.IsABCDOk = isABCDOk;

                    //第二个byte数据 ctrl线 LAT OE DCLK
                    groupRGBStatus.IsLatchOk = ParseCtrlSignalData(dataABCDRGB[1], 1);
                    groupRGBStatus.IsOEOk = ParseCtrlSignalData(dataABCDRGB[1], 2);
                    groupRGBStatus.IsDCLKOk = ParseCtrlSignalData(dataABCDRGB[1], 3);

                    // Set to true whatever the three control bits held.
                    groupRGBStatus.IsCtrlOk = true;
                }

                groupRGBInfList.Add(groupRGBStatus);
            }

            return true;
        }

        /// <summary>
        /// 解析ABCDE码  智能箱体的线缆 低字节高4位为ABCD行线状态 高字节最低位为E行线状态
        /// </summary>
        /// <param name="dataLow">低字节数据</param>
        /// <param name="dataHigh">高字节数据</param>
        /// <param name="isABCDOk"></param>
        /// <returns></returns>
        private static bool ParseABCDECodeData(byte dataLow,
            byte dataHigh,
            DecodeType decodeType,
            ScanType scanMode,
            out bool isABCDOk)
        {
            isABCDOk = true;
            bool IsAOk = false;
            bool IsBOk = false;
            bool IsCOk = false;
            bool IsDOk = false;
            bool IsEOk = false;

            for (byte i = 0; i < BytesCountOfABCDCode; i++)
            {
                // For i = 0 to 3, bit 4 + i of the low byte gives row line A, B, C or D. Example:
                // 0xA0 has bits 5 and 7 set, so A and C are OK and B and D are not.
                if (((dataLow >> (4 + i)) & GetLowestBitData) == 0)
                {
                    switch (i) 
                    {
                        case 0: IsAOk = true; break;
                        case 1: IsBOk = true; break;
                        case 2: IsCOk = true; break;
                        case 3: IsDOk = true; break;
                    }
                }
            }

            //E行
            if ((dataHigh & 0x01) == 0)
            {
                IsEOk = true;
            }

            //判断是否是共阴
            if (decodeType == DecodeType.COMMON_CATHODE)
            {
                // Common cathode needs more row lines as the scan count grows. Scan_1 needs none,
                // Scan_2 needs A, up to Scan_4 needs A and B, up to Scan_8 needs A to C, and up to
                // Scan_16 needs A to D. Any other scan mode needs A to E. Example: Scan_6 needs A,
                // B and C.
                switch (scanMode)
                {
                    case ScanType.Scan_1:
                        isABCDOk = true;
                        break;
                    case ScanType.Scan_2:
                        isABCDOk = IsAOk;
                        break;

                    case ScanType.Scan_3:
                    case ScanType.Scan_4:
                        isABCDOk = IsAOk && IsBOk;
                        break;

                    case ScanType.Scan_5:
                    case ScanType.Scan_6:
                    case ScanType.Scan_7:
                    case ScanType.Scan_8:
                        isABCDOk = IsAOk && IsBOk && IsCOk;
                        break;

                    case ScanType.Scan_9:
                    case ScanType.Scan_10:
                    case ScanType.Scan_11:
                    case ScanType.Scan_12:
                    case ScanType.Scan_13:
                    case ScanType.Scan_14:
                    case ScanType.Scan_15:
                    case ScanType.Scan_16:
                        isABCDOk = IsAOk && IsBOk && IsCOk && IsDOk;
                        break;
                    default:
                        isABCDOk = IsAOk && IsBOk && IsCOk && IsDOk && IsEOk;
                        break;
                }
            }
            //判断是否是二个IC 共阳
            else if (decodeType == DecodeType.CATHODE_DOUBLE_IC)
            {
                // Double IC adds one line per scan step up to Scan_4: A and B for Scan_2, A to C
                // for Scan_3, and A to D for Scan_4. Every mode above that needs A to E.
                switch (scanMode)
                {
                    case ScanType.Scan_1:
                        isABCDOk = true;
                        break;
                    case ScanType.Scan_2:
                        isABCDOk = IsAOk && IsBOk;
                        break;
                    case ScanType.Scan_3:
                        isABCDOk = IsAOk && IsBOk && IsCOk;
                        break;
                    case ScanType.Scan_4:
                        isABCDOk = IsAOk && IsBOk && IsCOk && IsDOk;
                        break;
                    default:
                        isABCDOk = IsAOk && IsBOk && IsCOk && IsDOk && IsEOk;
                        break;
                }
            }
            //共阳
            else if (decodeType == DecodeType.CATHODE_NORMAL)
            {
                // Only A and B are checked here, whatever the scan mode.
                if (IsAOk && IsBOk)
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
                // Any other decode type counts the row lines as OK.
                isABCDOk = true;
            }

            // Always succeeds; the row line result is carried by isABCDOk.
            return true;
        }

        /// <summary>
        /// 得到锁存，OE，行时钟的状态  true正常
        /// </summary>
        /// <param name="rowLineData"></param>
        /// <param name="selectIndex"></param>
        /// <returns></returns>
        private static bool ParseCtrlSignalData(byte rowLineData, int selectIndex)
        {
            //结果右移selectIndex位,得到最后一位，为1表示异常
            if (((rowLineData >> selectIndex) & GetLowestBitData) == 1)
            {
                // Example: rowLineData 0x06 with selectIndex 1 gives (0x06 >> 1) & 1 = 1, so this
                // returns false.
                return false;
            }

            return true;
        }
    }
}
