using SQLite;

namespace Monitor.DB.Shared
{
    /// <summary>
    ///     屏幕维度主结构表字段
    /// </summary>
    public class T_ScreenTopology : DBModel
    {
        /// <summary>
        ///     屏 Key
        /// </summary>
        public string ScreenKey { get; set; }
        /// <summary>
        ///     COM 可以根据COM方便UI底层的发送卡分散遍历，去重对应。
        /// </summary>
        public string COM { get; set; }
        /// <summary>
        ///     和COM组合 确定每一个接收卡的维度
        /// </summary>
        public int SenderIndex { get; set; }
        /// <summary>
        ///     发送卡端口，用于只有一个COM，存在多个端口级联使用 
        /// </summary>
        public int PortIndex { get; set; }

        /// <summary>
        ///     发送卡连接序号
        /// </summary>
        public int ConnectIndex { get; set; }
        /// <summary>
        ///     一块接收卡的x坐标
        /// </summary>
        public int X { get; set; }
        /// <summary>
        ///     一块接收卡的y坐标
        /// </summary>
        public int Y { get; set; }
        /// <summary>
        ///     一块接收卡的宽度
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        ///     一块接收卡的高度
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        ///     一块接收卡的行
        /// </summary>
        public int Row { get; set; }
        /// <summary>
        ///     一块接收卡的列
        /// </summary>
        public int Column { get; set; }
    }
}
