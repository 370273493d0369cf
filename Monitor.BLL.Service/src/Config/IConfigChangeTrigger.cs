namespace Monitor.BLL.Service.Config
{
    /// <summary>
    /// 配置改变触发对象
    /// </summary>
    public interface IConfigChangeTrigger
    {
        /// <summary>
        /// 开启配置改变
        /// </summary>
        void ConfigChange(object tocken);



    }
}
