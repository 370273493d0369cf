/*
 * Settings behind one monitoring card: the screen, its title, the alarm levels to show, and one
 * flag per monitored item. The flags are grouped by receiver card, box, module and sender card.
 * IfBoxConfiged is the only member that combines them.
 */
using Monitor.BLL.Common;
using System.Collections.Generic;

namespace Monitor.View.Models
{
    /// <summary>
    /// 监控卡片配置：监控的屏、标题、关注的报警等级，以及屏上配置了哪些监控项
    /// </summary>
    public class MonitorConfig
    {
        /// <summary>
        /// 屏地址
        /// </summary>
        public ScreenAddress ScreenAdr { get; set; }

        /// <summary>
        /// 主屏名称
        /// </summary>
        public string MainScreen { get; set; }

        /// <summary>
        /// 备份屏名称
        /// </summary>
        public string BackupSceen { get; set; }

        /// <summary>
        /// 卡片标题
        /// </summary>
        public string ScreenTitle { get; set; }

        /// <summary>
        /// 显示的报警等级
        /// </summary>
        public List<AlarmConfig.AlarmLevel> MonitoredAlarmLevels { get; set; }

        #region 接收卡
        public bool HasRcvWorkStatus { get; set; }
        public bool HasBoxTempurature { get; set; }
        public bool HasBackupRcvCard { get; set; }
        public bool HasRcvErrorRate { get; set; }
        #endregion

        #region 箱体
        /// <summary>
        /// HasMonitorCard is in the box group, so it counts toward IfBoxConfiged.
        /// </summary>
        public bool HasMonitorCard { get; set; }
        public bool HasBoxPower { get; set; }
        public bool HasBoxBackupPower { get; set; }
        public bool HasSmoke { get; set; }
        public bool HasBoxDoorStatus { get; set; }
        public bool HasBoxHumidity { get; set; }
        public bool HasBoxFanSpeed { get; set; }
        #endregion

        #region 模组
        /// <summary>
        /// Module flags, HasModule included, are not read by IfBoxConfiged.
        /// </summary>
        public bool HasModule { get; set; }
        public bool HasModWinding { get; set; }
        public bool HasModTempurature { get; set; }
        public bool HasModVoltage { get; set; }
        public bool HasModWorkTime { get; set; }
        #endregion

        #region 发送卡
        /// <summary>
        /// Like every flag here, the sender card flags stay false until they are set.
        /// </summary>
        public bool HasSdrTempurature { get; set; }
        public bool HasSdrVoltage { get; set; }
        public bool HasSdrFans { get; set; }
        public bool HasVideoSignal { get; set; }
        public bool HasSdrPort { get; set; }
        #endregion

        /// <summary>
        /// 是否配置了箱体监控项（箱体拓扑图的选项）
        /// </summary>
        public bool IfBoxConfiged()
        {
            // True if any of the seven box flags is set, HasMonitorCard included. The receiver
            // card, module and sender card flags do not count. For example, a card with only
            // HasSdrFans set returns false.
            return HasBoxPower || HasBoxBackupPower || HasSmoke || HasBoxDoorStatus
                || HasBoxHumidity || HasBoxFanSpeed || HasMonitorCard;
        }
    }
}
