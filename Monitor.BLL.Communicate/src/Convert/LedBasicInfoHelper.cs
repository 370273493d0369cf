/*
 * Maps one screen's address and display flag to a basic-info object, leaving its size, point
 * detection and part data empty.
 */
using Monitor.BLL.Common;

namespace Monitor.BLL.Communicate.Convert
{
    /// <summary>
    /// 转换屏体基本信息
    /// </summary>
    internal static class LedBasicInfoHelper
    {
        /// <summary>
        /// 转换屏体基本信息
        /// </summary>
        /// <param name="oneScreen"></param>
        /// <returns></returns>
        internal static Nova.Monitoring.Common.LedBasicInfo GetLedBasicInfo(SystemScreenInfo oneScreen)
        {
            // No screen gives null, so callers must check the result.
            if (oneScreen == null)
            {
                return null;
            }
            // Only SN, name, screen index, COM port and combine-display flag come from the source;
            // width, height, point count and point-detect support are fixed at zero or false, and
            // PartInfos starts as an empty list.
            Nova.Monitoring.Common.LedBasicInfo ret = new Nova.Monitoring.Common.LedBasicInfo()
            {
                Sn = oneScreen.Address.SN,
                AliaName = oneScreen.Address.Name,
                Width = 0,
                Height = 0,
                IsSupportPointDetect = false,
                PointCount = 0,
                LedIndexOfCom = oneScreen.Address.ScreenIndex,
                Commport = oneScreen.Address.Com,
                PartInfos = new System.Collections.Generic.List<Nova.Monitoring.Common.PartInfo>(),
                IsSupperDisplay = oneScreen.IsCombineDisplay
            };
            return ret;
        }
    }
}
