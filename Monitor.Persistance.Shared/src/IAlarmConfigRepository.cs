/*
 * Contract for per-screen alarm settings: read and delete by ScreenAddress, insert and update a
 * whole AlarmConfig; as an IRepository it also carries a settable Context.
 */
using Monitor.BLL.Common;

namespace Monitor.Persistance.Shared
{
    /// <summary>
    /// 报警设置持久接口
    /// </summary>
    public interface IAlarmConfigRepository : IRepository
    {
        /// <summary>
        /// 获取报警设置
        /// </summary>
        /// <param name="address">屏幕Id</param>
        AlarmConfig GetAlarmConfig(ScreenAddress address);

        bool InsertAlarmConfig(AlarmConfig dto);

        bool UpdateAlarmConfig(AlarmConfig dto);

        bool DeleteAlarmConfig(ScreenAddress address);
    }
}
