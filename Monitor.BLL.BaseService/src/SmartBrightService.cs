/*
 * Drives scheduled brightness for one screen. UpdateSmartBrightConfig installs the schedule and a
 * new SmartBrightConfigManager, plus a light sensor service for automatic adjustment. InitFunction
 * supplies the heartbeat and brightness-setting delegates. Each timer call to ElapsedHandler runs
 * one pass on a worker task: a heartbeat, a light sensor update when the manager asks for one,
 * then sending the covering node's brightness, either its fixed percent or one read from the
 * sensor. Results are reported through OnSetBrightComplate from a further task, and exceptions in
 * a pass become OnException events.
 */
namespace Monitor.BLL.BaseService
{
    using System;
    using System.Threading.Tasks;

    using Log4NetLibrary;

    using Monitor.BLL.BaseService.SmartBright;
    using Monitor.BLL.Common;
    using Monitor.HWAccesser.Common;
    using Monitor.HWAccesser.Common.SmartBright;
    using Monitor.Ioc;

    using Nova.LCT.GigabitSystem.Common;

    using AutoBrightCalcType = Nova.LCT.GigabitSystem.Common.AutoBrightCalcType;
    using PeripheralsLocation = Monitor.HWAccesser.Common.SmartBright.PeripheralsLocation;
    using SmartBrightAdjustType = Monitor.HWAccesser.Common.SmartBright.SmartBrightAdjustType;

    /// <summary>
    /// 智能亮度调节服务
    /// </summary>
    public class SmartBrightService : ServiceBase, IBrightOperate, IDisposable
    {
        #region Fields

        /// <summary>
        /// Only gates the adjust step; the heartbeat and sensor updates keep running when this is
        /// false.
        /// </summary>
        private bool _isEnable = true;
        private ILogService _log;

        /// <summary>
        /// Set for the length of a pass so that timer calls arriving in the meantime are skipped.
        /// </summary>
        private bool _isWorking;

        private ScreenAddress _address;

        private SmartBrightConfig _smartBrightConfig;

        private ILightSensorService _lightSensorService;

        private SmartBrightConfigManager _smartBrightConfigManager;

        /// <summary>
        /// Both delegates come from InitFunction. Without the heartbeat delegate, every pass stops
        /// at the heartbeat; without the brightness delegate, every send fails.
        /// </summary>
        private Func<ScreenAddress, bool> _func_SetHWHeartbeat;

        private Func<ScreenAddress, bool, byte, bool> _func_SetBrihtValue;
        #endregion

        #region Constructor
        public SmartBrightService()
        {

        } 
        #endregion



        #region Properties
        private ILogService log
        {
            get
            {
                // Falls back to Context.Log until UpdateSmartBrightConfig creates the dedicated
                // SmartBright log.
                return this._log == null ? Context.Log : this._log;
            }
        }
        #endregion

        #region Properties--Event
        public event EventHandler<ReadBrightEventArgs> OnReadBrightComplate;

        public event EventHandler<SetBrightEventArgs> OnSetBrightComplate;

        public event EventHandler<BrightException> OnException;
        #endregion

        #region Method--PublicMethod 
        public void InitFunction(Func<ScreenAddress, bool> func_SetHWHeartbeat, Func<ScreenAddress, bool, byte, bool> func_SetBrihtValue)
        {
            this._func_SetHWHeartbeat = func_SetHWHeartbeat;
            this._func_SetBrihtValue = func_SetBrihtValue;
        }

