namespace Monitor.BLL.Service.ConfigCenter
{
    /// <summary>
    /// 报警项配置，获取接口
    /// </summary>
    public interface INovaICareConfigGet
    {

        /// <summary>
        ///  获取直播真彩配置
        /// </summary>
        Common.NovaICareConfig GetNovaCareConfig();
        /// <summary>
        /// 保存直播真彩 报警项配置
        /// </summary>
        /// <param name="config"></param>
        bool SaveNovaCareConfig(Common.NovaICareConfig config);
    }
}
