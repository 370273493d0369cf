/*
 * Backs the strategy page, where the monitoring rules of the selected screen are listed, added,
 * edited, deleted and saved. RefreshData turns the strategies stored through StrategyConverter
 * into StrategyViewModel rows. The command handlers then work only on that in-memory list: Add
 * refuses, and Edit first commits, any other row still in edit mode, and IsValidation checks a row
 * before it leaves edit mode. Save converts the rows back into StrategyModel objects and writes
 * them to the selected screen or to every screen, or it deletes the stored strategies when the
 * list is empty. Nothing reaches storage until SaveConfig or SaveAllConfig runs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Monitor.BLL.Common;
using Monitor.BLL.Service.MonitorDB;
using Monitor.View.Configure.UC_Config.Models;
using Monitor.View.Configure.UC_Config.Power;
using Monitor.View.Converter.Config;
using Monitor.View.Core;
using Monitor.View.Dialog;
using Monitor.View.Models;
using Monitor.View.Models.Configure;
using StrategyModel = Monitor.View.Models.Configure.StrategyModel;

namespace Monitor.View.Configure.UC_Config
{
    /// <summary>
    /// 策略页面viewmodel
    /// </summary>
    public class UC_StrategyPageViewModel : ConfigViewModelBase
    {
        private ICommand _addClick;
        private ICommand _delClick;
        private ICommand _editClick;
        private ICommand _saveClick;
        private ICommand _clearClick;
        private ICommand _powerClick;
        /// <summary>
        /// Serialises RefreshData, so that two reloads can't interleave their clear-and-fill of
        /// StrategyViewModels.
        /// </summary>
        private object _uiLockObj = new object();
        /// <summary>
        /// The service is looked up again on every access rather than cached.
        /// </summary>
        private IMonitorDBManagerService MonitorDBManagerService => GetService<IMonitorDBManagerService>();             
        public ObservableCollection<StrategyViewModel> StrategyViewModels
        {
            get => _strategyViewModels;
            set => SetProperty(ref _strategyViewModels, value);
        }

        /// <summary>
        /// Minimum distance required between a temperature rule's lower and upper limit, and also
        /// between the ranges of two temperature rules.
        /// </summary>
        private readonly int GapOfTemprature = 5;

        /// <summary>
        /// Source of the stored strategies in RefreshData and the target of Save and ClearStategy.
        /// </summary>
        private StrategyConverter strategyConvert = new StrategyConverter();
        private ObservableCollection<StrategyViewModel> _strategyViewModels = new ObservableCollection<StrategyViewModel>();

        public UC_StrategyPageViewModel()
        {
            RefreshData();
        }

        public ICommand AddClick
        {
            get
            {
                // Each command is created on first read and is always enabled. The Del, Edit, Save
                // and Power handlers expect the row's StrategyViewModel as their parameter.
                return this._addClick ?? (_addClick = new RelayCommand<object>(OnAddClick, arg => true));
            }
        }

        public ICommand DelClick
        {
            get
            {
                return this._delClick ?? (_delClick = new RelayCommand<object>(OnDelClick, arg => true));
            }
        }

        public ICommand EditClick
        {
            get
            {
                return this._editClick ?? (_editClick = new RelayCommand<object>(OnEditClick, arg => true));
            }
        }

        public ICommand SaveClick
        {
            get
            {
                return this._saveClick ?? (_saveClick = new RelayCommand<object>(OnSaveClick, arg => true));
            }
        }
        public ICommand ClearClick
        {
            get
            {
                return this._clearClick ?? (_clearClick = new RelayCommand<object>(OnClearClick, arg => true));
            }
        }

        public ICommand PowerClick
        {
            get
            {
                return this._powerClick ?? (_powerClick = new RelayCommand<object>(OnPowerClick, arg => true));
            }
        }

        protected override void SelectedScreenChanged()
        {
            RefreshData();
        }

        protected override bool SaveConfig(object o)
        {
           return Save(false);
        }
        protected override bool SaveAllConfig(object o)
        {
            return Save(true);
        }

        /// <summary>
        /// Rebuilds the rows from storage, which throws away any unsaved additions, deletions or
        /// edits.
        /// </summary>
        private void RefreshData()
        {
            lock (_uiLockObj)
            {
                // With no selected screen, the current rows are left untouched.
                if (ScreenSummaryViewModel.Screen == null)
                    return;
                StrategyViewModels.Clear();
                foreach (var item in strategyConvert.GetStrategyModel(ScreenSummaryViewModel.Screen.ScreenAddress))
                {
                    StrategyViewModel temp = new StrategyViewModel();
                    temp.MonitorStrategyType = item.monitorStrategyType;
                    temp.ScreenBright = item.ScreenBrightPercent;
                    temp.MinRuleCount = item.MinRuleCount;
                    temp.MaxRuleCount = item.MaxRuleCount;
                    temp.FunInfo = item.FunPowerInfoList;
                    // Loaded rows start outside edit mode.
                    temp.IsNotEdit = true;
                    StrategyViewModels.Add(temp);
                }
            }
        }

        /// <summary>
        /// Returns true after an empty list has been handed to ClearStategy, or after a successful
        /// write. Returns false while a row is in edit mode or when the write fails or no screen is
        /// selected.
        /// </summary>
        private bool Save(bool isAllScreen)
        {
            // An empty list means every rule was removed, so the stored strategies are deleted
            // instead; true is returned even if the delete fails.
            if (StrategyViewModels.Count == 0)
            {
                ClearStategy(isAllScreen);
                return true;
            }
                

            // Saving is refused while any row is still open, because that row's values haven't
            // been accepted by IsValidation.
            if (StrategyViewModels.ToList().Exists(c => c.IsEdit))
            {
                NovaMessageBox.Show(ViewModelBase.GetResource("ItemIsEdit").ToString(), DialogTypeEnum.ShowOk);
                return false;
            }
               

            List<StrategyModel> lstModel = new List<StrategyModel>();
            foreach (var item in StrategyViewModels)
            {
                StrategyModel model = new StrategyModel();
                model.monitorStrategyType = item.MonitorStrategyType;
                // Temperature rules carry both limits; humidity, smoke and backup power rules carry
                // only the lower limit, so their MaxRuleCount and MaxRuleEnable keep the model defaults.
                switch (item.MonitorStrategyType)
                {
                    case StrategyRuleType.TEMP:
                    case StrategyRuleType.TEMPMAX:
                    case StrategyRuleType.TemperatureStrategyIncrease:
                    case StrategyRuleType.TemperatureStrategyDescrease:
                        model.MinRuleCount = item.MinRuleCount;
                        model.MaxRuleCount = item.MaxRuleCount;
                        model.ScreenBrightPercent = item.ScreenBright;
                        model.MinRuleEnable = true;
                        model.MaxRuleEnable = true;
                        model.BrightEnable = true;
                        break;
                    case StrategyRuleType.SMOKE:
                    case StrategyRuleType.POWER:
                    case StrategyRuleType.WetnessStrategyIncrease:
                    case StrategyRuleType.WetnessStrategyDecrease:
                        model.MinRuleCount = item.MinRuleCount;
                        model.ScreenBrightPercent = item.ScreenBright;
                        model.MinRuleEnable = true;
                        model.BrightEnable = true;
                        break;
                    default:
                        break;
                }

                model.FunPowerInfoList = item.FunInfo;
                // Power switching is enabled only when the row carries at least one function
                // entry.
                if (model.FunPowerInfoList != null && model.FunPowerInfoList.Count > 0)
                   model.PowerEnable = true;
                lstModel.Add(model);
            }

          
            // All-screens mode writes the same rule list to every address in Screens. In either
            // mode a failed write returns false without a message.
            if (isAllScreen)
            {
                if (strategyConvert.SaveStrategyModel(lstModel, GetAllScreen()))
                {
                    NovaMessageBox.Show(ViewModelBase.GetResource("SaveSuccess"), DialogTypeEnum.ShowOk);
                    return true;
                }                
            }
            else
            {
                if (ScreenSummaryViewModel?.Screen?.ScreenAddress != null &&
                    strategyConvert.SaveStrategyModel(lstModel, ScreenSummaryViewModel.Screen.ScreenAddress))
                {
                    NovaMessageBox.Show(ViewModelBase.GetResource("SaveSuccess"), DialogTypeEnum.ShowOk);
                    return true;
                }               
            }
            return false;

        }

        /// <summary>
        /// The success message appears only when the delete call reports success; a failed delete
        /// shows nothing.
        /// </summary>
        private void ClearStategy(bool isAllScreen)
        {
            if (isAllScreen)
            {
                if (strategyConvert.DeleteStrategy(GetAllScreen()))
                    NovaMessageBox.Show(ViewModelBase.GetResource("SaveSuccess").ToString(), DialogTypeEnum.ShowOk);          
            }
            else
            {
                if (ScreenSummaryViewModel?.Screen?.ScreenAddress != null)
                {
                    if (strategyConvert.DeleteStrategy(ScreenSummaryViewModel.Screen.ScreenAddress))
                     NovaMessageBox.Show(ViewModelBase.GetResource("SaveSuccess").ToString(), DialogTypeEnum.ShowOk);
                }
                   
            }
        }
        private List<ScreenAddress> GetAllScreen()
        {
            // Collects the address of every screen in Screens.
            return ScreenSummaryViewModel.Screens.Select(item => item.ScreenAddress).ToList();
        }

        private void OnAddClick(object obj)
        {
            // Adding is blocked while another row is open. A new row starts in edit mode as a
            // rising-temperature rule with brightness 0.
            if (StrategyViewModels.ToList().Exists(r => r.IsEdit))
            {
                NovaMessageBox.Show(ViewModelBase.GetResource("ItemIsEdit").ToString(), DialogTypeEnum.ShowOk);
                return;
            }
               
            //init item when add

            StrategyViewModels.Add(new StrategyViewModel
            {
                IsEdit = true,
                MonitorStrategyType = StrategyRuleType.TemperatureStrategyIncrease,
                ScreenBright = 0
            });
        }

        private void OnDelClick(object obj)
        {
            // The row is removed only from the in-memory list; storage changes on the next save.
            if (NovaMessageBox.Confirm(ViewModelBase.GetResource("ConfirmToDelete")))
                StrategyViewModels.Remove(obj as StrategyViewModel);
        }

        private void OnEditClick(object obj)
        {
            // Before the clicked row opens, a row already in edit mode must pass validation and is
            // then closed through OnSaveClick. If it fails, a message is shown and the clicked row
            // stays closed.
            var operationMode = StrategyViewModels?.FirstOrDefault(r => r.IsEdit);      
            if (operationMode != null)
            {
                if (!IsValidation(operationMode).result)
                {
                    NovaMessageBox.Show(ViewModelBase.GetResource("PleaseCompleteEditialItem").ToString(), DialogTypeEnum.ShowOk);
                    return;
                }
                OnSaveClick(operationMode);
            }

            (obj as StrategyViewModel).IsEdit = true;
        }

        private void OnSaveClick(object obj)
        {
            // An invalid row stays in edit mode, and the specific validation message is shown.
            var operationMode = obj as StrategyViewModel;
            (bool result, string message) = IsValidation(operationMode);
            if (!result)
            {
                NovaMessageBox.Show(message, DialogTypeEnum.ShowOk);
                return;
            }
               
            operationMode.IsEdit = false;
        }
        private void OnClearClick(object obj)
        {
            // This clears only the in-memory list; a later save of the empty list deletes the
            // stored strategies.
            if (NovaMessageBox.Confirm(ViewModelBase.GetResource("DeleteConfirm")))
                StrategyViewModels.Clear();
        }
        private void OnPowerClick(object obj)
        {
            StrategyViewModel operationMode = obj as StrategyViewModel;
            // A row that already has function entries reopens the power dialog with them.
            // Otherwise the dialog is filled from the selected screen's functions in the database.
            if (operationMode.FunInfo != null && operationMode.FunInfo.Count > 0)
            {
                PowerManage powerManage = new PowerManage();
                var model = powerManage.DataContext as PowerManageViewMode;
                model.FunPowerInfoList = operationMode.FunInfo;
                if (powerManage.ShowDialog() == true)
                {
                    // On OK, each dialog entry is copied field by field into a fresh
                    // FunPowerInfoModel in a new list. On cancel, FunInfo is left as it was.
                    operationMode.FunInfo = new List<FunPowerInfoModel>();
                    for (int i = 0; i < model.FunPowerInfoList.Count; i++)
                    {
                        FunPowerInfoModel funPowerInfo = new FunPowerInfoModel();
                        funPowerInfo.FunPowerName = model.FunPowerInfoList[i].FunPowerName;
                        funPowerInfo.Loction = model.FunPowerInfoList[i].Loction;
                        funPowerInfo.PowerIndex = model.FunPowerInfoList[i].PowerIndex;
                        funPowerInfo.FunPowerState = model.FunPowerInfoList[i].FunPowerState;
                        operationMode.FunInfo.Add(funPowerInfo);
                    }
                }
            }
            else
            {
                var fun = MonitorDBManagerService.GetSystemScreenFunction(ScreenSummaryViewModel?.Screen?.ScreenAddress);
                if (fun != null && fun.Count > 0)
                {
                    PowerManage powerManage = new PowerManage();
                    var model = powerManage.DataContext as PowerManageViewMode;
                    model.UpdatePowerList(fun);
                    if (powerManage.ShowDialog() == true)
                    {
                        operationMode.FunInfo = new List<FunPowerInfoModel>();
                        for (int i = 0; i < model.FunPowerInfoList.Count; i++)
                        {
                            FunPowerInfoModel funPowerInfo = new FunPowerInfoModel();
                            funPowerInfo.FunPowerName = model.FunPowerInfoList[i].FunPowerName;
                            funPowerInfo.Loction = model.FunPowerInfoList[i].Loction;
                            funPowerInfo.PowerIndex = model.FunPowerInfoList[i].PowerIndex;
                            funPowerInfo.FunPowerState = model.FunPowerInfoList[i].FunPowerState;
                            operationMode.FunInfo.Add(funPowerInfo);
                        }
                    }
                }
                else
                {
                    // Shown when the selected screen has no functions to switch.
                    NovaMessageBox.Show(Application.Current.Resources["NoFunctionCard"].ToString(), DialogTypeEnum.ShowOk);
                }

            }
        }

        /// <summary>
        /// Returns true with an empty message when the row is acceptable. Otherwise it returns
        /// false with a localised message for the first rule that fails.
        /// </summary>
        private (bool result, string message) IsValidation(StrategyViewModel operationMode)
        {
            #region data validation
            // Temperature rules must keep their limits within 0..100, with the upper limit at
            // least GapOfTemprature above the lower. For example, 20/24 fails and 20/25 passes.
            if (operationMode.MonitorStrategyType == StrategyRuleType.TemperatureStrategyIncrease ||
                operationMode.MonitorStrategyType == StrategyRuleType.TemperatureStrategyDescrease)
            {
                if (operationMode.MinRuleCount < 0 || operationMode.MaxRuleCount > 100)
                    return (false, ViewModelBase.GetResource("ShouldBetween0to100"));
                if (operationMode.MaxRuleCount < operationMode.MinRuleCount + GapOfTemprature)
                    return (false, string.Format(ViewModelBase.GetResource("LeastStepOfMinAndMax"), GapOfTemprature));
                // The row is compared only with other rising or falling temperature rows; TEMP and
                // TEMPMAX rows are not compared.
                if (StrategyViewModels.Count > 0 && StrategyViewModels.Where(item => item != operationMode).FirstOrDefault(item => IsTemperatureStrategy(item) && IsNeedMoreGapInTemperature(item, operationMode)) != null)
                    return (false, string.Format(ViewModelBase.GetResource("StrategyDuplicate"), GapOfTemprature));
            }
            else if (operationMode.MonitorStrategyType == StrategyRuleType.WetnessStrategyIncrease ||
               operationMode.MonitorStrategyType == StrategyRuleType.WetnessStrategyDecrease)
            {
                // Humidity rules use only the lower limit. It must be positive and must not equal
                // the lower limit of another row of the same type.
                if (operationMode.MinRuleCount <= 0)
                    return (false, ViewModelBase.GetResource("MinValueShouldGreat0").ToString());
                if (StrategyViewModels.Count > 0 && (StrategyViewModels.Where(item => item != operationMode).FirstOrDefault
                    (item => item.MonitorStrategyType == operationMode.MonitorStrategyType &&
                     item.MinRuleCount == operationMode.MinRuleCount) != null))
                    return (false, ViewModelBase.GetResource("StrategyDuplicate2").ToString());
            }
            // The brightness cap applies to every rule type, and types not matched above are
            // checked on brightness alone.
            if (operationMode.ScreenBright > 100)
                return (false, ViewModelBase.GetResource("BrightShouldLess100"));
            #endregion
            return (true, string.Empty);
        }
        /// <summary>
        /// Two ranges clash unless one of them starts at least GapOfTemprature past the other's
        /// end. With a source of 20-30, an item of 33-50 gives 35 &gt; 33 and 15 &lt; 50, so it
        /// clashes; 35-50 gives 35 &gt; 35 false and 0-15 gives 15 &lt; 15 false, so both are
        /// accepted.
        /// </summary>
        private bool IsNeedMoreGapInTemperature(StrategyViewModel item, StrategyViewModel source)
        {
            return (source.MaxRuleCount + GapOfTemprature) > item.MinRuleCount &&
                   (source.MinRuleCount - GapOfTemprature) < item.MaxRuleCount;
        }

        private bool IsTemperatureStrategy(StrategyViewModel item)
        {
            return item.MonitorStrategyType == StrategyRuleType.TemperatureStrategyIncrease ||
                                        item.MonitorStrategyType == StrategyRuleType.TemperatureStrategyDescrease;
        }
    }
}
