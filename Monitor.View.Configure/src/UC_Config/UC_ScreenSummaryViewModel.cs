/*
 * Holds the list of screens and the selected one, and raises SelectChangeEvent when the selection
 * changes. The constructor loads screens through ScreenInfoConverter and selects the first.
 * SystemScreenChanged reloads them and keeps the current selection if it is still listed.
 */
using static Monitor.BLL.Common.MonitorReadTypeConfig;
using System.Collections.Generic;
using System.Linq;
using Monitor.View.Converter;
using Monitor.View.Core;
using Monitor.View.Models;

namespace Monitor.View.Configure.UC_Config
{
    /// <summary>
    /// 屏幕配置主页面viewmodel
    /// </summary>
    public class UC_ScreenSummaryViewModel: ViewModelBase
    {
        #region Property
        /// <summary>
        /// 屏幕列表
        /// </summary>
        private List<ScreenInfo> _screens;
        public List<ScreenInfo> Screens
        {
            get => _screens;
            set => SetProperty(ref _screens, value);
        }

        /// <summary>
        /// 当前选择的屏幕
        /// </summary>
        private ScreenInfo _screen;

        public ScreenInfo Screen
        {
            get => _screen;
            set
            {
                // Skips values that are equal by Equals. When nothing is selected yet, the event
                // is raised even if the new value is also null.
                if (_screen == null || !_screen.Equals(value))
                {
                    SetProperty(ref _screen, value);
                    SelectChangeEvent?.Invoke();
                }

            }
        }

        public delegate void SelectChangeHandle();
        public event SelectChangeHandle SelectChangeEvent;
        #endregion

        #region Contructor
        public UC_ScreenSummaryViewModel()
        {
            // A null result becomes an empty list, so SelectFirstScreen then sets Screen to null.
            Screens = screenInfoConverter.GetAllScreenInfo();
            if (Screens == null)
            {
                Screens = new List<ScreenInfo>();
            }
            SelectFirstScreen();
        }
        #endregion

        private ScreenInfoConverter screenInfoConverter = new ScreenInfoConverter();

        internal void SystemScreenChanged()
        {
            List<ScreenInfo> sreenInfoList = screenInfoConverter.GetAllScreenInfo();
            if (sreenInfoList == null)
            {
                sreenInfoList = new List<ScreenInfo>();
            }
            // An empty reload returns early and keeps the old Screens and Screen.
            if (sreenInfoList.Count() == 0)
                return;
            // Contains compares with Equals. A selection that is no longer listed moves to the
            // first new screen before Screens is replaced.
            if (!sreenInfoList.Contains(this.Screen))
            {
                this.Screen = sreenInfoList?.FirstOrDefault();
            }
            Screens = sreenInfoList;
        }
        private void SelectFirstScreen()
        {
            if (Screens?.Count > 0)
            {
                Screen = Screens[0];
            }
            else
            {
                this.Screen = null;
            }
        }
    }
}
