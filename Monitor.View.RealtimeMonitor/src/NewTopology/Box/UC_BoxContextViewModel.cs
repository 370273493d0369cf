/*
 * Holds the text shown beneath an icon in the upper row together with an alarm level for it. Each
 * setter stores its value through the base SetProperty.
 */
using Monitor.BLL.Common;
using Monitor.View.Core;

namespace Monitor.View.RealtimeMonitor.NewTopology.Box
{
    /// <summary>
    /// 用于上排图标下面的文字内容显示数据
    /// </summary>
    public class UC_BoxContextViewModel : ViewModelBase
    {
        private string _context;
        public string Context
        {
            get { return _context; }
            set { SetProperty(ref _context, value); }
        }

        private AlarmConfig.AlarmLevel _alarm;
        public AlarmConfig.AlarmLevel Alarm
        {
            get { return _alarm; }
            set { SetProperty(ref _alarm, value); }
        }
    }
}
