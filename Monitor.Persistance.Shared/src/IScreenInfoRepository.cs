/*
 * Contract for screen information records: one screen is looked up or deleted by ScreenAddress,
 * all screens can be listed at once, and inserts and updates pass a whole SystemScreenInfo and
 * return a bool.
 */
using System.Collections.Generic;
using Monitor.BLL.Common;

namespace Monitor.Persistance.Shared
{
    /// <summary>
    /// 屏幕信息持久接口
    /// </summary>
    public interface IScreenInfoRepository : IRepository
    {
        /// <summary>
        /// 获取屏幕信息
        /// </summary>
        /// <param name="address">屏幕寻址</param>
        SystemScreenInfo GetScreenInfo(ScreenAddress address);

        /// <summary>
        /// 获取所有屏幕信息
        /// </summary>
        List<SystemScreenInfo> GetALLScreenInfo();

        bool InsertScreenInfo(SystemScreenInfo dto);

        bool UpdateScreenInfo(SystemScreenInfo dto);

        bool DeleteScreenInfo(ScreenAddress address);
    }
}