        /// <summary>
        /// 更新智能亮度调节配置
        /// </summary>
        /// <param name="smartBrightConfig">智能亮度配置</param>
        public void UpdateSmartBrightConfig(SmartBrightConfig smartBrightConfig)
        {
            // A null config is ignored, and the current one stays in effect.
            if (smartBrightConfig == null)
            {
                return;
            }

            this._log = Ioc.Get<LogFactory>().CreateLog("SmartBright");

            this._smartBrightConfig = smartBrightConfig;
            this._address = smartBrightConfig.Address;

            // A fresh manager is created on each update, so pending and adjusted flags from the
            // previous schedule are dropped.
            this._smartBrightConfigManager = new SmartBrightConfigManager();

            if (SmartBrightExpansion.IsAutoBrightAdjust(smartBrightConfig))
            {
                // The sensor service is created only here, for automatic adjustment; SetAutoBriht
                // reads its percent from it.
                this._lightSensorService = new LightSensorService();
                var context = GetLightSensorServiceContext(smartBrightConfig.AutoBrightFeatures, smartBrightConfig.SmartBrightFeatures);
                this._lightSensorService.Init(context, this.log);
            }

            this._smartBrightConfigManager.Init(smartBrightConfig.OneSmartBrightConfigs, smartBrightConfig.SmartBrightFeatures);

            this.OutputLog("[开启自动亮度调节]");
        }

        /// <summary>
        /// 移除智能亮度调节配置
        /// </summary>
        public void RemoveSmartBrightConfig()
        {
            // Only the config is cleared; that alone makes every later pass return at its first
            // check, while the manager and sensor service are kept.
            this._smartBrightConfig = null;
            this.OutputLog("[关闭自动亮度调节]");
        }

        public void SetEnable(bool isEnable)
        {
            this._isEnable = isEnable;
            this.OutputLog(string.Format("[isEnable] this._isEnable=={0}", isEnable));
        }

        /// <summary>
        /// 定时器到了之后 执行的方法
        /// </summary>
        public void ElapsedHandler()
        {
            if (this._isWorking)
            {
                return;
            }

            // The pass runs on the thread pool, so this method returns at once. The try/catch
            // turns any exception into an OnException event and lets _isWorking be cleared
            // afterwards.
            Task.Run(
                () =>
                    {
                        this._isWorking = true;

                        try
                        {
                            this.SmartBrightStart();
                        }
                        catch (Exception ex)
                        {
                            this.NotifyOnException(ex.Message);
                        }
                        

                        this._isWorking = false;
                    });
        }

        /// <summary>
        /// 注销
        /// </summary>
        public void Dispose()
        {
            // Only writes a log entry.
            this.OutputLog("[Dispose()] 自动亮度调节已注销!!");
        }
        #endregion

        #region Method--PrivateMethod


        /// <summary>
        /// Copies the sensor settings into a service context, with the calculation type fixed to
        /// Max. SnAndComMappingDict maps each light sensor's FirstSenderSN to its CommPort. When
        /// two locations share an SN, the first one's port is kept: the same SN on COM3 and then
        /// COM5 maps to COM3.
        /// </summary>
        private LightSensorServiceContext GetLightSensorServiceContext(AutoBrightFeatures autoBrightFeatures, SmartBrightFeatures smartBrightFeatures)
        {
            LightSensorServiceContext context = new LightSensorServiceContext();
            context.AutoBrightMappingList = autoBrightFeatures.AutoBrightMappingList;
            context.CalcType = AutoBrightCalcType.Max;
            context.OpticalFailureInfo = autoBrightFeatures.OpticalFailureInfo;
            context.UseLightSensorList = autoBrightFeatures.UseLightSensorList;
            context.SnAndComMappingDict = new System.Collections.Generic.Dictionary<string, string>();
            context.SmartBrightFeatures = smartBrightFeatures;
            context.SmartBrightNightMode = autoBrightFeatures.SmartBrightNightMode;

            if (autoBrightFeatures.UseLightSensorList != null && autoBrightFeatures.UseLightSensorList.Count != 0)
            {
                for (int i = 0; i < autoBrightFeatures.UseLightSensorList.Count; i++)
                {
                    PeripheralsLocation location = autoBrightFeatures.UseLightSensorList[i];
                    if (!context.SnAndComMappingDict.ContainsKey(location.FirstSenderSN))
                    {
                        context.SnAndComMappingDict.Add(location.FirstSenderSN, location.CommPort);
                    }
                }
            }

            return context;
        }

