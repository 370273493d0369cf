/*
 * Describes a smart module's flat cable status as a list of per-group signal and color flags, plus
 * two custom verifiers that the rule attributes name for the Normal and Error levels. VerifyNormal
 * and VerifyWarning scan the same flags and return opposite answers: any group with a false flag
 * makes the first false and the second true.
 */
namespace Monitor.BLL.Common
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Monitor.Rule;

    /// <summary>
    /// Row-line flags for the control signals plus the color status of each group.
    /// </summary>
    public class SoketRowLineInfo
    {
        public bool IsOEOk { get; set; }

        public bool IsLatchOk { get; set; }

        public bool IsDCLKOk { get; set; }

        public bool IsCtrlOk { get; set; }

        public bool IsABCDOk { get; set; }
        public List<OneGroupRGBStatus> RGBStatusList { get; set; }
    }
    public class SmartModelFlatCableStatus : SmartModelMonitorItem
    {
        public SmartModelFlatCableStatus()
            : base(SystemMonitorType.SmartModelFlatCableStatus)
        {

        }

        /// <summary>
        /// Each CustomVerifyName must match a method name below; the Error level uses
        /// VerifyWarning.
        /// </summary>
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal, IsUsedDedineRule = true, OP = Operator.Custom, CustomVerifyName = "VerifyNormal")]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error, IsUsedDedineRule = true, OP = Operator.Custom, CustomVerifyName = "VerifyWarning")]
        public MuduleRowLineStatus MuduleRowLineStatus { get; set; }

        #region 数据约束验证方法
        /// <summary>
        /// True when every group has all nine flags set; a null status, a null list or an empty
        /// list also counts as normal. Example: two groups where the second has IsDCLKOk false
        /// return false.
        /// </summary>
        public bool VerifyNormal(MuduleRowLineStatus rowLineStatus)
        {
            if (rowLineStatus != null && rowLineStatus.RGBStatus != null)
            {
                for (int i = 0; i < rowLineStatus.RGBStatus.Count; i++)
                {
                    ModuleOneGroupRGBStatus item = rowLineStatus.RGBStatus[i];
                    if (rowLineStatus.RGBStatus == null ||
                    !item.IsOEOk ||
                    !item.IsLatchOk ||
                    !item.IsDCLKOk ||
                    !item.IsCtrlOk ||
                    !item.IsABCDOk ||
                    !item.IsRedOk ||
                    !item.IsGreenOk ||
                    !item.IsBlueOk ||
                    !item.IsVRedOk)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Complement of VerifyNormal: true as soon as any group has a false flag and false for
        /// null or empty input, so the example above returns true here.
        /// </summary>
        public bool VerifyWarning(MuduleRowLineStatus rowLineStatus)
        {
            if (rowLineStatus != null && rowLineStatus.RGBStatus != null)
            {
                for (int i = 0; i < rowLineStatus.RGBStatus.Count; i++)
                {
                    ModuleOneGroupRGBStatus item = rowLineStatus.RGBStatus[i];
                    if (rowLineStatus.RGBStatus == null ||
                    !item.IsOEOk ||
                    !item.IsLatchOk ||
                    !item.IsDCLKOk ||
                    !item.IsCtrlOk ||
                    !item.IsABCDOk ||
                    !item.IsRedOk ||
                    !item.IsGreenOk ||
                    !item.IsBlueOk ||
                    !item.IsVRedOk)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
    }

    public class MuduleRowLineStatus
    {
        public List<ModuleOneGroupRGBStatus> RGBStatus { get; set; }

        public int ModuleGroupIndex { get; set; }
    }

    /// <summary>
    /// Adds five control-signal flags to the four inherited color flags, giving the nine that the
    /// verifiers check.
    /// </summary>
    public class ModuleOneGroupRGBStatus : OneGroupRGBStatus
    {
        public bool IsOEOk { get; set; }

        public bool IsLatchOk { get; set; }

        public bool IsDCLKOk { get; set; }

        public bool IsCtrlOk { get; set; }

        public bool IsABCDOk { get; set; }
    }

    public class OneGroupRGBStatus
    {
        public bool IsRedOk { get; set; }

        public bool IsGreenOk { get; set; }

        public bool IsBlueOk { get; set; }

        public bool IsVRedOk { get; set; }
    }
}
