/*
 * Holds a service's IoC container and the ILogService resolved from it. The logger is resolved
 * once in the constructor, and a null container leaves Log null.
 */
using Log4NetLibrary;
using Monitor.Ioc;

namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// 服务的上下文
    /// </summary>
    public class ServiceContext
    {
        private IIoc _ioc;
        private ILogService _log;

        /// <summary>
        /// 容器
        /// </summary>
        public IIoc Ioc
        {
            get
            {
                return this._ioc;
            }
        }

        /// <summary>
        /// 日志
        /// </summary>
        public ILogService Log
        {
            get
            {
                return this._log;
            }
        }

        public ServiceContext(IIoc ioc)
        {
            this._ioc = ioc;
            this.InitContext();
        }

        /// <summary>
        /// Runs only from the constructor. Log is fixed from then on and is not resolved again.
        /// </summary>
        private void InitContext()
        {
            if (_ioc != null)
            {
                this._log = _ioc.GetInstance<ILogService>();
            }
        }
    }
}
