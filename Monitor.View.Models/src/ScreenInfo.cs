/*
 * Wraps a screen address and gives it value equality.
 */
using Monitor.BLL.Common;

namespace Monitor.View.Models
{
    /// <summary>
    /// 配置页面中的一块屏；按屏地址比较，刷新后原先选中的屏仍被认出
    /// </summary>
    public class ScreenInfo
    {
        public ScreenAddress ScreenAddress { get; set; }

        public override bool Equals(object obj)
        {
            var info = obj as ScreenInfo;
            // Uses the static Equals, so two null addresses count as equal. Otherwise
            // ScreenAddress's own Equals decides.
            return info != null && Equals(ScreenAddress, info.ScreenAddress);
        }

        public override int GetHashCode()
        {
            // A null address hashes to 0, which matches the equality rule for nulls.
            return ScreenAddress?.GetHashCode() ?? 0;
        }
    }
}
