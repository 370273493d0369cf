/*
 * Holds the service proxy and logger that each accesser subclass uses to reach the hardware. Both
 * can be replaced after construction, and subclasses read them through the Proxy and Log
 * properties.
 */
using Log4NetLibrary;
using ServerProxy;

namespace Monitor.HWAccesser
{
    /// <summary>
    /// 用来访问硬件的的SDK
    /// </summary>
    public class BaseAccesser
    {
        ///Sdk实例
        private IServiceProxy _proxy = null;
        ///日志
        private ILogService _log = null;

        public IServiceProxy Proxy
        {
            get
            {
                return this._proxy;
            }
            set
            {
                this._proxy = value;
            }
        }

        public ILogService Log
        {
            get
            {
                return this._log;
            }
            set
            {
                this._log = value;
            }
        }

        /// <summary>
        /// Takes the shared proxy from ServiceProxyManager and a logger named "BaseAccesser", so
        /// subclasses that call base(), explicitly or implicitly, log under that name.
        /// </summary>
        public BaseAccesser()
            : this(ServiceProxyManager.ProxtManager.GetProxy(),
               new Log4netService("BaseAccesser"))
        {

        }

        /// <param name="proxy">SDK实例</param>
        /// <param name="log">日志</param>
        public BaseAccesser(IServiceProxy proxy, ILogService log)
        {
            this._proxy = proxy;
            this._log = log;
        }

    }
}
