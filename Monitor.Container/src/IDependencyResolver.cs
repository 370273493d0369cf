using System;
using System.Collections.Generic;

namespace Monitor.Container
{
    /// <summary>
    /// 依赖注入容器
    /// </summary>
    public interface IDependencyResolver : IDisposable
    {
        /// <summary>
        /// 注册实例，按类型T取得的都是这一个实例
        /// </summary>
        void Register<T>(T instance);

        /// <summary>
        /// 注册类型T，第一次取得时创建，以后都是同一个实例
        /// </summary>
        void Register<T>();

        /// <summary>
        /// 注册映射：按接口取得的是实现类型的实例
        /// </summary>
        /// <param name="implementation">实现类型</param>
        /// <param name="service">接口类型</param>
        void Register(Type implementation, Type service);

        object Resolve(Type type, string key);

        T Resolve<T>();

        IEnumerable<object> ResolveAll(Type type);

        /// <summary>
        /// 为已有对象注入属性
        /// </summary>
        void BuildUp(object instance);
    }
}
