/*
 * Wraps a Unity container so every concrete class resolves to one shared instance. The first
 * resolve of an unregistered concrete type registers it under the lock with a container-controlled
 * lifetime. Register(implementation, service) makes the implementation a singleton before mapping
 * the interface to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Unity.Lifetime;

namespace Monitor.Container
{
    /// <summary>
    /// 基于Unity的容器：每个类型只有一个实例。没有注册的具体类型在第一次取得时创建并保留。
    /// </summary>
    class UnityDependencyResolver : IDependencyResolver
    {
        private IUnityContainer _container = new UnityContainer();

        /// <summary>
        /// 保证没有注册的类型只登记一次
        /// </summary>
        private object _registerLock = new object();

        public void Register<T>(T instance)
        {
            _container.RegisterInstance<T>(instance);
        }

        public void Register<T>()
        {
            _container.RegisterType<T>(new ContainerControlledLifetimeManager());
        }

        public void Register(Type implementation, Type service)
        {
            // 映射本身不持有实例，实现类型只有一个实例，几个接口映射到同一个实现时取得同一个对象
            RegisterOnce(implementation, null);
            _container.RegisterType(service, implementation);
        }

        /// <summary>
        /// Interfaces and abstract types are not registered automatically, so they need an earlier
        /// Register mapping to resolve.
        /// </summary>
        public object Resolve(Type type, string key)
        {
            if (type.IsClass && !type.IsAbstract)
            {
                RegisterOnce(type, key);
            }
            return _container.Resolve(type, key);
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T), null);
        }

        /// <summary>
        /// The unnamed registration, when present, comes first, followed by the named ones.
        /// </summary>
        public IEnumerable<object> ResolveAll(Type type)
        {
            // Unity的ResolveAll只给出有名称的注册，没有名称的注册另外取得
            IEnumerable<object> named = _container.ResolveAll(type);
            if (_container.IsRegistered(type))
            {
                return new[] { _container.Resolve(type) }.Concat(named).ToList();
            }
            return named.ToList();
        }

        public void BuildUp(object instance)
        {
            _container.BuildUp(instance.GetType(), instance);
        }

        /// <summary>
        /// The check and the registration happen under one lock, so concurrent first resolves
        /// register a type and key only once.
        /// </summary>
        private void RegisterOnce(Type type, string key)
        {
            lock (_registerLock)
            {
                if (!_container.IsRegistered(type, key))
                {
                    _container.RegisterType(type, key, new ContainerControlledLifetimeManager());
                }
            }
        }

        public void Dispose()
        {
            _container.Dispose();
        }
    }
}
