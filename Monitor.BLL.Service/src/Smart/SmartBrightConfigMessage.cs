/*
 * One per-screen config change with its change type, broadcast after SmartBrightEngine applies it.
 */
using Monitor.BLL.Service.Config;


namespace Monitor.BLL.Service.Smart
{
    public class SmartBrightConfigMessage
    {
        public ItemChangeType ChangeType;
        public SmartBrightConfigChangeInfo SmartBrightConfigs;
    }
}