        /// <summary>
        /// Runs one pass in order. It stops if there is no config or the config is disabled, and
        /// stops if the heartbeat fails. It then refreshes the light sensor when the manager
        /// reports a pending covering node, and finally sends brightness if enabled and needed. The
        /// sensor check must run first because it is also what re-arms nodes for the adjust step.
        /// </summary>
        private void SmartBrightStart()
        {
            if (this._smartBrightConfig == null || !SmartBrightExpansion.IsEnable(this._smartBrightConfig))
            {
                return;
            }

            this.OutputLog("心跳");
            if (!this.SetHWHeartbeat())
            {
                return;
            }

            if (this._smartBrightConfigManager.IsNeedUpdatelightSensor() && this._lightSensorService != null)
            {
                this._lightSensorService.UpdatelightSensor();
            }

            if (this._isEnable && this._smartBrightConfigManager.IsNeedAdjust())
            {
                var configNode = this._smartBrightConfigManager.GetOneSmartBrightConfig();
                if (this.BrightAdjustHandle(configNode.SmartBrightConfig))
                {
                    // Only a successful send clears the node's pending flag; after a failure, the
                    // same node is retried on the next pass.
                    configNode.AdjustInfo();
                }
            }

        }

        /// <summary>
        /// 心跳/计时
        /// </summary>
        /// <returns>SetHWHeartbeat</returns>
        private bool SetHWHeartbeat()
        {
            if (this._func_SetHWHeartbeat == null)
            {
                return false;
            }

            return this._func_SetHWHeartbeat.Invoke(this._address);
        }

        /// <summary>
        /// 亮度调节处理
        /// </summary>
        /// <param name="oneSmartBrightConfigs">时间段亮度值</param>
        /// <returns>决定是否更新当前时间段的状态</returns>
        private bool BrightAdjustHandle(OneSmartBrightConfig oneSmartBrightConfigs)
        {
            // Returns the result of SendBright, or false for a null entry.
            if (oneSmartBrightConfigs == null)
            {
                return false;
            }

            var boolre = this.SendBright(oneSmartBrightConfigs);
            bool re = true;

            if (boolre)
            {
                return re;
            }
            return false;
        }


        /// <summary>
        /// 发送亮度
        /// </summary>
        /// <param name="oneSmartBrightConfigs">时间段亮度值</param>
        /// <returns>亮度发送结果</returns>
        private bool SendBright(OneSmartBrightConfig oneSmartBrightConfigs)
        {
            // A disabled entry counts as sent, so its node is marked adjusted without touching the
            // hardware.
            if (!oneSmartBrightConfigs.IsConfigEnable)
            {
                return true;
            }

            bool isSucceed = false;
            switch (oneSmartBrightConfigs.ScheduleType)
            {
                // Normal and any unrecognised schedule types send the entry's fixed BrightPercent.
                case SmartBrightAdjustType.Normal://正常亮度
                default:
                    {

                        isSucceed = this.SetFixBriht(oneSmartBrightConfigs, oneSmartBrightConfigs.BrightPercent, SetBrightType.SetFixBright);
                        break;
                    }
                case SmartBrightAdjustType.Auto://自动亮度
                    {
                        isSucceed = this.SetAutoBriht(oneSmartBrightConfigs);
                        break;
                    }
            }
            return isSucceed;
        }

