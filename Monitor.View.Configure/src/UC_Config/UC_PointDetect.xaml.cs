/*
 * Backs the spot-check settings page for the selected screen. It loads that screen's spot-check
 * configuration from ISpotCheckConfigFileService into four threshold-type flags, a gain checkbox
 * and three colour sliders, and writes them back as a SpotCheckConfigModel. The constructor
 * resolves the service before the first RefreshData, and each change of selected screen reloads
 * the fields. SaveConfig maps the flags back to a single threshold type and shows a message on
 * success. Saving to all screens is not supported here and reports failure.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Monitor.BLL.SpotCheckConfigFileService;
using Monitor.View.Configure.UC_Config.Models;
using Monitor.View.Dialog;
using Monitor.View.Slider;

namespace Monitor.View.Configure.UC_Config
{
    /// <summary>
    /// 点检页面viewmodel
    /// </summary>
    public class UC_PointDetectPageViewModel : ConfigViewModelBase
    {

        /// <summary>
        /// These brushes are read from the application resources once, when the type is first used,
        /// so the keys must be present by then; every instance shares them.
        /// </summary>
        private static SolidColorBrush redBrush = (SolidColorBrush)Application.Current.Resources["RedBrush"];
        private static SolidColorBrush greenBrush = (SolidColorBrush)Application.Current.Resources["GreenBrush"];
        private static SolidColorBrush blueBrush = (SolidColorBrush)Application.Current.Resources["BlueBrush"];

        /// <summary>
        /// Each slider gets a two-entry list that holds the same brush twice.
        /// </summary>
        private static List<SolidColorBrush> redSliderColors = new List<SolidColorBrush>() { redBrush, redBrush };
        private static List<SolidColorBrush> greenSliderColors = new List<SolidColorBrush>() { greenBrush, greenBrush };
        private static List<SolidColorBrush> blueSliderColors = new List<SolidColorBrush>() { blueBrush, blueBrush };

        /// <summary>
        /// Assigned in the constructor; RefreshData and Save both read through it.
        /// </summary>
        private ISpotCheckConfigFileService spotCheckConfigFileService;

        #region FrondEnd

        private string _detectType;
        public string DetectType
        {
            get { return _detectType; }
            set { SetProperty(ref _detectType, value); }
        }
        /// <summary>
        /// The four IsChecked flags mirror the four VoltageThresholdType values. RefreshData sets
        /// exactly the one that matches the stored type, and Save turns the flags back into a type.
        /// </summary>
        private bool _isCheckedOne = false;
        public bool IsCheckedOne
        {
            get { return _isCheckedOne; }
            set { SetProperty(ref _isCheckedOne, value); }
        }
        private bool _isCheckedTwo = false;
        public bool IsCheckedTwo
        {
            get { return _isCheckedTwo; }
            set { SetProperty(ref _isCheckedTwo, value); }
        }
        private bool _isCheckedThree = false;

        public bool IsCheckedThree
        {
            get { return _isCheckedThree; }
            set { SetProperty(ref _isCheckedThree, value); }
        }
        private bool _isCheckedFour = true;

        public bool IsCheckedFour
        {
            get { return _isCheckedFour; }
            set { SetProperty(ref _isCheckedFour, value); }
        }
        /// <summary>
        /// When true, the three slider positions are saved as per-colour gains and restored from
        /// the stored configuration.
        /// </summary>
        private bool _boxIsChecked = false;

        public bool BoxIsChecked
        {
            get { return _boxIsChecked; }
            set { SetProperty(ref _boxIsChecked, value); }
        }


        private MultiSliderViewModel _redSlider = new MultiSliderViewModel(18, 235, 0, 100, 0, redSliderColors, new double[] { 60 });
        public MultiSliderViewModel RedSlider
        {
            get { return _redSlider; }
            set { SetProperty(ref _redSlider, value); }
        }
        private MultiSliderViewModel _greenlider = new MultiSliderViewModel(18, 235, 0, 100, 0, greenSliderColors, new double[] { 60 });
    
        public MultiSliderViewModel GreenSlider
        {
            get { return _greenlider; }
            set { SetProperty(ref _greenlider, value); }
        }
        private MultiSliderViewModel _bluelider = new MultiSliderViewModel(18, 235, 0, 100, 0, blueSliderColors, new double[] { 60 });
        
        public MultiSliderViewModel BlueSlider
        {
            get { return _bluelider; }
            set { SetProperty(ref _bluelider, value); }
        }
        #endregion


        public UC_PointDetectPageViewModel()
        {
            // The service must be assigned before RefreshData runs, because RefreshData reads the
            // configuration through it.
            spotCheckConfigFileService = GetService<ISpotCheckConfigFileService>();
            RefreshData();
        }

        protected override bool SaveConfig(object o)
        {
            return Save(o);
        }
        /// <summary>
        /// Applying to all screens is not offered on this page, so the request always reports
        /// failure.
        /// </summary>
        protected override bool SaveAllConfig(object o)
        {
            return false;
        }

        protected override void SelectedScreenChanged()
        {
            RefreshData();
        }

        private bool Save(object obj)
        {
            // The threshold type comes from the first true flag among One, Two and Three; if none
            // of them is set, the result is ByTrim whatever IsCheckedFour holds. For example, One
            // false, Two true and Three true gives ByFixedValue.
            SpotCheckConfigModel model = new SpotCheckConfigModel
            {
                VoltageThresholdType = this.IsCheckedOne ? VoltageThresholdType.ByPixel :
                                       (this.IsCheckedTwo ? VoltageThresholdType.ByFixedValue : (this.IsCheckedThree ? VoltageThresholdType.ByAutoGain : (VoltageThresholdType.ByTrim))),
                IsUseCurrentGain = this.BoxIsChecked,
            };

            // Without current gain the gain fields stay unset on the model; with it, each slider's
            // first thumb becomes that colour's gain.
            if (this.BoxIsChecked == true)
            {
                model.BlueGain = (byte)(BlueSlider.ThumbFirst);
                model.RedGain = (byte)(RedSlider.ThumbFirst);
                model.GreenGain = (byte)(GreenSlider.ThumbFirst);
            }


            // No chosen screen or a failed write returns false without showing a message.
            if (ScreenSummaryViewModel?.Screen?.ScreenAddress == null ||
                !spotCheckConfigFileService.SaveSpotCheckConfig(ScreenSummaryViewModel.Screen.ScreenAddress, model))
                return false;

            // The message appears only after the service reports a successful write.
            NovaMessageBox.Show(GetResource("SaveSuccess"));
            return true;

        }

        private void RefreshData()
        {
            // When no screen is selected, a null address is passed to the service.
            var model = spotCheckConfigFileService.GetSpotCheckConfig(ScreenSummaryViewModel.Screen?.ScreenAddress);
            // The detect-type enum yields a resource key, and that key is then looked up for the
            // displayed text.
            this.DetectType = GetResource(model.DetectType.GetResource());
            this.IsCheckedOne = model.VoltageThresholdType == VoltageThresholdType.ByPixel;
            this.IsCheckedTwo = model.VoltageThresholdType == VoltageThresholdType.ByFixedValue;
            this.IsCheckedThree = model.VoltageThresholdType == VoltageThresholdType.ByAutoGain;
            this.IsCheckedFour = model.VoltageThresholdType == VoltageThresholdType.ByTrim;
            this.BoxIsChecked = model.IsUseCurrentGain;
            // The nullable gains are dereferenced only when the stored config uses current gain.
            // Otherwise the sliders keep whatever values they already held, for example those from
            // the previously selected screen.
            if (model.IsUseCurrentGain)
            {
                this.RedSlider.ThumbFirst = model.RedGain.Value;
                this.GreenSlider.ThumbFirst = model.GreenGain.Value;
                this.BlueSlider.ThumbFirst = model.BlueGain.Value;
            }
        }

    }
}
