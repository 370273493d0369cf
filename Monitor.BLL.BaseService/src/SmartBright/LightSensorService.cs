/*
 * Supplies an automatic brightness percentage from light sensor readings. LightSensorService.Init
 * builds a sensor accessor and a reading store from the context, and it must run before the other
 * calls. UpdatelightSensor adds a reading to the store's rolling window whenever the store asks
 * for one. GetAutoBrihtPercent averages the valid readings or falls back to a configured failure
 * brightness, then caps the result by the night mode limit for the current hour.
 * TestLightSensorService always reports 17 percent with no sensor failure.
 */
using Log4NetLibrary;
using Monitor.HWAccesser.Common.SmartBright;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.HWConfigAccessor;
using Nova.LCT.Message.Client;
using Nova.Xml.Serialization;
using ServerProxy;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AutoBrightCalcType = Nova.LCT.GigabitSystem.Common.AutoBrightCalcType;
using AutoBrightExtendData = Nova.LCT.GigabitSystem.Common.AutoBrightExtendData;

namespace Monitor.BLL.BaseService.SmartBright
{
    public class TestLightSensorService : ILightSensorService
    {
        public bool GetAutoBrihtPercent(out double brightPercent, out bool isOpticalFailureInfo)
        {
            isOpticalFailureInfo = false;
            brightPercent = 17;
            return true;
        }

        public void Init(LightSensorServiceContext lightSensorServiceContext, ILogService log)
        {
        }

        public void UpdatelightSensor()
        {
        }
    }

    public class LightSensorService : ILightSensorService
    {
        ILogService _log;
        LightSensorAccessor _sensorAccessor;
        LightSensorDataStore _lightSensorDataStore;
        AutoBrightExtendData _autoBrightExtendData;
        Monitor.BLL.Common.SmartBrightNightMode _smartBrightNightMode;
        public LightSensorService()
        {
        }

        /// <summary>
        /// The proxy comes from the shared proxy manager, and the accessor uses the context's
        /// SnAndComMappingDict.
        /// </summary>
        public void Init(LightSensorServiceContext lightSensorServiceContext, ILogService log)
        {
            _log = log;
            ILCTServerBaseProxy lctBaseProxy = (ILCTServerBaseProxy)(ServiceProxyManager.ProxtManager.GetProxy().GetRealProxy());
            _sensorAccessor = new LightSensorAccessor(lctBaseProxy, lightSensorServiceContext.SnAndComMappingDict, null);
            _autoBrightExtendData = GetAutoBrightExtendData(lightSensorServiceContext);
            _lightSensorDataStore = new LightSensorDataStore(lightSensorServiceContext.SmartBrightFeatures);
            _smartBrightNightMode = lightSensorServiceContext.SmartBrightNightMode;
        }

        /// <summary>
        /// Copies the context's mapping, failure setting and sensor list into the library's own
        /// types. CalcType is fixed to ALL and SetBrightData is left null. UseLightSensorList keeps
        /// its default when the context list is null or empty.
        /// </summary>
        AutoBrightExtendData GetAutoBrightExtendData(LightSensorServiceContext lightSensorServiceContext)
        {
            AutoBrightExtendData data = new AutoBrightExtendData();
            data.AutoBrightMappingList = lightSensorServiceContext.AutoBrightMappingList.Select(w => new Nova.LCT.GigabitSystem.Common.DisplayAutoBrightMapping()
            {
                DisplayBright = w.DisplayBright,
                EnvironmentBright = w.EnvironmentBright
            }).ToList();
            data.CalcType = AutoBrightCalcType.ALL;
            data.OpticalFailureInfo = new Nova.LCT.GigabitSystem.Common.OpticalProbeFailureInfo()
            {
                IsEnable = lightSensorServiceContext.OpticalFailureInfo.IsEnable,
                BrightnessValue = lightSensorServiceContext.OpticalFailureInfo.BrightnessValue
            };
            data.SetBrightData = null;//set亮度
            if (lightSensorServiceContext.UseLightSensorList != null && lightSensorServiceContext.UseLightSensorList.Count > 0)
            {
                data.UseLightSensorList = lightSensorServiceContext.UseLightSensorList.Select(w => new Nova.LCT.GigabitSystem.Common.PeripheralsLocation()
                {
                    IsEable = w.IsEable,
                    CommPort = w.CommPort,
                    FirstSenderSN = w.FirstSenderSN,
                    SensorType = (Nova.LCT.GigabitSystem.Common.PeripheralsType)w.SensorType,
                    SenderIndex = w.SenderIndex,
                    PortIndex = w.PortIndex,
                    FuncCardIndex = w.FuncCardIndex,
                    SensorIndex = w.SensorIndex
                }).ToList();
            }
            return data;
        }

