/*
 * Alarm config provider that adds a per-screen lookup to the generic list provider.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;

namespace Monitor.BLL.Service.Alarm
{
    public interface IAlarmConfigProvider : IConfigProvider<AlarmConfig, AlarmConfigChangeEventArgs>
    {
        AlarmConfig GetAlarmConfig(ScreenAddress address);
    }
}
