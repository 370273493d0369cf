/*
 * Builds the environment needed to interpret extension-card flat-cable status. It combines the
 * group-swap settings from the screen's fixed scan-board properties with the module status bytes
 * and connection flag from a monitor reading. It returns null when the fix info or its Property is
 * missing, so callers must check the result.
 */
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Monitor;

namespace Monitor.BLL.BaseService.DataProcess
{
    /// <summary>
    /// 各个类型，用到的环境变量，以及行列数据，计算的帮助类，可以尝试单独出来
    /// 当用到的类型一样，可以提取出来
    /// </summary>
    internal static class EnvironmentHelper
    {
        /// <summary>
        /// 行列线状态 EX网口扩展卡
        /// </summary>
        /// MonitorExCardFlatCableState
        internal static MonitorExCardFlatCableStatusEnvironment GetStatusEnvironment(ScanBDMonitorExCardState state, ScreenFixInfo screenFixInfo)
        {
            if (screenFixInfo == null || screenFixInfo.Property == null)
                return null;

            var scanBD = screenFixInfo.Property;
            // The virtual mode is fixed to None here rather than taken from the properties.
            return new MonitorExCardFlatCableStatusEnvironment
            {
                GroupSwapEnable = scanBD.GroupSwapEnable,
                GroupSwapInfo = scanBD.GroupSwapInfo,
                MgroupSwapEnble = scanBD.MonitorGroupSwapEnable,
                MonitorGroupData = scanBD.MonitorGroupSwapInfo,

                ModuleStatus = state.ModuleStatusBytes,
                IsConnectMC = state.IsConnectMonitorCardEx,
                VirModeType = VirtualModeType.None,

                ScanBdProp = scanBD
            };
        }
    }
}
