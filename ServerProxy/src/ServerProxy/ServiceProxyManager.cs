/*
 * Holds one process-wide ServiceProxyManager, created by the static constructor and reached
 * through ProxtManager. GetProxy lazily builds and initialises a ServiceProxy on its first call.
 */
namespace ServerProxy
{
    public class ServiceProxyManager
    {
        static ServiceProxyManager _manager;
        IServiceProxy _proxy;

        static ServiceProxyManager()
        {
            _manager = new ServiceProxyManager();
        }

        private ServiceProxyManager() { }

        public IServiceProxy GetProxy()
        {
            if (_proxy == null)
            {
                Init();
            }
            if (_proxy != null)
            {
                return _proxy;
            }
            else
            {
                return null;
            }
        }

        public static ServiceProxyManager ProxtManager
        {
            get
            {
                return _manager;
            }
        }

        public void Init()
        {
            // Each call replaces _proxy with a newly initialised ServiceProxy; the previous one is
            // not shut down.
            _proxy = new ServiceProxy();
            (_proxy as ServiceProxy).InitService();
        }

        /// <summary>
        /// Shuts the proxy down but keeps the reference, so GetProxy afterwards returns that same
        /// instance without initialising it again.
        /// </summary>
        public void UnInit()
        {
            (_proxy as ServiceProxy).UnitService();
        }
    }
}
