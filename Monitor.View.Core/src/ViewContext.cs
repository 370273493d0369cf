/*
 * Holds the one shared IocContext that view models use to resolve services.
 */
using Monitor.View.Core.Modal;

namespace Monitor.View.Core
{
    /// <summary>
    /// 界面层共用的上下文
    /// </summary>
    public static class ViewContext
    {
        public static IocContext IocContext { get; } = new IocContext();
    }
}