        public void UpdatelightSensor()
        {
            if (!_lightSensorDataStore.IsNeedReadLightSensor())
                return;
            // The reading arrives through a callback, so the call waits on this event for at most
            // 10 seconds. A callback that comes later still updates the store, but the caller has
            // already returned.
            AutoResetEvent autoReset = new AutoResetEvent(false);
            _sensorAccessor.ReadEnvironmentBright(_autoBrightExtendData, (EnvironmentBrightResult res, object userToken) =>
                {
                    LightSensorData data = new LightSensorData();
                    // A null result, or one with no successful sensor, is stored as a disabled
                    // reading, which the average later ignores.
                    if (res != null && res.IsHaveOneOK)
                    {
                        data.IsEnable = true;
                        data.BrightPercent = res.ScreenBrighAdjustTo;
                    }
                    else
                        data.IsEnable = false;
                    OutPut($"读取光探头 是否有效=={data.IsEnable} 光探头百分比=={data.BrightPercent}");
                    _lightSensorDataStore.Updata(data);
                    autoReset.Set();
                }, null);
            autoReset.WaitOne(10000);
        }
        void OutPut(string message)
        {
            if (_log != null)
                _log.Debug("[LightSensorService]"+message);
        }

        /// <summary>
        /// Returns true when there is a percentage to use. Until the window holds the full number
        /// of readings, it returns 25 and reports a sensor failure. With at least one enabled
        /// reading it uses their average; otherwise, when failure brightness is enabled, it uses
        /// that value. Both are capped by the night limit. With neither, it returns 20 and false.
        /// </summary>
        public bool GetAutoBrihtPercent(out double brightPercent, out bool isOpticalFailureInfo)
        {
            if (!_lightSensorDataStore.UpdataFilled())
            {
                brightPercent = 25;
                isOpticalFailureInfo = true;
                return false;
            }
            double brightPercentSensor = 25;
            if (_lightSensorDataStore.GetBrightValue(out brightPercentSensor))
            {
                isOpticalFailureInfo = false;
                double nightMode = GetNightBrightpercent();
                // Example: a sensor average of 60 under a night limit of 40 yields 40; outside
                // night hours the limit is 100, so 60 stays.
                brightPercent = Math.Min(brightPercentSensor, nightMode);
                OutPut($"最终亮度({brightPercent})==Math.Min(光探头({brightPercentSensor}), 夜晚({nightMode}))");
                return true;
            }
            isOpticalFailureInfo = true;
            if (_autoBrightExtendData.OpticalFailureInfo.IsEnable)
            {
                int bright = _autoBrightExtendData.OpticalFailureInfo.BrightnessValue;
                var nightMode = GetNightBrightpercent();
                OutPut($"光探头失效配置亮度=={bright}");
                brightPercent = Math.Min(bright, nightMode);
                OutPut($"最终亮度({brightPercent})==Math.Min(光探头失效配置亮度({bright}), 夜晚({nightMode}))");
                return true;
            }
            brightPercent = 20;
            OutPut("光探头失效且无失效配置");
            return false;
        }

        /// <summary>
        /// Returns the cap of the first night window that contains the current hour, or 100 when
        /// night mode is off or has no windows. Only hours are compared, so minutes are ignored.
        /// </summary>
        double GetNightBrightpercent()
        {
            if (_smartBrightNightMode == null || !_smartBrightNightMode.IsEnableNightMode || _smartBrightNightMode.NightModuList == null || _smartBrightNightMode.NightModuList.Count == 0)
                return 100;
            int now = DateTime.Now.Hour;
            for (int i = 0; i < _smartBrightNightMode.NightModuList.Count; i++)
            {
                var item = _smartBrightNightMode.NightModuList[i];
                int start = item.NightModeStartTime.Hour;
                int end = item.NightModeEndTime.Hour;
                // Equal start and end hours count as the whole day.
                if (start == end)
                {
                    return item.NightModeMaxBrightPercent;
                }
                else if (start < end)
                {
                    // Example: start 1 and end 6 match hours 1 through 5; hour 6 is outside.
                    if (start <= now && now < end)
                    {
                        return item.NightModeMaxBrightPercent;
                    }
                }
                else
                {
                    // A window that crosses midnight: with start 22 and end 6, hours 22, 23 and 0
                    // to 5 match, while 12 does not.
                    if (start <= now || now < end)
                    {
                        return item.NightModeMaxBrightPercent;
                    }
                }
            }
            return 100;
        }
    }

