/*
 * Reads one screen's brightness and publishes the results as three message types. When automatic
 * brightness has light sensors configured, it also reads the environment brightness.
 * ReadBrightness turns each configured sensor into a SensorLocation and reads per-sensor values
 * through ScreenBrightbessService. It sends that list, averages it, sends the average, then reads
 * and sends the screen brightness whether or not sensors were configured. Sending goes through
 * SystemBrightNotifyer, which wraps its own MessageHubService.
 */
using Monitor.BLL.Common;
using Monitor.BLL.BaseService;
using Monitor.BLL.BaseService.Brightness;
using Monitor.BLL.Service.Bright;
using Monitor.BLL.Service.Bright.Brightness;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.HWAccesser;
using Monitor.Ioc;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Monitor.BLL.Service.Brightness
{
    /// <summary>
    /// 屏幕亮度数据
    /// </summary>
    public class ScreenBrightMessage
    {
        /// <summary>
        /// 屏幕地址
        /// </summary>
        public ScreenAddress Address { get; set; }

        /// <summary>
        /// 屏幕亮度值
        /// </summary>
        public ScanBDBrightness BrightValue { get; set; }
    }

    /// <summary>
    /// 屏幕环境亮度数据
    /// </summary>
    public class ScreenEnvironmentBrightMessage
    {
        /// <summary>
        /// 屏幕地址
        /// </summary>
        public ScreenAddress Address { get; set; }
        /// <summary>
        /// 屏幕环境亮度值
        /// </summary>
        public EnvironmentBrightness Brightness { get; set; }
    }
    /// <summary>
    /// 发送屏幕环境亮度通知结果
    /// </summary>
    public class ScreenEnvironmentResultMessage
    {
        /// <summary>
        /// 屏幕地址
        /// </summary>
        public ScreenAddress Address { get; set; }

        /// <summary>
        /// 屏幕环境亮度结果
        /// </summary>
        public List<EnvironmentBrightResult> EnvironmentBrightResults { get; set; }
    }
    /// <summary>
    /// 系统亮度数据读取器
    /// </summary>
    class SystemBrightnessReader
    {

        private readonly ScreenAddress _address;
        /// <summary>
        /// 0 when idle, 1 while a read is running; it is only changed through Interlocked.Exchange,
        /// so the test and set happen atomically across threads.
        /// </summary>
        private int _readflag;
        private ISmartBrightConfigGet _smartBrightConfig;
        private IScreenInfoGet _screenGet;
        private ISystemBrightNotify _notify;
        public SystemBrightnessReader(ScreenAddress address)
        {
            _address = address;
            // The smart brightness config source is resolved by the concrete SystemConfigService
            // type rather than by an interface.
            _smartBrightConfig = Ioc.Ioc.Get<Monitor.BLL.Service.Config.SystemConfigService>();
            _screenGet = Ioc.Ioc.Get<IScreenInfoGet>();
            _notify = new SystemBrightNotifyer();
        }
        public void ReadBrightness()
        {
            // Sets the flag to 1 and enters only if it was 0, so a call arriving while another
            // read runs on this reader returns at once without reading or notifying.
            if (Interlocked.Exchange(ref _readflag, 1) == 0)
            {
                try
                {
                    // A new service is built for every read, bound to this reader's address.
                    ScreenBrightbessService screenBrightbess = new ScreenBrightbessService(_address);
                    SmartBrightConfig smartBrightConfig = _smartBrightConfig.GetSmartBrightConfig(_address);
                    //读取屏幕环境亮度模块需设置的
                    if (smartBrightConfig != null)
                    {
                        AutoBrightFeatures autoBrightFeatures = smartBrightConfig.AutoBrightFeatures;
                        // A null config, null features, or a null or empty sensor list skips the
                        // environment part, so that call sends no environment messages.
                        if (autoBrightFeatures != null && autoBrightFeatures.UseLightSensorList != null)
                        {
                            if (autoBrightFeatures.UseLightSensorList.Count > 0)
                            {
                                List<SensorLocation> sensorLocation = new List<SensorLocation>();
                                foreach (var item in autoBrightFeatures.UseLightSensorList)
                                {
                                    // IsHasRedu is fixed to false, and SensorType is cast
                                    // numerically to SensorLocationType, so its values have to
                                    // match that enum.
                                    SensorLocation location = new SensorLocation()
                                    {
                                        COM = item.CommPort,
                                        SenderIndex = item.SenderIndex,
                                        SensorIndex = item.SensorIndex,
                                        FuncCardIndex = item.FuncCardIndex,
                                        IsEnable = item.IsEable,
                                        IsHasRedu = false,
                                        LocationType = (SensorLocationType)item.SensorType,
                                        PortIndex = item.PortIndex
                                    };
                                    sensorLocation.Add(location);
                                }
                                // The list is never null and cannot be empty here, since at least
                                // one sensor was copied; sensors with IsEable false are included
                                // too.
                                if (sensorLocation != null && sensorLocation.Count > 0)
                                {
                                    //获取光照值
                                    var environmentResult = screenBrightbess.ReadEnvironmentBrightValue(sensorLocation);
                                    //发送调去环境光结果值
                                    NotifyEnvironmentBrightResult(environmentResult);
                                    //根据方式计算光照平均值
                                    float v = screenBrightbess.CalcEnvironmentBrightValueInfos(environmentResult);
                                    //光照平均值
                                    NotifyEnvironmentBright(v);
                                }
                            }
                        }
                    }
                    //读取屏幕亮度
                    NotifyScreenBright(screenBrightbess.ReadScreenBrightValue());
                    // The flag is cleared both here and in the catch before rethrowing, so a
                    // failed read does not block later calls while the exception still reaches the
                    // caller.
                    Interlocked.Exchange(ref _readflag, 0);
                }
                catch (Exception)
                {
                    Interlocked.Exchange(ref _readflag, 0);
                    // Rethrows keeping the original stack trace.
                    throw;
                }
            }
        }

        /// <summary>
        /// 发送调度环境亮度信息
        /// </summary>
        /// <param name="environmentBrightResults"></param>
        private void NotifyEnvironmentBrightResult(List<EnvironmentBrightResult> environmentBrightResults)
        {
            // The list from ReadEnvironmentBrightValue is passed on as is, before the average is
            // computed from it.
            _notify.NotifyScreenEnvironmentResultMessage(new ScreenEnvironmentResultMessage()
            {
                Address = _address,
                EnvironmentBrightResults = environmentBrightResults
            });
        }

        /// <summary>
        /// 发送屏幕亮度信息
        /// </summary>
        /// <param name="value"></param>
        private void NotifyScreenBright(int value)
        {
            // Only exactly -1 counts as a read error: 250 gives Normal and -1 gives Error, while
            // -5 would still be reported as Normal.
            _notify.NotifyScreenBrightMessage(new ScreenBrightMessage()
            {
                Address = _address,
                BrightValue = new ScanBDBrightness
                {
                    AlarmState = new MonitorItemAlarmState()
                    {
                        Level = AlarmConfig.AlarmLevel.Normal //发无需判断值，报警在上层判断
                    },
                    BrightnessValue = value,
                    ReadResultState = value != -1 ? ReadResultStateType.Normal : ReadResultStateType.Error //将负数无法读取的情况作为采集错误的判断
                }
            });
        }

        /// <summary>
        /// 发送环境亮度信息
        /// </summary>
        /// <param name="value"></param>
        private void NotifyEnvironmentBright(float value)
        {
            // The int cast truncates toward zero, so an average of 123.9 is sent as 123; a NaN
            // average is marked Error.
            _notify.NotifyScreenEnvironmentBrightMessage(new ScreenEnvironmentBrightMessage()
            {
                Address = _address,
                Brightness = new EnvironmentBrightness
                {
                    AlarmState = new MonitorItemAlarmState()
                    {
                        Level = AlarmConfig.AlarmLevel.Normal //发无需判断值，报警在上层判断
                    },
                    Brightness = (int)value,
                    ReadResultState = float.IsNaN(value) ? ReadResultStateType.Error : ReadResultStateType.Normal
                }
            });
        }
    }
    /// <summary>
    /// 系统亮度通知器
    /// </summary>
    class SystemBrightNotifyer : ISystemBrightNotify
    {
        /// <summary>
        /// All three Notify methods pass the message object straight to this hub.
        /// </summary>
        private Service.Message.IMessageHub _messageHub;
        public SystemBrightNotifyer()
        {
            _messageHub = new Service.Message.MessageHubService();
        }

        public void NotifyScreenBrightMessage(ScreenBrightMessage msg)
        {
            _messageHub.SendMessage(msg);
        }

        public void NotifyScreenEnvironmentBrightMessage(ScreenEnvironmentBrightMessage msg)
        {
            _messageHub.SendMessage(msg);
        }


        public void NotifyScreenEnvironmentResultMessage(ScreenEnvironmentResultMessage msg)
        {
            _messageHub.SendMessage(msg);
        }
    }
}
