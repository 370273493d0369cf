/*
 * Reads and writes a screen's smart-brightness configuration through SmartBrightAccesser,
 * converting between the hardware form and SmartBrightConfig with SmartBrightConfigHelper. Reading
 * uses only the first sender address. Writing sends one converted config to every sender in order.
 */
using Monitor.BLL.Common;
using Monitor.HWAccesser;
using Monitor.HWAccesser.Common.SmartBright;

namespace Monitor.BLL.BaseService.SmartBright
{
    /// <summary>
    /// 智能亮度配置操作(数据)
    /// BLL.BaseService.SmartBright
    /// </summary>
    public class SmartBrightConfigOperate : ISmartBrightConfigOperate
    {
        #region 属性
        private SmartBrightAccesser _smartBrightAccesser = new SmartBrightAccesser();
        #endregion

        #region ISmartBrightConfigOperate
        public SmartBrightConfig ReadConfigFromHW(ScreenAddress screenAddress, SenderAddressCollection systemSenderInfo)
        {
            // Returns null for missing inputs or an empty sender list, so SenderAddresses[0] below
            // is always safe to index.
            if (systemSenderInfo == null || systemSenderInfo.SenderAddresses == null || systemSenderInfo.SenderAddresses.Count == 0 || screenAddress == null)
            {
                return null;
            }

            // Only the first sender is read; the config on the other senders is not compared.
            var selfAddress = systemSenderInfo.SenderAddresses[0];
            var briHw = _smartBrightAccesser.ReadSmartConfig(selfAddress);
            if (briHw != null)
            {
                if (briHw.DisplaySmartBrightEasyConfigBase != null && briHw.DisplaySmartBrightEasyConfigBase.AutoBrightSetting != null && briHw.DisplaySmartBrightEasyConfigBase.AutoBrightSetting.UseLightSensorList != null && briHw.DisplaySmartBrightEasyConfigBase.AutoBrightSetting.UseLightSensorList.Count != 0)
                {
                    var pl = briHw.DisplaySmartBrightEasyConfigBase.AutoBrightSetting.UseLightSensorList;
                    for (var i = 0; i < pl.Count; i++)
                    {
                        // Before conversion, each listed light sensor is tagged with the screen's
                        // first-sender SN and the COM port of the sender that was read.
                        pl[i].FirstSenderSN = screenAddress.FirstSenderSN;
                        pl[i].CommPort = selfAddress.Com;
                    }
                }
                return SmartBrightConfigHelper.GetSmartBrightConfig(briHw.DisplaySmartBrightEasyConfigBase, screenAddress);
            }
            return null;
        }

        public bool SaveConfigToHW(SenderAddressCollection systemSenderInfo, SmartBrightConfig config)
        {
            if (systemSenderInfo == null || systemSenderInfo.SenderAddresses == null || systemSenderInfo.SenderAddresses.Count == 0 || config == null)
            {
                return false;
            }

            // The hardware form is built once and the same object is sent to every sender.
            var smartBrightConfigHW = new SmartBrightConfigHW(SmartBrightConfigHelper.GetSmartBrightConfigHW(config));
            for (var i = 0; i < systemSenderInfo.SenderAddresses.Count; i++)
            {
                // Writing stops at the first sender that fails and returns false. Senders earlier
                // in the list have already received the config by then.
                if (!_smartBrightAccesser.SetSmartConfig(systemSenderInfo.SenderAddresses[i], smartBrightConfigHW))
                {
                    return false;
                }
            }

            return true;
        }
        #endregion
    }
}
