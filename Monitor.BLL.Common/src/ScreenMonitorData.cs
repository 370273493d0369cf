using Monitor.HWAccesser.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace Monitor.BLL.Common
{
    /// <summary>
    /// 屏监控数据
    /// </summary>
    public class ScreenMonitorData
    {
        /// <summary>
        /// 屏地址对象
        /// </summary>
        public ScreenAddress Screen { get; set; }

        /// <summary>
        /// 发送卡监控数据集合
        /// </summary>
        public List<ScreenSenderMonitor> SenderMointors { get; set; }

        /// <summary>
        /// 扫描板监控数据集合
        /// </summary>
        public List<ScreenScanBDMonitor> ScanBDMonitors { get; set; }

        /// <summary>
        /// Both lists start empty, so callers can add without null checks; Screen is left null.
        /// </summary>
        public ScreenMonitorData()
        {
            SenderMointors = new List<ScreenSenderMonitor>();
            ScanBDMonitors = new List<ScreenScanBDMonitor>();
        }
    }

    /// <summary>
    /// 屏体发送卡监控数据
    /// </summary>
    public class ScreenSenderMonitor
    {
        /// <summary>
        ///  发送卡 地址对象
        /// </summary>
        public SenderAddress Address { get; set; }

        /// <summary>
        /// 监控参数集表
        /// Dictionary的key是类型 监控的参数类型标识，Value是各类型的监控参数值和
        /// </summary>
        public Dictionary<SystemMonitorType, MonitorItem> SenderMonitorTables { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ScreenSenderMonitor()
        {
            // There is one item per monitor type; adding the same type twice throws.
            SenderMonitorTables = new Dictionary<SystemMonitorType, MonitorItem>();
        }
    }

    /// <summary>
    /// 监控 Item
    /// </summary>
    public class MonitorItem
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MonitorItem(SystemMonitorType type)
        {
            // New items start at Normal alarm level and a complete read, so a failed read must set
            // ReadResultState afterwards or the item is checked as complete.
            MonitorType = type;
            Time = DateTime.Now;
            AlarmState = new MonitorItemAlarmState
            {
                Level = AlarmConfig.AlarmLevel.Normal
            };
            ReadResultState = ReadResultStateType.ReadComplate;
        }

        /// <summary>
        /// 监控参数类型
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public SystemMonitorType MonitorType { get; set; }

        /// <summary>
        /// 记录的时间
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// 报警状态
        /// </summary>
        public MonitorItemAlarmState AlarmState { get; set; }
        /// <summary>
        /// 读取状态类型
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public ReadResultStateType ReadResultState { get; set; }
    }

    /// <summary>
    /// 监控报警信息
    /// </summary>
    public class MonitorItemAlarmState
    {
        /// <summary>
        /// 报警严重程度
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public AlarmConfig.AlarmLevel Level { get; set; }
    }

    /// <summary>
    /// 屏体接收卡监控数据
    /// </summary>
    public class ScreenScanBDMonitor
    {
        /// <summary>
        /// 扫描板的读取地址表
        /// </summary>
        public ScanBDReadAddressInfo Address { get; set; }

        /// <summary>
        /// 接收卡监控参数数据集合
        /// </summary>
        public Dictionary<SystemMonitorType, MonitorItem> ScanBDMonitorTables { get; set; }

        /// <summary>
        /// 智能模组数据集合
        /// </summary>
        public Dictionary<SystemMonitorType, List<SmartModelMonitorItem>> SmartModelMonitorTables { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ScreenScanBDMonitor()
        {
            // Keyed by monitor type. Smart module entries hold a list because one scan board
            // carries several modules.
            ScanBDMonitorTables = new Dictionary<SystemMonitorType, MonitorItem>();
            SmartModelMonitorTables = new Dictionary<SystemMonitorType, List<SmartModelMonitorItem>>();
        }

        /// <summary>
        /// 是否从RUDE地址读取的数据
        /// </summary>
        public bool IsFormRudeAddress { get; set; }
    }
}
