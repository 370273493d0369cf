/*
 * ConfigureWindowViewModel drives the configuration window's page navigation. It maps each
 * ConfigurePageType to a pack URI of a page's XAML and exposes the current one as
 * ConfigControlUrl. This starts at the refresh page and is changed through SwitchPageCommand.
 * Assigning the hosted page to FrameContent moves the save subscription to that page's
 * ConfigViewModelBase, so that a save closes the window. The screen-read-complete event of the
 * database service is forwarded to the current page view model as SystemScreenChanged.
 */
using Monitor.BLL.Service.MonitorDB;
using Monitor.View.Configure.UC_Config.Models;
using Monitor.View.Converter;
using Monitor.View.Core;
using Monitor.View.Dialog;

using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;

namespace Monitor.View.Configure
{
    public class ConfigureWindowViewModel : ViewModelBase
    {
        IMonitorDBManagerService monitorDBManagerService;
        ScreenInfoConverter screenInfoConverter = new ScreenInfoConverter();
        Dictionary<ConfigurePageType, Uri> pageUrls = new Dictionary<ConfigurePageType, Uri>();

        #region Public Method

        public ConfigureWindowViewModel()
        {
            monitorDBManagerService = GetService<IMonitorDBManagerService>();
            // Removing the handler before adding it ensures that this instance's handler is never
            // attached twice.
            monitorDBManagerService.OnSystemScreenReadComplate -= SystemScreenChangeComplete;
            monitorDBManagerService.OnSystemScreenReadComplate += SystemScreenChangeComplete;

            // The URIs use the relative "/assembly;component/path" form for resources in the
            // Monitor.View.Configure assembly. Add throws on a duplicate key. Any page type not
            // registered here makes SwitchPage's lookup throw KeyNotFoundException.
            pageUrls.Add(ConfigurePageType.RefreshPage, new Uri("/Monitor.View.Configure;component/UC_Config/UC_RefreshConfigPage.xaml", UriKind.Relative));
            pageUrls.Add(ConfigurePageType.HardwarePage, new Uri("/Monitor.View.Configure;component/UC_Config/UC_HardwarePage.xaml", UriKind.Relative));
            pageUrls.Add(ConfigurePageType.AlarmThresholdPage, new Uri("/Monitor.View.Configure;component/UC_Config/UC_AlarmThresholdPage.xaml", UriKind.Relative));
            pageUrls.Add(ConfigurePageType.StrategyPage, new Uri("/Monitor.View.Configure;component/UC_Config/UC_StrategyPage.xaml", UriKind.Relative));
            pageUrls.Add(ConfigurePageType.PointDetectPage, new Uri("/Monitor.View.Configure;component/UC_Config/UC_PointDetectPage.xaml", UriKind.Relative));
            pageUrls.Add(ConfigurePageType.ICareSetting, new Uri("/Monitor.View.Configure;component/UC_Config/UC_IcareSetting.xaml", UriKind.Relative));
            ConfigControlUrl = pageUrls[ConfigurePageType.RefreshPage].ToString();
        }

        #endregion

        #region Property Setter Getter

        string _configControlUrl;
        public string ConfigControlUrl
        {
            get { return _configControlUrl; }
            set { SetProperty(ref _configControlUrl, value); }
        }

        object _frameContent;
        public object FrameContent
        {
            get { return _frameContent; }
            // The new content is a UserControl page; the iCare page's view model is no
            // ConfigViewModelBase and has no save event.
            set
            {
                SetProperty(ref _frameContent, value);
                // The old page's handler must be detached before the next line overwrites
                // _currentViewModel, or the reference to the old page would be lost.
                if (_currentViewModel != null)
                {
                    _currentViewModel.OnSaved -= CurrentViewModel_OnSaved;
                }
                _currentViewModel = ((UserControl)value).DataContext as ConfigViewModelBase;
                // When the page saves, the window that hosts it closes; only the current page's
                // view model holds the handler.
                if (_currentViewModel != null)
                {
                    _currentViewModel.OnSaved += CurrentViewModel_OnSaved;
                }
            }
        }

        void CurrentViewModel_OnSaved(object sender, EventArgs e)
        {
            // GetWindow walks up from the hosted page to the window that contains it, so a save
            // closes whichever window shows this content.
            System.Windows.Window.GetWindow((UserControl)_frameContent).Close();
        }

        ConfigViewModelBase _currentViewModel;
        ICommand _switchPageCommand;
        public ICommand SwitchPageCommand
        {
            get
            {
                if (_switchPageCommand == null)
                {
                    // The command is created once, on first read, and can always execute.
                    _switchPageCommand = new RelayCommand<object>(SwitchPage, (arg) => true);
                }
                return _switchPageCommand;
            }
        }

        #endregion

        #region Private Method

        void SwitchPage(object obj)
        {
            // The argument is unboxed as a ConfigurePageType, and anything else throws
            // InvalidCastException. For example, StrategyPage sets ConfigControlUrl to the
            // UC_StrategyPage.xaml URI string.
            var configurePageType = (ConfigurePageType)obj;
            ConfigControlUrl = pageUrls[configurePageType].ToString();
        }

        void SystemScreenChangeComplete(object sender, MonitorDBScreenReadComplateEventArgs e)
        {
            // Pages whose view model is not a ConfigViewModelBase leave _currentViewModel null, so
            // they receive no notice of screen changes.
            if (_currentViewModel != null && _currentViewModel != null)
            {
                _currentViewModel.SystemScreenChanged();
            }
        }

        #endregion
    }
}
