/*
 * Position and size of one receiver card box in the topology view, identified by the same four
 * keys as TopologyRcvCard.
 */
namespace Monitor.View.Models
{
    /// <summary>
    /// 拓扑图中一张接收卡（箱体）的位置
    /// </summary>
    public class TopologyRect
    {
        public string Com { get; set; }
        public int SenderIndex { get; set; }
        public int PortIndex { get; set; }
        public int ConnectIndex { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
