/*
 * Builds a lookup from configuration marks to provider types by scanning the executing assembly
 * with reflection, and resolves provider instances through the Ioc container. A type enters the
 * map only if it implements IConfigProvider and carries a ConfigProviderAttribute. The attribute's
 * ConfigMark becomes the key. A Type taken from the map can then be passed to
 * GetProviderInstance(Type) to get an instance.
 */
namespace Monitor.BLL.Service
{
    using Monitor.BLL.DefineConfig;
    using Monitor.BLL.Service.Config;
    using Monitor.Ioc;
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    /// <summary>
    /// 配置投影工厂
    /// </summary>
    class ConfigProviderFactory
    {
        /// <summary>
        /// 获取其中的数据
        /// </summary>
        /// <returns>处理类型映射</returns>
        public static Dictionary<string, Type> GetTokenProviderMap()
        {
            Dictionary<string, Type> rst = new Dictionary<string, Type>();
            Assembly assembly = Assembly.GetExecutingAssembly();
            foreach (var type in assembly.GetTypes())
            {
                // IsAssignableFrom also matches interfaces and abstract types, so the attribute
                // check below is what decides which types are kept.
                if (typeof(IConfigProvider).IsAssignableFrom(type))
                {
                    var tmp = type.GetCustomAttribute<ConfigProviderAttribute>();
                    if (tmp != null)
                    {
                        // Dictionary.Add throws ArgumentException on a repeated key, so two
                        // providers sharing one ConfigMark make the whole scan fail instead of one
                        // replacing the other.
                        rst.Add(tmp.ConfigMark, type);
                    }
                }
            }
            return rst;
        }

        /// <summary>
        /// 提供这个方法便于获取显示屏提供者实列
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T GetProviderInstance<T>() where T : IConfigProvider
        {
            // Whatever the container has registered for T is returned; the map built above is not
            // consulted.
            return Ioc.Get<T>();
        }


        /// <summary>
        /// 提供这个方法便于获取显示屏提供者实列
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static object GetProviderInstance(Type type)
        {
            return Ioc.Get(type);
        }

    }
}
