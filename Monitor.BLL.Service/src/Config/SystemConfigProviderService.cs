/*
 * Keeps one shared instance that maps configuration tokens to provider types, creates a provider
 * object for a token the first time it is requested, and reuses that object afterwards. Init loads
 * the token-to-type map from ConfigProviderFactory; GetProvider reloads the map when it is empty,
 * then creates the instance and stores it in _triggerMap. ConfigChange looks only in _triggerMap,
 * so a change reaches a provider only after GetProvider has created it for that token.
 */
using Monitor.BLL.Common;
using System;
using System.Collections.Generic;

namespace Monitor.BLL.Service.Config
{
    /// <summary>
    /// 配置发布
    /// </summary>
    public class SystemConfigProviderService:IConfigProviderService, IDisposable
    {
        private SystemConfigProviderService()
        {

 }
 private static SystemConfigProviderService _service;
        private static object Locker = new object();
        /// <summary>
        /// Creation and Init both run inside the lock before _service is assigned, so concurrent
        /// first callers all receive the same, already initialised instance.
        /// </summary>
        public static SystemConfigProviderService Service
        {
            get
            {
                lock (Locker)
                {
                    if (_service != null)
                    {
                        return _service;
                    }
                    var service = new SystemConfigProviderService();
                    service.Init();
                    _service = service;
                }
                return _service;
            }
        }
 private Dictionary<string, Type> _providerTypeMap = new Dictionary<string, Type>();
        /// <summary>
        /// Created instances keyed by token; each entry is read both as IConfigProvider and as
        /// IConfigChangeTrigger.
        /// </summary>
        private Dictionary<string, object> _triggerMap = new Dictionary<string, object>();


        /// <summary>
        /// 初始化服务
        /// </summary>
        /// <returns></returns>
        public bool Init()
        {
            var map = ConfigProviderFactory.GetTokenProviderMap();
            _providerTypeMap = map;
            return true;
        }



        /// <summary>
        /// 配置变更事件方法
        /// </summary>
        /// <param name="token"></param>
        /// <param name="param"></param>
        public void ConfigChange(string token,object param)
        {
            // Only the text before the first '#' is matched: "A#B" looks up "A", and a token
            // without '#' is used whole.
            var ts= token.Split('#');
            if (_triggerMap.ContainsKey(ts[0]))
            {
                (_triggerMap[ts[0]] as IConfigChangeTrigger).ConfigChange(param);
            }
        }

        /// <summary>
        /// 获取IConfigProvider 实例
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public IConfigProvider GetProvider(string token)
        {
            lock (Locker)
            {
                if (_providerTypeMap == null || _providerTypeMap.Count == 0)
                {
                    Init();
                    
                }

                if (_providerTypeMap.ContainsKey(token))
                {
                    if (!_triggerMap.ContainsKey(token))
                    {
                        var trigger = ConfigProviderFactory.GetProviderInstance(_providerTypeMap[token]);
                        _triggerMap.Add(token, trigger);
                    }
                    // The as cast gives null if the created object does not implement
                    // IConfigProvider.
                    return _triggerMap[token] as IConfigProvider;
                }
                return null;
            }
        }

        /// <summary>
        /// 销毁方法
        /// </summary>
        public void Dispose()
        {
            
        }
    }
}
