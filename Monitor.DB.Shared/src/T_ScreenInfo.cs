namespace Monitor.DB.Shared

{
    /// <summary>
    ///     屏基本信息
    /// </summary>
    public class T_ScreenInfo : DBModel
    {
        /// <summary>
        /// 用于查询判断读取的 大端序的呈现
        /// </summary>
        public string SN { get; set; }
        /// <summary>
        /// guid的序列化输出  - - 主键
        /// </summary>
        public string Guid { get; set; }
        /// <summary>
        /// 屏名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 是否有效--当前连接还有无效，将会在数据刷新后，确定屏是否是有效的，如果拓扑图上的数据不正确就是无效
        /// </summary>
        public bool IsValid { get; set; }
        /// <summary>
        /// 屏 配置  COM5[波特率]
        /// </summary>
        public string Com { get; set; }
        /// <summary>
        /// 首发送卡SN，为了方便对应连接的每一块屏，目前不支持COM内的级联
        /// </summary>
        public string FirstSenderSN { get; set; }
        /// <summary>
        /// 特殊使用，当前订单信息的屏序号
        /// </summary>
        public byte ScreenIndex { get; set; }
    }
}
