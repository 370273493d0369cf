/*
 * Holds a minutes-of-day helper and the event payloads that SmartBrightService raises:
 * ReadBrightEventArgs for read results, SetBrightEventArgs for set results plus how the value was
 * chosen, and BrightException for error text.
 */
namespace Monitor.BLL.BaseService.SmartBright
{
    using System;

    /// <summary>
    /// 自动亮度调节工具
    /// </summary>
    public static class SmartBrightUtility
    {
        /// <summary>
        /// 获取当前时间
        /// </summary>
        public static int GetCurrTime()
        {
            // Minutes since local midnight, 0 to 1439. For example, 13:45 gives 13 × 60 + 45 =
            // 825.
            int currTime = DateTime.Now.Hour * 60 + DateTime.Now.Minute;

            return currTime;
        }
    }
}

namespace Monitor.BLL.BaseService
{
    using Monitor.BLL.Common;
    using Monitor.HWAccesser.Common.SmartBright;

    public class ReadBrightEventArgs : AbsBrightEventArgs
    {
        public ReadBrightEventArgs(ScreenAddress sAddress, bool isSuccessed, byte brightValue) : base(sAddress, isSuccessed, brightValue)
        {
        }
    }

    public class SetBrightEventArgs : AbsBrightEventArgs
    {
        /// <summary>
        /// Only the constructor sets this; OpticalFailureBright marks a value sent while the light
        /// sensor had failed.
        /// </summary>
        public SetBrightType SetBrightType { get; private set; }

        public SetBrightEventArgs(ScreenAddress sAddress, bool isSuccessed, SetBrightType sType, byte brightValue) : base(sAddress, isSuccessed, brightValue)
        {
            this.SetBrightType = sType;
        }
    }

    /// <summary>
    /// This is not derived from Exception, so it is only event data and cannot be thrown.
    /// </summary>
    public class BrightException
    {
        public BrightException(ScreenAddress sAddress, string msg)
        {
            this.SAddress = sAddress;
            this.Msg = msg;
        }
        public ScreenAddress SAddress { get; set; }
        public string Msg { get; set; }
    }
}
