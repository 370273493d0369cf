/*
 * Passes a request for a service type on to the static Monitor.Ioc.Ioc.Get lookup.
 */
namespace Monitor.View.Core.Modal
{
    /// <summary>
    /// 界面层取服务的入口，转给 Monitor.Ioc
    /// </summary>
    public class IocContext
    {
        public T GetService<T>()
        {
            return Monitor.Ioc.Ioc.Get<T>();
        }
    }
}
