/*
 * Base view model for configuration pages that share a screen summary and save commands. The
 * constructor builds the summary view model and routes its selection-change event through the
 * dispatcher to the subclass's SelectedScreenChanged. The save commands call the subclass's
 * SaveConfig or SaveAllConfig and raise OnSaved only when that call returns true.
 */
using Monitor.BLL.Service;
using Monitor.View.Core;
using System;
using System.Windows.Input;

namespace Monitor.View.Configure.UC_Config.Models
{
    public abstract class ConfigViewModelBase : ViewModelBase
    {
        private UC_ScreenSummaryViewModel _screenSummaryViewModel;
        private ICommand _saveCommand;
        private ICommand _saveAllCommand;

        public event EventHandler OnSaved;

        public UC_ScreenSummaryViewModel ScreenSummaryViewModel { get => _screenSummaryViewModel; set => SetProperty(ref _screenSummaryViewModel, value); }

        private object _screenLockObj = new object();

        public ConfigViewModelBase()
        {
            _screenSummaryViewModel = new UC_ScreenSummaryViewModel();
            // Subscribing here means each subclass is told about screen switches without wiring
            // the event itself.
            _screenSummaryViewModel.SelectChangeEvent += DispacherScreenChanged;
        }
        /// <summary>
        /// 当前屏幕切换的时候调用
        /// </summary>
        protected abstract void SelectedScreenChanged();

        /// <summary>
        /// 保存当前配置事件
        /// </summary>
        /// <param name="o"></param>
        /// <returns>如果保存成功返回true</returns>
        protected abstract bool SaveConfig(object o);
        protected abstract bool SaveAllConfig(object o);

        public ICommand SaveCommand
        {
            get
            {
                // The command is created on first access and then reused, so bindings see one
                // command instance.
                if (_saveCommand == null)
                {
                    _saveCommand = new RelayCommand<object>(Save, (arg) => true);
                }
                return _saveCommand;
            }
        }

        public ICommand SaveAllCommand
        {
            get
            {
                if (_saveAllCommand == null)
                {
                    _saveAllCommand = new RelayCommand<object>(SaveAll, (arg) => true);
                }
                return _saveAllCommand;
            }
        }

        public void SystemScreenChanged()
        {
            // The lock lets only one caller at a time forward the change to the summary view
            // model.
            lock (_screenLockObj)
            {
                ScreenSummaryViewModel.SystemScreenChanged();
            }
        }

        private void Save(object o)
        {
            if (SaveConfig(o) && OnSaved != null)
            {
                // The event is raised with null arguments, so handlers should not read them.
                OnSaved(this, null);
            }
        }
        private void SaveAll(object o)
        {
            if (SaveAllConfig(o) && OnSaved != null)
            {
                OnSaved(this, null);
            }
        }
        private void DispacherScreenChanged()
        {
            // Invoke blocks the raising thread until the subclass handler finishes on the
            // dispatcher's thread.
            Dispatcher.Invoke(() =>
            {
                SelectedScreenChanged();
            });
        }
    }
}
