/*
 * Attaches and detaches alarm statistics handling for incoming screen monitor messages.
 */
namespace Monitor.BLL.Service.Alarm
{
    public interface IMonitorAlarmStatisticsService
    {
        void RegisterService();
        void UnRegisterService();
    }

}
