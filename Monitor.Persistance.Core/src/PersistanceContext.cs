/*
 * Maps repository interfaces to concrete classes through a fixed table and creates a new instance
 * for each request. GetService checks registration first and throws PersistanceException for an
 * interface that is not listed. It then builds the mapped class through its parameterless
 * constructor. No instance is cached or shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monitor.Persistance.Core.Implements;
using Monitor.Persistance.Shared;
using Monitor.HWAccesser.Common;
using Monitor.DB.Shared.Models;
using Monitor.Persistance.Shared.Contracts;

namespace Monitor.Persistance.Core
{
    public class PersistanceContext : IService
    {
        public T GetService<T>() where T : IRepository
        {
            if (false == IsRegisted(typeof(T)))
                throw new PersistanceException($"指定的类型{typeof(T)}未注册");
            // Activator.CreateInstance needs a public parameterless constructor on the
            // implementation class. The table is built once by IsRegisted and again here.
            return (T)Activator.CreateInstance(this.GetRegisterTypes()[typeof(T)]);
        }

        /// <summary>
        /// 是否已经注册过此类型，此为必要前置行为，否则其他访问器行为将出错
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool IsRegisted(Type type)
        {
            // The match is by exact interface type, so passing a concrete class or any other type
            // returns false.
            return this.GetRegisterTypes().Keys.Contains(type);
        }

        /// <summary>
        /// A new dictionary is built on every call. To add a repository, add its interface and
        /// class pair here. A duplicated interface key would make the initializer throw
        /// ArgumentException, which would break every lookup.
        /// </summary>
        protected Dictionary<Type, Type> GetRegisterTypes()
        {
            return new Dictionary<Type, Type>()
            {
                 { typeof(IScreenMonitorConfigRepository),typeof(ScreenMonitorConfigRepository)},
                 {typeof(IScreenInfoRepository),typeof(ScreenInfoRepository)},
                 {typeof(ISystemMonitorPeriodConfigRepository),typeof(SystemMonitorPeriodConfigRepository)},
                 {typeof(IAlarmConfigRepository),typeof(AlarmConfigRepository)},
                 {typeof(IMonitorReadTypeConfigRepository),typeof(MonitorReadTypeConfigRepository)},
                 {typeof(ISmartBrightConfigRepository),typeof(SmartBrightConfigRepository)},
                 {typeof(IStrategyConfigRepository),typeof(StrategyConfigRepository)},
                 {typeof(IScreenMonitorDataRepository),typeof(ScreenMonitorDataRepository)},
                 {typeof(IUIRealTimeConfigRepository),typeof(UIRealTimeConfigRepository)},
                 {typeof(ISpotCheckConfigRepository),typeof(Implements.SpotCheckConfigRepository)},
                 {typeof(IKeyValueRepository),typeof(KeyValueRepository)},
                 {typeof(IEmailConfigRepository),typeof(Implements.EmailConfigRepository)},
                 {typeof(INovaICareConfigRepository),typeof(Implements.NovaICareConfigRepository)}
            };
        }

    }
}
