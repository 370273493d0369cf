/*
 * Backs the alarm threshold page, which shows one screen's temperature, fan speed and voltage
 * limits as thumb positions on three multi-thumb sliders. RefreshData reads the temperature scale
 * from the key-value store and the alarm model for the selected screen, then places those values
 * on the sliders. It runs at construction and again whenever the selected screen changes. Save and
 * SaveToAll work in the other direction: FillConfigAlarm copies the slider positions back into the
 * shared configAlarm object, which is then written for the current screen or for every screen.
 * When Fahrenheit is selected, the temperature goes through ToFahrenheit for display and back
 * through ToCentigrade on save; otherwise it passes through unchanged.
 */
using Monitor.BLL.Common;
using Monitor.View.Configure.UC_Config.Models;
using Monitor.View.Converter;
using Monitor.View.Converter.Config;
using Monitor.View.Core;
using Monitor.View.Dialog;
using Monitor.View.Models;
using Monitor.View.Slider;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Monitor.View.Utilities;

namespace Monitor.View.Configure.UC_Config
{
    public class UC_AlarmThresholdPageViewModel : ConfigViewModelBase
    {
        #region Fields

        /// <summary>
        /// Holds the alarm values of the screen currently shown. RefreshData replaces this object,
        /// FillConfigAlarm overwrites its fields before each save, and both save paths send this
        /// same instance.
        /// </summary>
        private ConfigAlarmModel configAlarm = new ConfigAlarmModel() { AlarmCfg = new AlarmConfig() };
        private KeyValueDBService keyValueDBService = new KeyValueDBService();

        /// <summary>
        /// The static brushes are looked up in the application resources once, when the type is
        /// first used, and every instance of this view model shares them.
        /// </summary>
        private static SolidColorBrush warningBrush = (SolidColorBrush)Application.Current.Resources["WarningBackground"];

        private static SolidColorBrush errorBrush = (SolidColorBrush)Application.Current.Resources["ErrorBackground"];

        private static SolidColorBrush normalBrush = (SolidColorBrush)Application.Current.Resources["NormalBackground"];

        /// <summary>
        /// Each brush list holds one more entry than its slider's initial thumb array: two brushes
        /// for the single temperature thumb, two for the single fan thumb, and four for the three
        /// voltage thumbs.
        /// </summary>
        private static List<SolidColorBrush> temperatureSliderBrush = new List<SolidColorBrush>() { normalBrush, warningBrush };
        /// <summary>
        /// The thumb starts at 60. If no screen is selected, RefreshData returns early and this
        /// default stays. SwitchScale later rewrites this slider's Min, Max and ThumbFirst in
        /// place.
        /// </summary>
        private MultiSliderViewModel _temperatureSlider = new MultiSliderViewModel(18, 235, -30, 120, 0, temperatureSliderBrush, new[] { 60d });

        private static List<SolidColorBrush> fanSliderBrush = new List<SolidColorBrush>() { warningBrush, normalBrush };
        private MultiSliderViewModel _fanSpeedSlider = new MultiSliderViewModel(18, 235, 0, 20000, 0, fanSliderBrush, new[] { 500d });

        private static List<SolidColorBrush> voltageSliderBrush = new List<SolidColorBrush>() { errorBrush, warningBrush, normalBrush, errorBrush };
        /// <summary>
        /// The voltage thumbs start at 3, 5 and 8. Loading fills them in the order LowFaultPower,
        /// HighAlarmPower, HighFaultPower, and saving reads them back as ThumbFirst, ThumbSecond,
        /// ThumbThird.
        /// </summary>
        private MultiSliderViewModel _voltageSlider = new MultiSliderViewModel(18, 235, 0, 12, 1, voltageSliderBrush, new[] { 3d, 5d, 8d });

        private bool _isTopText;
        private bool _isStatusBox;
        private bool _isVoice;
        private bool _isTemplateTwinkle;
        private ScaleEnum _scale;
        /// <summary>
        /// Only RefreshData takes this lock, so two refreshes can't interleave their scale switch
        /// and slider updates.
        /// </summary>
        private object _uiLockObj = new object();

        /// <summary>
        /// Shared options for the scale combo box; each entry pairs the unit symbol shown to the
        /// user with its ScaleEnum value.
        /// </summary>
        private static List<ComboOption> _scaleOptions = new List<ComboOption>
        {
            new ComboOption {Title = "℃" ,
                Value = ScaleEnum.Centigrade},
            new ComboOption {Title = "℉" ,
                Value = ScaleEnum.Fahrenheit}
        };
        #endregion

