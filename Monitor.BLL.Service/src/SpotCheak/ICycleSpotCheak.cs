using Monitor.BLL.Common;

namespace Monitor.BLL.Service.SpotCheak
{
    /// <summary>
    /// 周期抽检接口
    /// </summary>
    internal interface ICycleSpotCheak
    {
        /// <summary>
        /// 初始化循环抽检
        /// </summary>
        /// <param name="config"> 抽检配置</param>
        void InitSpotCheak(SpotCheckConfig config, ISpotCheakNotify notify);

        /// <summary>
        /// 关闭循环抽检
        /// </summary>
        void UnitSpotCheak();
    }
}
