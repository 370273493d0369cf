using Monitor.BLL.Common;

namespace Monitor.View.Models
{
    /// <summary>
    /// 首页卡片的类型
    /// </summary>
    public enum MainCardType
    {
        /// <summary>
        /// 屏体实时监控
        /// </summary>
        Monitor
    }

    /// <summary>
    /// 首页上的一张卡片：类型及其屏
    /// </summary>
    public class ScreenCardInfo
    {
        public MainCardType CardType { get; set; }
        public ScreenAddress Screen { get; set; }
    }
}
