/*
 * Holds one monitoring strategy row as editable values and keeps two display strings in step with
 * them. Setting the strategy type or either rule count rebuilds ConditionStr from a resource
 * format chosen by type, and setting the brightness rebuilds ActionStr. IsEdit drives its inverse,
 * IsNotEdit. SelectedChangedCommand resets the counts and brightness to defaults for the current
 * type, and each reset goes through the setters so both strings follow.
 */
using Monitor.BLL.Common;
using Monitor.View.Core;
using Monitor.View.Models.Configure;
using System.Collections.Generic;
using System.Windows.Input;

namespace Monitor.View.Configure.UC_Config.Models
{
    public class StrategyViewModel : ViewModelBase
    {
        #region Property
        private StrategyRuleType _MonitorStrategyType;

        public StrategyRuleType MonitorStrategyType
        {
            get => _MonitorStrategyType;
            set
            {
                // The field is updated first because GetConditionStr reads the type back through
                // the property.
                SetProperty(ref _MonitorStrategyType, value);
                ConditionStr = GetConditionStr();
            }
        }
        private string _conditionStr;

        public string ConditionStr
        {
            get => _conditionStr;
            set => SetProperty(ref _conditionStr, value);
        }

        private string _actionStr;

        public string ActionStr
        {
            get => _actionStr;
            set => SetProperty(ref _actionStr, value);
        }

        private bool _isEdit;
        public bool IsEdit
        {
            get { return _isEdit; }
            set
            {
                SetProperty(ref _isEdit, value);
                // Kept as the exact inverse of IsEdit on every assignment.
                IsNotEdit = !value;
            }
        }
        private bool _isNotEdit;
        public bool IsNotEdit
        {
            get { return _isNotEdit; }
            set { SetProperty(ref _isNotEdit, value); }
        }
        private int _minRuleCount;

        public int MinRuleCount
        {
            get => _minRuleCount;
            set
            {
                SetProperty(ref _minRuleCount, value);
                ConditionStr = GetConditionStr();
            }
        }
        private int _maxRuleCount;

        public int MaxRuleCount
        {
            get => _maxRuleCount;
            set
            {
                SetProperty(ref _maxRuleCount, value);
                ConditionStr = GetConditionStr();
            }
        }
        private int _screenBright;

        public int ScreenBright
        {
            get => _screenBright;
            set
            {
                SetProperty(ref _screenBright, value);
                ActionStr = GetBrightStr();
            }
        }

        private List<FunPowerInfoModel> _funInfo;

        public List<FunPowerInfoModel> FunInfo
        {
            get => _funInfo;
            set => SetProperty(ref _funInfo, value);
        }


        private ICommand _selectedChangedCommand;
        public ICommand SelectedChangedCommand
        {
            get
            {
                if (_selectedChangedCommand == null)
                {
                    // Created once on first access and reused, and it can always execute.
                    _selectedChangedCommand = new RelayCommand<object>(SelectedChanged, arg => true);
                }
                return _selectedChangedCommand;
            }
        }
        #endregion
        public StrategyViewModel()
        {
        }

        /// <summary>
        /// Resets the rule to defaults for the type now selected. SMOKE and POWER start at a
        /// minimum of 1 and any other type at 0, while the maximum and brightness go to 0. Each
        /// assignment runs its setter, so ConditionStr and ActionStr are rebuilt. For example,
        /// switching to TEMP yields the AverageTemperatureBetween text filled with 0 and 0.
        /// </summary>
        private void SelectedChanged(object obj)
        {
            if (MonitorStrategyType == StrategyRuleType.SMOKE || MonitorStrategyType == StrategyRuleType.POWER)
            {
                MinRuleCount = 1;
            }
            else
            {
                MinRuleCount = 0;
            }

            MaxRuleCount = 0;
            ScreenBright = 0;
        }

        private string GetBrightStr()
        {
            // Resource text followed by the brightness and a percent sign, so ScreenBright 60
            // gives the BrightAdjustTo text and then "60%".
            string str = string.Format("{0}{1}%",
                        GetResource("BrightAdjustTo"),
                        ScreenBright);

            return str;
        }
        /// <summary>
        /// 根据选择结果组合条件字符串
        /// </summary>
        /// <returns></returns>
        private string GetConditionStr()
        {
            // The two temperature types fill both placeholders with the minimum and the maximum.
            // SMOKE and POWER fill only the minimum, and any other type yields an empty string.
            string str;
            if (MonitorStrategyType == StrategyRuleType.TEMP)
            {
                str = string.Format(GetResource("AverageTemperatureBetween"),
                    MinRuleCount.ToString(), MaxRuleCount.ToString());
            }
            else if (MonitorStrategyType == StrategyRuleType.TEMPMAX)
            {
                str = string.Format(GetResource("HighestTemperatureBetween"),
                    MinRuleCount.ToString(), MaxRuleCount.ToString());
            }
            else if (MonitorStrategyType == StrategyRuleType.SMOKE)
            {
                str = string.Format(GetResource("SmokeWarningNumberOvertop"),
                    MinRuleCount.ToString());
            }
            else if (MonitorStrategyType == StrategyRuleType.POWER)
            {
                str = string.Format(GetResource("BackupPowerNumberOvertop"),
                    MinRuleCount.ToString());
            }
            else
            {
                str = string.Empty;
            }
            return str;
        }
    }
}
