/*
 * One sender card entry in the topology view. It holds levels for the main card's voltage, DVI and
 * network, a level for self-redundant ports, and a backup card with its own port name and levels.
 */
using System.Collections.Generic;
using static Monitor.BLL.Common.AlarmConfig;

namespace Monitor.View.Models
{
    /// <summary>
    /// 拓扑图左侧的一张发送卡（主卡及其备份卡）
    /// </summary>
    public class TopologySdrCard
    {
        public string Com { get; set; }
        public AlarmLevel MainVoltageAlarmLevel { get; set; }
        public AlarmLevel MainDVIAlarmLevel { get; set; }
        public AlarmLevel MainNetAlarm { get; set; }

        /// <summary>
        /// 是否自身端口冗余
        /// </summary>
        public bool IsSelfRude { get; set; }
        public AlarmLevel SelfRedundantNetAlarmLevel { get; set; }

        /// <summary>
        /// HasBackup is its own flag. BackUpCom and the backup levels are independent fields beside
        /// it.
        /// </summary>
        public bool HasBackup { get; set; }
        public string BackUpCom { get; set; }
        public AlarmLevel BackupVoltageAlarmLevel { get; set; }
        public AlarmLevel BackupDVIAlarmLevel { get; set; }
        public AlarmLevel BackupNetAlarmLevel { get; set; }
        /// <summary>
        /// 备份关系
        /// </summary>
        public List<SenderRudeInfo> SenderRudeInfos { get; set; }
    }
}
