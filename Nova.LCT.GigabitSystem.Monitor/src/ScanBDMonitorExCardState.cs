/*
 * Holds the state of a scan board together with its extension monitor card, filled from the full
 * monitor data package. FromPackage hands the package to TGProtocolParser.ParseAllStatusByPackage
 * and, only when that succeeds, copies out fan speeds, voltages, analog and module bytes,
 * temperature, humidity, smoke alarm and door state, then decodes the redundancy flags in byte 4
 * of the package data. If the extension card is not connected, the card readings are marked
 * invalid while list lengths still match the connected case. When parsing fails, every property
 * keeps the default set by the constructor.
 */
using Monitor.HWAccesser.Common;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using ServerProxy;
using System.Collections.Generic;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 
    /// 扩展子卡监测状态
    /// 
    /// </summary>
    public class ScanBDMonitorExCardState : ScanBDMonitorItemBase
    {
        #region 公共接口

        /// <summary>
        /// 构造
        /// </summary>
        public ScanBDMonitorExCardState()
            : base(ScanBDReadTypes.MonitorExCard_Monitor)
        {
            // Defaults kept when FromPackage is never called or its parse fails; Voltage is not
            // assigned here and only gets a value from a successful parse.
            FanSpeedOfMonitorCardEx = new List<ValueInfo>();//扩展监控卡风扇速度
            VoltageOfMonitorCardEx = new List<ValueInfo>();//扩展监控卡的12V电压值
            AnalogInputBytes = null;//模拟量字节数组
            ModuleStatusBytes = null;//扩展监控卡的模块状态值

            IsConnectMonitorCardEx = false;//扩展监控卡是否连接
            TemperatureOfMonitorCard = new ValueInfo { IsValid = false };//扩展监控卡温度
            HumidityOfMonitorCard = new ValueInfo { IsValid = false };//扩展监控卡湿度
            SmokeWarn = new SmokeAlarmInfo { IsSmokeAlarm = false };//扩展监控卡烟雾
            MonitorDataBytes = null;//监控状态的原始字节值
            IsDoorOpen = false;//扩展监控卡门禁开关
            MSRvCardStatus = MSRvCardStatusType.NORMAL;//网线控制卡的冗余线有效状态
            MSRvCardWork = MSRvCardWorkType.NORMAL;//网线控制卡切片状态
            IsMasterCard = false;
        }

        /// <summary>
        /// 解析子卡监测状态数据数据
        /// </summary>
        public override bool FromPackage(SdkReadRequestData pack)
        {
            byte[] data = pack.ReadData;

            ValueInfo tempreature, humdity, voltage, monitorCardTemperature, monitorCardhumity;
            SmokeAlarmInfo sanner;
            List<ValueInfo> sannerFanSpeeds, extensionCardVoltages;
            byte[] analogInputBytes = null;//模拟量字节数组
            byte generalSwitchBytes = 0x00;//门禁开关
            byte[] moduleStatusBytes = null;//模组状态

            ValueInfo valueinfo;
            bool isConnectMonitorCardEx = false;//扩展监控卡是否已连接
            // The parser supplies every reading as out values; only its boolean result decides
            // whether any property is updated.
            if (TGProtocolParser.ParseAllStatusByPackage(pack.BasePackage, out tempreature, out humdity, out voltage, out isConnectMonitorCardEx, out monitorCardTemperature,
                out monitorCardhumity, out sanner, out sannerFanSpeeds, out extensionCardVoltages,
                out analogInputBytes, out generalSwitchBytes, out moduleStatusBytes))
            {
                //拷贝
                FanSpeedOfMonitorCardEx = new List<ValueInfo>();
                // Both lists are replaced by new instances on each successful parse, so readings
                // from an earlier package never remain in them.
                VoltageOfMonitorCardEx = new List<ValueInfo>();
                // Clones keep the stored arrays independent of the parser's buffers.
                AnalogInputBytes = (byte[])analogInputBytes.Clone();//模拟量字节数组
                ModuleStatusBytes = (byte[])moduleStatusBytes.Clone();//模组状态
                IsConnectMonitorCardEx = isConnectMonitorCardEx;//扫描板是否连接扩展监控卡
                if (isConnectMonitorCardEx)
                {
                    for (int i = 0; i < sannerFanSpeeds.Count; i++)//扩展监控卡风扇速度
                    {
                        FanSpeedOfMonitorCardEx.Add(sannerFanSpeeds[i]);
                    }

                    // The voltage list holds the scan board voltage at index 0 followed by the
                    // monitor card voltages, so with five entries Voltage takes entry 0 and
                    // VoltageOfMonitorCardEx gets entries 1 to 4.
                    Voltage = extensionCardVoltages[0];//扫描板电压值
                    for (int i = 1; i < extensionCardVoltages.Count; i++)//4路监控卡电压
                    {
                        VoltageOfMonitorCardEx.Add(extensionCardVoltages[i]);
                    }
                }
                else
                {
                    // Disconnected case: one invalid placeholder per parsed fan speed and per card
                    // voltage from index 1, so consumers see the same counts as when connected.
                    for (int i = 0; i < sannerFanSpeeds.Count; i++)//扩展监控卡风扇速度
                    {
                        valueinfo = new ValueInfo();
                        valueinfo.IsValid = false;
                        FanSpeedOfMonitorCardEx.Add(valueinfo);
                    }

                    Voltage = new ValueInfo { IsValid = false };//扫描板电压值
                    for (int i = 1; i < extensionCardVoltages.Count; i++)//4路监控卡电压
                    {
                        valueinfo = new ValueInfo();
                        valueinfo.IsValid = false;
                        VoltageOfMonitorCardEx.Add(valueinfo);
                    }

                    // These flags are cleared on the parsed objects themselves before they are
                    // stored below, so temperature and humidity read as invalid and smoke as no
                    // alarm.
                    monitorCardTemperature.IsValid = false;
                    monitorCardhumity.IsValid = false;
                    sanner.IsSmokeAlarm = false;
                }
                TemperatureOfMonitorCard = monitorCardTemperature;//监控卡的温度值
                HumidityOfMonitorCard = monitorCardhumity;//监控卡的湿度值
                SmokeWarn = sanner;//烟雾告警值
                MonitorDataBytes = (byte[])pack.BasePackage.Data.Clone();//监测状态的原始字节值
                // Reset first so the door reads as closed if the switch list comes back empty.
                IsDoorOpen = false;

                //门禁开关
                List<bool> isGeneralSwitchClose = new List<bool>();
                // Passing true for the connection flag makes the parser return two entries, one
                // per switch bit.
                ParseGeneralSwitch.ParseMCGeneralSwitchStatus(generalSwitchBytes, true, out isGeneralSwitchClose);
                if (isGeneralSwitchClose != null && isGeneralSwitchClose.Count > 0)
                {
                    // Only switch 0 drives the door: bit 0 set in the switch byte means open, e.g.
                    // 0x01 gives IsDoorOpen true.
                    IsDoorOpen = !isGeneralSwitchClose[0];
                }

                // The redundancy byte is decoded only when the package data has more than 5 bytes;
                // otherwise the redundancy properties keep their defaults.
                if (pack.BasePackage != null && pack.BasePackage.Data.Length > 5)
                {
                    byte monitorstatus = pack.BasePackage.Data[4];

                    // Byte 4 bits: bit0 backup line present, bit1 data good, bit2 re-decode valid,
                    // bit3 line type. Example 0x06: backup 0, good 1, reset 1, type 0, giving
                    // NONBACKUP, NORMAL and IsMasterCard true.
                    int backup = monitorstatus & 0x01;//是否具有冗余线 0-无 1-有
                    int GoodData = (monitorstatus & 0x02) >> 1;//当前数据线状态 0-数据不好 1-数据好
                    int reset = (monitorstatus & 0x04) >> 2;//重新解码是否有效 0-无效 1-有效
                    int type = (monitorstatus & 0x08) >> 3;//工作线类型 0-主卡 1-副卡

                    // backup and good together pick one of four statuses: 1/1 NORMAL, 1/0
                    // BACKUPNG, 0/1 NONBACKUP, 0/0 NORDATA.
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

            // Returns true even when parsing failed; the read outcome is carried separately
            // through SetResult in the readers.
            return true;
        }

        /// <summary>
        /// 扩展监控卡是否已连接
        /// </summary>
        public bool IsConnectMonitorCardEx { get; set; }

        /// <summary>
        /// 扫描板的电压值
        /// </summary>
        public ValueInfo Voltage { get; set; }

        /// <summary>
        /// 扩展监控卡风扇速度
        /// </summary>
        public List<ValueInfo> FanSpeedOfMonitorCardEx { get; set; }

        /// <summary>
        /// 扩展监控卡的12V电压值
        /// </summary>
        public List<ValueInfo> VoltageOfMonitorCardEx { get; set; }

        /// <summary>
        /// 模拟量字节数组
        /// </summary>
        public byte[] AnalogInputBytes { get; set; }

        /// <summary>
        /// 扩展监控卡的模块状态值
        /// </summary>
        public byte[] ModuleStatusBytes { get; set; }

        /// <summary>
        /// 监控卡的温度值
        /// </summary>
        public ValueInfo TemperatureOfMonitorCard { get; set; }

        /// <summary>
        /// 监控卡的湿度值
        /// </summary>
        public ValueInfo HumidityOfMonitorCard { get; set; }

        /// <summary>
        /// 烟雾告警提示
        /// </summary>
        public SmokeAlarmInfo SmokeWarn { get; set; }

        /// <summary>
        /// 监控卡门禁开关
        /// </summary>
        public bool IsDoorOpen { get; set; }

        /// <summary>
        /// 网线控制卡的冗余线有效状态
        /// </summary>
        public MSRvCardStatusType MSRvCardStatus { get; set; }

        /// <summary>
        /// 网线控制卡切片状态
        /// </summary>
        public MSRvCardWorkType MSRvCardWork { get; set; }


        /// <summary>
        /// 监控状态的原始字节值
        /// </summary>
        public byte[] MonitorDataBytes { get; set; }

        /// <summary>
        /// 当前网线控制卡是否为主卡
        /// </summary>
        public bool IsMasterCard { get; set; }

        #endregion

    }
}
