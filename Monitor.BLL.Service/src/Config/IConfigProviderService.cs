using System;

namespace Monitor.BLL.Service.Config
{
    /// <summary>
    /// Configuration service that hands out providers by token and forwards changes to them; it is
    /// disposable, so the owner must dispose it once it is no longer used.
    /// </summary>
    public interface IConfigProviderService:IDisposable
    {
        /// <summary>
        /// 初始化
        /// </summary>
        bool Init();
   

        /// <summary>
        /// 获取配置提供者
        /// </summary>
        IConfigProvider GetProvider(string token);

        /// <summary>
        /// 配置发生改变，后台应该会提供此方法
        /// </summary>
        void ConfigChange(string token, object param);
    }
}