    /// <summary>
    /// Settings for LightSensorService.Init. SmartBrightFeatures must be set, because the store
    /// reads it when it is constructed.
    /// </summary>
    public class LightSensorServiceContext
    {
        public Dictionary<string, string> SnAndComMappingDict;

        public List<Monitor.HWAccesser.Common.SmartBright.DisplayAutoBrightMapping> AutoBrightMappingList { get; set; }

        public AutoBrightCalcType CalcType { get; set; }

        public List<Monitor.HWAccesser.Common.SmartBright.PeripheralsLocation> UseLightSensorList { get; set; }

        public Monitor.HWAccesser.Common.SmartBright.OpticalProbeFailureInfo OpticalFailureInfo { get; set; }

        public Monitor.BLL.Common.SmartBrightFeatures SmartBrightFeatures { get; set; }

        public Monitor.BLL.Common.SmartBrightNightMode SmartBrightNightMode { get; set; }
    }

    /// <summary>
    /// Rolling window of the latest readings, sized by AutoBrightReadLuxCnt.
    /// </summary>
    public class LightSensorDataStore
    {
        Monitor.BLL.Common.SmartBrightFeatures smartBrightFeatures;
        int _count = 10;
        DateTime _lastUpdateTime = DateTime.Now;
        List<LightSensorData> _lightSensorDatas = new List<LightSensorData>();
        public LightSensorDataStore(Monitor.BLL.Common.SmartBrightFeatures smartBrightFeatures)
        {
            this.smartBrightFeatures = smartBrightFeatures;
            _count = smartBrightFeatures.AutoBrightReadLuxCnt;
        }

        /// <summary>
        /// When the window is full the oldest reading is dropped first, so at most _count readings
        /// are kept.
        /// </summary>
        public void Updata(LightSensorData lightSensorData)
        {
            if (_lightSensorDatas.Count == _count)
                _lightSensorDatas.RemoveAt(0);
            _lightSensorDatas.Add(lightSensorData);
            _lastUpdateTime = DateTime.Now;
        }

        /// <summary>
        /// Asks for a read on every call until the window is full; after that, only when more than
        /// AutoAdjustPeriod seconds have passed since the last update.
        /// </summary>
        public bool IsNeedReadLightSensor()
        {
            if (_lightSensorDatas.Count < _count)
                return true;
            if (DateTime.Now.Subtract(_lastUpdateTime).TotalSeconds > smartBrightFeatures.AutoAdjustPeriod)
                return true;
            return false;
        }

        public bool GetBrightValue(out double brightPercent)
        {
            if (_lightSensorDatas == null || _lightSensorDatas.Count==0)
            {
                brightPercent = 0;
                return false;
            }
            // Disabled readings are left out of the average: readings of 40, disabled and 60 give
            // 50.
            List<LightSensorData> tmpLight = _lightSensorDatas.FindAll(w => { return w != null && w.IsEnable; });
            if (tmpLight == null || tmpLight.Count == 0)
            {
                brightPercent = 0;
                return false;
            }
            double brightValue = tmpLight.Average(w1 => w1.BrightPercent);
            brightPercent = brightValue;
            return true;
        }

        /// <summary>
        /// True once the window holds exactly _count readings, which Updata keeps as the upper
        /// bound.
        /// </summary>
        internal bool UpdataFilled()
        {
            if (_lightSensorDatas.Count == _count)
                return true;
            return false;
        }
    }

    /// <summary>
    /// BrightPercent stays 0 for a disabled reading.
    /// </summary>
    public class LightSensorData
    {
        public int BrightPercent;
        public bool IsEnable;
    }
}
