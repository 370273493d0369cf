/*
 * Reads and saves per-screen monitor reader configs and the system-wide period config.
 * SaveScreenConfigIsValid takes two address lists, named valid and not valid.
 */
using Monitor.BLL.Common;
using System.Collections.Generic;

namespace Monitor.BLL.Service
{
    public interface IScreenMonitorConfigGet
    {
        List<ScreenMonitorReaderConfig> GetScreenConfigs();

        ScreenMonitorReaderConfig GetScreenConfig(ScreenAddress address);

        bool SaveScreenConfig(ScreenMonitorReaderConfig config);

        bool SaveScreenConfigIsValid(List<ScreenAddress> validlist, List<ScreenAddress> notvalid);

        SystemMonitorPeriodConfig GetDefineScreenConfig();

        bool SaveDefineScreenConfig(SystemMonitorPeriodConfig config);
    }
}
