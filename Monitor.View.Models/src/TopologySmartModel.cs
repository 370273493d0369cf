/*
 * Plain data holders with no logic: TopologySmartModel pairs each monitored reading, kept as
 * display text, with an AlarmLevel from the statically imported AlarmConfig. ModelFixInfo gives
 * the module's pixel rectangle and its serial numbers on the bus.
 */
using static Monitor.BLL.Common.AlarmConfig;

namespace Monitor.View.Models
{
    /// <summary>
    /// 接收卡下一个智能模组的位置与监控数据
    /// </summary>
    public class TopologySmartModel
    {
        public ModelFixInfo ModelFixInfo { get; set; }

        /// <summary>
        /// Readings are strings, so number formatting and units are fixed by whoever fills them;
        /// the alarm level beside each is set separately and is not derived here.
        /// </summary>
        public string ModTemperature { get; set; }
        public AlarmLevel ModTempAlarm { get; set; }
        public string ModVoltage { get; set; }
        public AlarmLevel ModVoltageAlarm { get; set; }
        public string ModWorkTime { get; set; }
        /// <summary>
        /// 排线状态
        /// </summary>
        public string ModWinding { get; set; }
        public string ModWindingDescription { get; set; }
        public AlarmLevel ModWindingAlarm { get; set; }
        /// <summary>
        /// 点检（灯珠）状态
        /// </summary>
        public string ModSpotCheckDescription { get; set; }
        public AlarmLevel ModSpotCheckAlarm { get; set; }
    }

    /// <summary>
    /// 模组在接收卡带载中的位置（像素）及其在总线上的序号
    /// </summary>
    public class ModelFixInfo
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Cols { get; set; }
        public int Rows { get; set; }
        public int SerialNumOfThisBus { get; set; }
        public int FlashSerialNumOnThisBus { get; set; }
    }
}
