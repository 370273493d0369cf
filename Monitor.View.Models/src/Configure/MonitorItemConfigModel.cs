/*
 * Flat settings for the hardware configuration page. Fans, box power and backup power each follow
 * the same pattern: a presence flag, a count, a flag for configuring each box separately, and a
 * list of per-box entries.
 */
using System.Collections.Generic;
using static Monitor.BLL.Common.MonitorReadTypeConfig;

namespace Monitor.View.Models.Configure
{
    /// <summary>
    /// 硬件配置页面的数据：接入的监控硬件与各监控项，及按箱体独立配置的数量
    /// </summary>
    public class MonitorItemConfigModel
    {
        public bool HasMonitorCard { get; set; }
        public bool HasMonitorHub { get; set; }
        public bool HasSamrtModule { get; set; }

        /// <summary>
        /// Presence flags for box sensors. Each is a plain yes or no with no count.
        /// </summary>
        public bool HasBoxHumidity { get; set; }
        public bool HasSmoke { get; set; }
        public bool HasBoxDoor { get; set; }

        public bool HasFans { get; set; }
        public int FansCount { get; set; }
        public bool HasSepMonitorFans { get; set; }
        public List<ParameterAdvanceExtended> SepFansConfig { get; set; }

        public bool HasBoxPower { get; set; }
        public int BoxPowerCount { get; set; }
        public bool HasSepMonitorPower { get; set; }
        public List<ParameterAdvanceExtended> SepPowerConfig { get; set; }

        public bool HasMultipPower { get; set; }
        public int PowerBackupCount { get; set; }
        public bool HasSepMonitorPowerBackup { get; set; }
        public List<ParameterAdvanceExtended> SepPowerBackupConfig { get; set; }

        /// <summary>
        /// SepMCConfig is a per-box list like the other three, but it has no matching presence flag
        /// or count here.
        /// </summary>
        public List<ParameterAdvanceExtended> SepMCConfig { get; set; }

        /// <summary>
        /// Module item flags, also plain yes or no.
        /// </summary>
        public bool HasWinding { get; set; }
        public bool HasModuleVoltage { get; set; }
        public bool HasModuleTempurature { get; set; }
    }
}
