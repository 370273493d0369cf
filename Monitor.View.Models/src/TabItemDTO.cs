/*
 * One home page tab. Its card list starts as an empty list rather than null.
 */
using System.Collections.Generic;

namespace Monitor.View.Models
{
    /// <summary>
    /// 首页的一个页签：标识、名称及其卡片
    /// </summary>
    public class TabItemDTO
    {
        public string Guid { get; set; }
        public string TitleName { get; set; }
        public List<ScreenCardInfo> ScreenCardList { get; set; } = new List<ScreenCardInfo>();
    }
}
