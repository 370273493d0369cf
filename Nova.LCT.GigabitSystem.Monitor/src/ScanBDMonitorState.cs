/*
 * Holds the scan board's own monitor readings decoded from the full monitor data block.
 * FromPackage first decodes temperature, humidity and voltage from the read bytes and, on success,
 * marks the board OK and decodes the redundancy flags in byte 4 of the package data. It then reads
 * two 24-bit counters, bit errors and communication errors, from the package data, and finally
 * casts byte 9 of the read bytes to ScanState. These last two steps run even when the first decode
 * fails, and any exception they raise is swallowed, leaving earlier values.
 */
using Monitor.HWAccesser.Common;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using ServerProxy;
using System;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 
    /// 扫描板监测状态
    /// 
    /// </summary>
    public class ScanBDMonitorState : ScanBDMonitorItemBase
    {
        /// <summary>
        /// 错误位检测索引
        /// </summary>
        private readonly int ErrorBitIndex = 5;

        /// <summary>
        /// 构造
        /// </summary>
        public ScanBDMonitorState()
            : base(ScanBDReadTypes.Scanner_Monitor)
        {
            // Defaults that remain for any property a failed or partial parse does not reach.
            WorkStatus = WorkStatusType.UNKCON;//工作状态
            ScanBDTemperature = new ValueInfo { IsValid = false };//扫描板温度
            ScanBDHumidity = new ValueInfo { IsValid = false };//扫描板湿度
            ScanBDVoltage = new ValueInfo { IsValid = false };//扫描板电压
            BitErrorValue = 0;//误码
            CommuBitCnt = 0;//通讯错误次数
            MSRvCardStatus = MSRvCardStatusType.NORMAL;//扫描板冗余线状态
            MSRvCardWork = MSRvCardWorkType.NORMAL;//扫描板解码芯片工作状态
            IsMasterCard = false;//当前网线控制卡是否为主卡
        }

        /// <summary>
        /// 解析数据
        /// </summary>
        public override bool FromPackage(SdkReadRequestData pack)
        {
            byte[] data = pack.ReadData;
            ValueInfo tempreature, humdity, voltage;

            // WorkStatus becomes OK only when this decode succeeds; otherwise it keeps UNKCON.
            if (ScanBDReadEngine.TGProtocolParserExpansion.ParseMonitorDataByBytes(data, out tempreature, out humdity, out voltage))
            {
                WorkStatus = WorkStatusType.OK;//工作状态
                ScanBDTemperature = tempreature;//扫描板温度
                ScanBDHumidity = humdity;//扫描板湿度
                ScanBDVoltage = voltage;//扫描板电压

                // The redundancy byte is read only when the package data is longer than 5 bytes.
                if (pack.BasePackage != null && pack.BasePackage.Data.Length > 5)
                {
                    byte monitorstatus = pack.BasePackage.Data[4];

                    // Bit layout of byte 4: bit0 backup line present, bit1 data good, bit2
                    // re-decode valid, bit3 line type. Example: 0x0B gives backup 1, good 1, reset
                    // 0, type 1, which yields NORMAL, ERROR and IsMasterCard false.
                    int backup = monitorstatus & 0x01;//是否具有冗余线 0-无 1-有
                    int GoodData = (monitorstatus & 0x02) >> 1;//当前数据线状态 0-数据不好 1-数据好
                    int reset = (monitorstatus & 0x04) >> 2;//重新解码是否有效 0-无效 1-有效
                    int type = (monitorstatus & 0x08) >> 3;//工作线类型 0-主卡 1-副卡

                    if (backup == 1)
                    {
                        if (GoodData == 1)
                        {
                            MSRvCardStatus = MSRvCardStatusType.NORMAL;
                        }
                        else
                        {
                            MSRvCardStatus = MSRvCardStatusType.BACKUPNG;
                        }
                    }
                    else
                    {
                        if (GoodData == 1)
                        {
                            MSRvCardStatus = MSRvCardStatusType.NONBACKUP;
                        }
                        else
                        {
                            MSRvCardStatus = MSRvCardStatusType.NORDATA;
                        }
                    }

                    if (reset == 1)
                    {
                        MSRvCardWork = MSRvCardWorkType.NORMAL;
                    }
                    else
                    {
                        MSRvCardWork = MSRvCardWorkType.ERROR;
                    }

                    // IsMasterCard is true exactly when bit3 is 0.
                    if (type == 0)
                    {
                        IsMasterCard = true;
                    }
                    else
                    {
                        IsMasterCard = false;
                    }
                }
            }

            // If the package data is missing or shorter than 11 bytes, the copy throws and the
            // empty catch leaves both counters at their previous values.
            try
            {
                // Three bytes are copied into a four-byte buffer whose top byte stays zero, so the
                // value fits in 24 bits (0 to 16777215). Bit errors come from data bytes 5 to 7;
                // e.g. 0x10 0x27 0x00 gives 10000 on a little-endian host.
                byte[] errorbit = new byte[4];
                System.Array.Copy(pack.BasePackage.Data, ErrorBitIndex, errorbit, 0, 3);
                BitErrorValue = ParseBitError(errorbit);//误码,最高位作循环用

                byte[] communbit = new byte[4];
                // The communication error count uses the next three bytes, 8 to 10.
                System.Array.Copy(pack.BasePackage.Data, ErrorBitIndex + 3, communbit, 0, 3);
                CommuBitCnt = ParseBitError(communbit);
            }
            catch
            {

            }
            try
            {
                // Byte 9 here comes from the read bytes, not the package data; any byte value is
                // cast, including ones with no named ScanState member such as 1.
                byte monitorDataBtyes = data[9];
                ScanBDErrorState = (ScanState)monitorDataBtyes;
            }
            catch
            {

            }

            // Returns true in every case, whatever the decode steps above did.
            return true;
        }

        /// <summary>
        /// 解析BitError 数值
        /// </summary>
        private uint ParseBitError(byte[] data)
        {
            // Interprets the four bytes in the host's byte order; callers pass a buffer whose
            // fourth byte is zero.
            return BitConverter.ToUInt32(data, 0);
        }

        /// <summary>
        /// 当前设备状态
        /// </summary>
        public WorkStatusType WorkStatus { get; set; }

        /// <summary>
        /// 扫描板温度
        /// </summary>
        public ValueInfo ScanBDTemperature { get; set; }

        /// <summary>
        /// 湿度
        /// </summary>
        public ValueInfo ScanBDHumidity { get; set; }

        /// <summary>
        /// 电压
        /// </summary>
        public ValueInfo ScanBDVoltage { get; set; }

        /// <summary>
        /// 通讯错误次数
        /// </summary>
        public uint CommuBitCnt { get; set; }

        /// <summary>
        /// 误码
        /// </summary>
        public uint BitErrorValue { get; set; }

        /// <summary>
        /// 错误状态
        /// </summary>
        public ScanState ScanBDErrorState { get; set; }

        /// <summary>
        /// 扫描板冗余线状态
        /// </summary>
        public MSRvCardStatusType MSRvCardStatus { get; set; }

        /// <summary>
        /// 扫描板解码芯片工作状态
        /// </summary>
        public MSRvCardWorkType MSRvCardWork { get; set; }

        /// <summary>
        /// 当前网线控制卡是否为主卡
        /// </summary>
        public bool IsMasterCard { get; set; }

        /// <summary>
        /// Named states are 0, 2, 3 and 4; value 1 has no name.
        /// </summary>
        public enum ScanState { Normal=0, CableNotConected = 2, NoDviSignal = 3, RedundantMode = 4 }
    }
}
