/*
 * Declares the ItemChangeType enum and the config provider interfaces. The plain IConfigProvider
 * only inherits ConfigChange(object), so any provider can be stored and triggered through it. The
 * generic form adds GetConfigs and a change event, with the type parameters limited to ConfigBase
 * and ConfigChangeEventArgs subclasses.
 */
using Monitor.BLL.Common;
using System;
using System.Collections.Generic;

namespace Monitor.BLL.Service.Config
{

    /// <summary>
    /// Three kinds of change to a config item: Add, Romove and Change.
    /// </summary>
    public enum ItemChangeType
    {
        Add,
        Romove,
        Change
    }
    /// <summary>
    /// 配置提供者，SystemConfigProviderService 按配置标记创建并转发配置改变
    /// </summary>
    public interface IConfigProvider : IConfigChangeTrigger
    {
    }

    /// <summary>
    /// 配置提供者  ，双向通道，及可以提供系统外部的配置，也可以对系统内部进行配置改变
    /// </summary>
    public interface IConfigProvider<TConfig, TConfigChangeEventArgs> : IConfigProvider where
        TConfig : ConfigBase 
        where TConfigChangeEventArgs : ConfigChangeEventArgs
    {
        /// <summary>
        /// 获取系统的所有屏幕配置信息
        /// </summary>
        List<TConfig> GetConfigs();

        /// <summary>
        /// 系统的屏幕监控配置发生改变
        /// </summary>
        event EventHandler<TConfigChangeEventArgs> OnScreenMonitorConfigChanged;

    }
}
