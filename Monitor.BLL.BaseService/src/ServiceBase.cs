/*
 * Base class for services. Its constructor creates a ServiceContext around a new Ioc container.
 * GetInstance resolves types through that container and builds them with new T() only when the
 * container is missing.
 */
using Monitor.Ioc;

namespace Monitor.BLL.BaseService
{
    public class ServiceBase
    {
        private ServiceContext _context;
        /// <summary>
        /// 当前区域上下文
        /// </summary>
        protected ServiceContext Context
        {
            get
            {
                return _context;
            }
        }
        public ServiceBase()
        {
            this._context = new ServiceContext(new Ioc.Ioc());
        }

        /// <summary>
        /// 获得管理类的实例。如容器未找到该类则nw该类。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetInstance<T>()
            where T : new()
        {
            if (this._context.Ioc != null)
            {
                // Returns whatever the container gives, with no fallback when it is present.
                return this._context.Ioc.GetInstance<T>();
            }
            return new T();
        }
    }
}
