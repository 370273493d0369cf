/*
 * Lists the power outputs of function cards and lets the view set each output's requested state.
 * UpdatePowerList replaces FunPowerInfoList with eight entries per card location, all starting at
 * Still. The Open, Close and Still commands set the state of the entry passed to them as their
 * parameter.
 */
using Monitor.BLL.Common;
using Monitor.HWAccesser.Common;
using Monitor.View.Core;
using Monitor.View.Models.Configure;
using System.Collections.Generic;
using System.Windows.Input;

namespace Monitor.View.Configure.UC_Config.Power
{
    public class PowerManageViewMode : ViewModelBase
    {
        private List<FunPowerInfoModel> _funPowerInfoList;

        public List<FunPowerInfoModel> FunPowerInfoList
        {
            get
            {
                return _funPowerInfoList;
            }
            set
            {
                SetProperty(ref _funPowerInfoList, value);
            }
        }

        /// <summary>
        /// Number of power outputs generated for each function card location in UpdatePowerList.
        /// </summary>
        private int _powerCount = 8;

        public ICommand SaveCommand
        {
            get
            {
                // A new command object is built on each read of the property, and it can always
                // execute.
                return new RelayCommand<object>(
                    SaveSetting,
                    arg => { return true; });
            }
        }
        public void SaveSetting(object obj)
        {
        }
        public ICommand OpenClickCommand
        {
            get
            {
                return new RelayCommand<object>(
                    OpenClickSetting,
                    arg => { return true; });
            }
        }
        public void OpenClickSetting(object obj)
        {
            // The command parameter must be a FunPowerInfoModel, and any other type makes this
            // cast throw InvalidCastException.
            FunPowerInfoModel powerInfo = (FunPowerInfoModel)obj;
            powerInfo.FunPowerState = PowerManagerOperatorType.On;
        }
        public ICommand CloseClickCommand
        {
            get
            {
                return new RelayCommand<object>(
                    CloseClickSetting,
                    arg => { return true; });
            }
        }
        public void CloseClickSetting(object obj)
        {
            FunPowerInfoModel powerInfo = (FunPowerInfoModel)obj;
            powerInfo.FunPowerState = PowerManagerOperatorType.Off;
        }
        public ICommand StillClickCommand
        {
            get
            {
                return new RelayCommand<object>(
                    StillClickSetting,
                    arg => { return true; });
            }
        }
        public void StillClickSetting(object obj)
        {
            FunPowerInfoModel powerInfo = (FunPowerInfoModel)obj;
            powerInfo.FunPowerState = PowerManagerOperatorType.Still;
        }
        /// <summary>
        /// Rebuilds the list from scratch, so earlier state choices are dropped. Each location
        /// yields entries 0 to 7 named Com-SenderIndex-PortIndex-FunctionIndex-index. A location
        /// with sender 0, port 1 and function 2 yields names ending "-0-1-2-0" through "-0-1-2-7".
        /// </summary>
        public void UpdatePowerList(List<FunctionCardLoction> functionCardLoctions)
        {
            FunPowerInfoList = new List<FunPowerInfoModel>();
            foreach(var loction in functionCardLoctions)
            {
                for (int i = 0; i < _powerCount; i++)
                {
                    FunPowerInfoModel model = new FunPowerInfoModel();
                    model.FunPowerName = loction.Com + "-" +
                                    loction.SenderIndex.ToString() + "-" +
                                    loction.PortIndex.ToString() + "-" +
                                    loction.FunctionIndex.ToString() + "-" +
                                    i.ToString();
                    model.Loction = loction;
                    model.PowerIndex = i;
                    model.FunPowerState = PowerManagerOperatorType.Still;
                    FunPowerInfoList.Add(model);
                }
            }
        }
    }
}