        #region Properties
        /// <summary>
        /// 顶部文本提示
        /// </summary>
        public bool IsTopText
        {
            get => _isTopText;
            set
            {
                SetProperty(ref _isTopText, value);
            }
        }

        /// <summary>
        /// 右下方状态栏提示
        /// </summary>
        public bool IsStatusBox
        {
            get => _isStatusBox;
            set
            {
                SetProperty(ref _isStatusBox, value);
            }
        }

        /// <summary>
        /// 语音提示
        /// </summary>
        public bool IsVoice
        {
            get => _isVoice;
            set
            {
                SetProperty(ref _isVoice, value);
            }
        }

        /// <summary>
        /// 模组异常闪烁
        /// </summary>
        public bool IsTemplateTwinkle
        {
            get => _isTemplateTwinkle;
            set
            {
                SetProperty(ref _isTemplateTwinkle, value);
            }
        }

        /// <summary>
        /// 温度滑块
        /// </summary>
        public MultiSliderViewModel TemperatureSlider
        {
            get => _temperatureSlider;
            set
            {
                SetProperty(ref _temperatureSlider, value);
            }
        }

        /// <summary>
        /// 风扇转速滑块
        /// </summary>
        public MultiSliderViewModel FanSpeedSlider
        {
            get => _fanSpeedSlider;
            set
            {
                SetProperty(ref _fanSpeedSlider, value);
            }
        }

        /// <summary>
        /// 电压滑块
        /// </summary>
        public MultiSliderViewModel VoltageSlider
        {
            get => _voltageSlider;
            set
            {
                SetProperty(ref _voltageSlider, value);
            }
        }

        /// <summary>
        /// 温标
        /// </summary>
        public ScaleEnum Scale
        {
            get => _scale;
            set
            {
                // This guard matters because SwitchScale converts the slider's current numbers.
                // Running it for an unchanged scale would convert values that are already
                // converted.
                if (_scale != value)
                {
                    // SwitchScale is called before _scale is updated, so the slider is still in
                    // the old scale when it is converted. For example, switching to Fahrenheit
                    // rewrites Min, Max and ThumbFirst through ToFahrenheit, and switching back
                    // uses ToCentigrade.
                    SwitchScale(value);
                    SetProperty(ref _scale, value);
                }
            }
        }

        public List<ComboOption> ScaleOptions => _scaleOptions;

        #endregion

        public UC_AlarmThresholdPageViewModel()
        {
            // Loads data at once; if no screen is selected, the sliders keep their constructor
            // defaults.
            RefreshData();
        }

        protected override bool SaveConfig(object obj)
        {
            // Returns true only when SaveConfigAlarm succeeded and the success message was shown.
            return Save();
        }

        protected override bool SaveAllConfig(object o)
        {
            return SaveToAll();
        }

        protected override void SelectedScreenChanged()
        {
            // Reloads the scale and alarm values for the newly selected screen. Unsaved slider
            // edits from the previous screen are discarded because configAlarm and the thumbs are
            // replaced.
            RefreshData();
        }

