/*
 * Groups the master sender card, redundant sender card and receiver card summaries for one screen.
 */
namespace Monitor.View.Models
{
    /// <summary>
    /// 一块屏的汇总报警：主发送卡、冗余发送卡、接收卡
    /// </summary>
    public class ScreenAlarmInfo
    {
        public SendCardAlarmInfo MasterSendCardAlarmInfo { get; set; }
        public SendCardAlarmInfo ReduSendCardAlarmInfo { get; set; }
        public ScanBoardAlarmInfo ScanBoardAlarmInfo { get; set; }

        public bool HaveRedundantCard()
        {
            // A null redundant summary is read as the screen having no redundant card.
            return ReduSendCardAlarmInfo != null;
        }
    }
}
