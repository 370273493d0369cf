/*
 * Declares two internal screen brightness contracts: one raises events when screen brightness or
 * environment readings complete, and the other returns those readings on demand.
 */
using System;
using System.Collections.Generic;
using Monitor.BLL.Common;
using Monitor.HWAccesser;

namespace Monitor.BLL.BaseService.Brightness
{
    interface IScreenBrightbessGet
    {
        event EventHandler<ScreenBrightValueEventArgs> OnScreenBrightReadComplate;

        event EventHandler<ScreenEnvironmentValueEventArgs> OnScreenEnvironmentReadComplate;

        
    }

    interface IScreenBrightbessRead {

        /// <summary>
        /// 读取屏体亮度
        /// </summary>
        int ReadScreenBrightValue();

        /// <summary>
        /// Takes the sensor locations to query.
        /// </summary>
        List<EnvironmentBrightResult> ReadEnvironmentBrightValue(List<SensorLocation> location);
        
    }
}