        private void RefreshData()
        {
            lock (_uiLockObj)
            {
                // With no selected screen there is no address to read, so nothing is loaded and
                // the scale is left as it is.
                if (ScreenSummaryViewModel.Screen == null)
                    return;
                // 刷新 温标
                try
                {
                    // Setting Scale goes through its setter, so a stored scale that differs from
                    // the current one first converts the temperature slider's range. This has to
                    // happen before UpdateThumbPoints below so the thumb lands in the matching
                    // range. If the read throws, the error is swallowed and the previous scale is
                    // kept.
                    Scale = keyValueDBService.Get<ScaleEnum>(TemperatureScaleHelper.TemperatureScaleKey);
                }
                catch (Exception)
                {
                }

                var converter = new AlarmConfigCoverter();
                // A null result from GetAlarmInfo is replaced with an empty model that has a
                // non-null AlarmCfg, so later reads and FillConfigAlarm always have an object to
                // work on.
                configAlarm = converter.GetAlarmInfo(ScreenSummaryViewModel.Screen.ScreenAddress) ?? new ConfigAlarmModel() { AlarmCfg = new AlarmConfig() };
                if (configAlarm != null)
                {
                    // The stored temperature goes through ToFahrenheit only when the page shows
                    // Fahrenheit, which matches the slider range set by the scale switch above.
                    TemperatureSlider.UpdateThumbPoints(new[] { Scale == ScaleEnum.Centigrade ? configAlarm.Temperature : configAlarm.Temperature.ToFahrenheit() });
                    FanSpeedSlider.UpdateThumbPoints(new[] { configAlarm.Fan });
                    VoltageSlider.UpdateThumbPoints(new[] { configAlarm.LowFaultPower, configAlarm.HighAlarmPower, configAlarm.HighFaultPower });
                }
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        private bool Save()
        {
            // The scale is saved before the alarm model and independently of it, so it stays saved
            // even when SaveConfigAlarm returns false.
            keyValueDBService.Save(TemperatureScaleHelper.TemperatureScaleKey, Scale);
            FillConfigAlarm();
            AlarmConfigCoverter converter = new AlarmConfigCoverter();
            // On failure the method returns false without a message; only success shows the
            // localized SaveSuccess text.
            if (converter.SaveConfigAlarm(configAlarm))
            {
                NovaMessageBox.Show(GetResource("SaveSuccess").ToString(), DialogTypeEnum.Default);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 保存到所有屏
        /// </summary>
        private bool SaveToAll()
        {
            keyValueDBService.Save(TemperatureScaleHelper.TemperatureScaleKey, Scale);
            FillConfigAlarm();
            AlarmConfigCoverter converter = new AlarmConfigCoverter();
            // Collects the address of every screen and sends the single configAlarm, filled from
            // the current sliders, to all of them.
            var screenAddressList = ScreenSummaryViewModel.Screens.Select(item => item.ScreenAddress).ToList();

            if (converter.SaveConfigAlarm(configAlarm, screenAddressList))
            {
                NovaMessageBox.Show(GetResource("SaveSuccess").ToString(), DialogTypeEnum.Default);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 填充配置对象
        /// </summary>
        private void FillConfigAlarm()
        {
            // Reverses the display conversion done in RefreshData: when Fahrenheit is selected,
            // the thumb value goes through ToCentigrade before it is stored.
            configAlarm.Temperature = Scale == ScaleEnum.Centigrade ? TemperatureSlider.ThumbFirst : TemperatureSlider.ThumbFirst.ToCentigrade();
            // Convert.ToInt32 rounds to the nearest integer and sends ties to the even one, so
            // 500.5 becomes 500 and 501.5 becomes 502.
            configAlarm.Fan = Convert.ToInt32(FanSpeedSlider.ThumbFirst);
            // The first voltage thumb fills both LowFaultPower and LowAlarmPower; the second
            // becomes HighAlarmPower and the third HighFaultPower.
            configAlarm.LowFaultPower = VoltageSlider.ThumbFirst;
            configAlarm.HighFaultPower = VoltageSlider.ThumbThird;
            configAlarm.LowAlarmPower = VoltageSlider.ThumbFirst;
            configAlarm.HighAlarmPower = VoltageSlider.ThumbSecond;
            // Stamps the config with the local time of this save.
            configAlarm.AlarmCfg.Time = DateTime.Now;
        }

        /// <summary>
        /// Switch Scale
        /// </summary>
        /// <param name="value"></param>
        private void SwitchScale(ScaleEnum value)
        {
            // Any value other than Centigrade or Fahrenheit leaves the slider untouched.
            if (value == ScaleEnum.Centigrade)
            {
                SwitchToCentigrade();
            }
            else if (value == ScaleEnum.Fahrenheit)
            {
                SwitchToFahrenheit();
            }
        }

        /// <summary>
        /// 切换至华氏度
        /// </summary>
        private void SwitchToFahrenheit()
        {
            TemperatureSlider.Min = TemperatureSlider.Min.ToFahrenheit();
            TemperatureSlider.Max = TemperatureSlider.Max.ToFahrenheit();
            TemperatureSlider.ThumbFirst = TemperatureSlider.ThumbFirst.ToFahrenheit();
        }

        /// <summary>
        /// 切换至摄氏度
        /// </summary>
        private void SwitchToCentigrade()
        {
            TemperatureSlider.Min = TemperatureSlider.Min.ToCentigrade();
            TemperatureSlider.Max = TemperatureSlider.Max.ToCentigrade();
            TemperatureSlider.ThumbFirst = TemperatureSlider.ThumbFirst.ToCentigrade();
        }
    }

    /// <summary>
    /// Title and value pair bound by the scale selector.
    /// </summary>
    public class ComboOption
    {
        public string Title { get; set; }
        public ScaleEnum Value { get; set; }
    }
}