        /// <summary>
        /// Asks the sensor service for a percent; when it can't give one, nothing is sent and
        /// returning false leaves the node pending. A percent obtained while the sensor is flagged
        /// invalid is still sent, but tagged OpticalFailureBright instead of SetAutoBright.
        /// </summary>
        private bool SetAutoBriht(OneSmartBrightConfig oneSmartBrightConfigs)
        {
            double autoBrightPercent = 30;
            bool isUseOpticalInvalid;


            bool canGetValue = this._lightSensorService.GetAutoBrihtPercent(out autoBrightPercent, out isUseOpticalInvalid);

            if (canGetValue)
            {
                this.OutputLog(string.Format("获取光探头亮度 是否光探头失效=={0} 亮度值== {1}", isUseOpticalInvalid, autoBrightPercent));
                SetBrightType sType = isUseOpticalInvalid ? SetBrightType.OpticalFailureBright : SetBrightType.SetAutoBright;
                return this.SetFixBriht(oneSmartBrightConfigs, (float)autoBrightPercent, sType);
            }

            this.OutputLog("光探头获取次数未满/光探头失效且无失效设置,故本次不调节");
            return false;
        }

        private bool SetFixBriht(OneSmartBrightConfig oneSmartBrightConfigs, float autoBrightPercent, SetBrightType sType)
        {
            // The final value comes from the entry's BrightPercent unless the entry is Auto, in
            // which case the sensor percent passed in is converted instead.
            var endBrightValue = BrightValueHelper.BrightPercentToValue(oneSmartBrightConfigs.BrightPercent);
            if (oneSmartBrightConfigs.ScheduleType == SmartBrightAdjustType.Auto)
            {
                endBrightValue = BrightValueHelper.BrightPercentToValue(autoBrightPercent);
            }

            if (this._func_SetBrihtValue == null)
            {
                return false;
            }

            // Whether the change is gradual comes from the installed config's features.
            var res = this._func_SetBrihtValue(this._address, this._smartBrightConfig.SmartBrightFeatures.IsBrightGradualEnable, endBrightValue);

            // Notifications run on a separate task so the 1.5 s pause below does not delay the
            // returned result.
            Task.Run(
                () =>
                    {
                        // For a failed sensor, listeners first get a SetAutoBright failure with
                        // value 0, then, after 1500 ms, the real result tagged
                        // OpticalFailureBright.
                        if (sType == SetBrightType.OpticalFailureBright)
                        {
                            //光探头失真

                            //1.发送 一个 正常的亮度 然后 显示 光探头失效
                            this.NotifyOnSetBrightComplate(false, SetBrightType.SetAutoBright, (byte)0);
                            System.Threading.Thread.Sleep(1500);
                            //光探头失效 显示
                            this.NotifyOnSetBrightComplate(res, SetBrightType.OpticalFailureBright, endBrightValue);
                        }
                        else
                        {
                            this.NotifyOnSetBrightComplate(res, sType, endBrightValue);
                        }
                    });

            return res;
        }

        private void OutputLog(string message)
        {
            this.log.Debug(message);
        }




        private void NotifyOnReadBrightComplate(bool isSuccessed, byte brightValue)
        {
            this.OutputLog(string.Format("读取亮度 结果=={0} 亮度值== {1}", isSuccessed, brightValue));

            if (this.OnReadBrightComplate == null)
            {
                return;
            }

            ReadBrightEventArgs e = new ReadBrightEventArgs(this._address, isSuccessed, brightValue);
            this.OnReadBrightComplate(this, e);
        }

        /// <summary>
        /// Logs the message at error level, then raises OnException with this screen's address.
        /// </summary>
        private void NotifyOnException(string mesaage)
        {
            this.log.Error("异常" + mesaage);
            if (this.OnException != null)
            {
                this.OnException(this, new BrightException(this._address, mesaage));
            }
        }

        private void NotifyOnSetBrightComplate(bool isSuccessed, SetBrightType sType, byte brightValue)
        {

            // Logging comes before the subscriber check, so every result is logged even with no
            // handler attached.
            this.OutputLog(string.Format("{0} 结果=={1} 亮度值== {2} 类型 == {3}", sType, isSuccessed, brightValue, sType));

            if (this.OnSetBrightComplate == null)
            {
                return;
            }

            var args = new SetBrightEventArgs(this._address, isSuccessed, sType, brightValue);
            this.OnSetBrightComplate(this, args);
        }   
        #endregion
    }
}
