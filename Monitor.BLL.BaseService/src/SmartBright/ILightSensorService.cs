/*
 * Light sensor service contract: it is initialized with a context and a logger, then yields an
 * automatic brightness percent and an optical failure flag through out parameters.
 */
using Log4NetLibrary;

namespace Monitor.BLL.BaseService.SmartBright
{
    public interface ILightSensorService
    {
        /// <summary>
        /// 初始学化数据
        /// </summary>
        void Init( LightSensorServiceContext lightSensorServiceContext,ILogService log);
        /// <summary>
        /// 读取环境亮度，并计算出亮度百分比
        /// </summary>
        bool GetAutoBrihtPercent(out double brightPercent,out bool isOpticalFailureInfo);

        void UpdatelightSensor();
    }
}
