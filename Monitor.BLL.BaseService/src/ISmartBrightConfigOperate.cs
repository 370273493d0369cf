/*
 * Contract for moving smart brightness configuration between software and hardware: saving reports
 * success as a bool, and reading targets one screen address.
 */
using Monitor.BLL.Common;

namespace Monitor.BLL.BaseService
{
    public interface ISmartBrightConfigOperate
    {
        /// <summary>
        /// 保存配置到硬件
        /// </summary>
        bool SaveConfigToHW(SenderAddressCollection systemSenderInfo, SmartBrightConfig config);
        /// <summary>
        /// 从硬件读取配置
        /// </summary>
        SmartBrightConfig ReadConfigFromHW(ScreenAddress screenAddress, SenderAddressCollection systemSenderInfo);

    }
}
