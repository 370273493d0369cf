/*
 * Routes service lookups through replaceable static delegates, with an instance wrapper that
 * exposes the same lookups through IIoc. Until those delegates are assigned, every lookup throws
 * InvalidOperationException, so the container must be wired first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.Ioc
{
    public interface IIoc
    {
        T GetInstance<T>(string key = null);
        IEnumerable<T> GetAllInstances<T>();
    }

    public class Ioc : IIoc
    {
        public static Func<Type, string, object> GetInstanceFun = (service, key) => { throw new InvalidOperationException("IoC is not initialized."); };
        public static Func<Type, IEnumerable<object>> GetAllInstancesFun = service => { throw new InvalidOperationException("IoC is not initialized."); };
        public static Action<object> BuildUpFun = instance => { throw new InvalidOperationException("IoC is not initialized."); };

        /// <summary>
        /// The located object is cast to T, so a mismatched registration throws
        /// InvalidCastException here.
        /// </summary>
        public static T Get<T>(string key = null) { return (T)GetInstanceFun(typeof(T), key); }
        public static object Get(Type t, string key = null) { return GetInstanceFun(t, key); }
        /// <summary>
        /// Cast&lt;T&gt; is deferred, so a wrong element type fails only when enumerated.
        /// </summary>
        public static IEnumerable<T> GetAll<T>() { return GetAllInstancesFun(typeof(T)).Cast<T>(); }

        /// <summary>
        /// Forwards to the static delegates, so every IIoc instance shares one registry.
        /// </summary>
        public T GetInstance<T>(string key) { return Ioc.Get<T>(key); }
        public IEnumerable<T> GetAllInstances<T>() { return Ioc.GetAll<T>(); }
    }
}
