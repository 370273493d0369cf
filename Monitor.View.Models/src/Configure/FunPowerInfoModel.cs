/*
 * One function-card power output, identified by its name, card location and power index.
 * FunPowerState holds the operation a strategy applies, and it is the only property whose changes
 * reach a bound view.
 */
using Monitor.BLL.Common;
using Monitor.HWAccesser.Common;
using Monitor.View.Core;

namespace Monitor.View.Models.Configure
{
    /// <summary>
    /// 功能卡的一路电源及策略对它的操作；FunPowerState 发出变更通知
    /// </summary>
    public class FunPowerInfoModel : ViewModelBase
    {
        public string FunPowerName { get; set; }
        public FunctionCardLoction Loction { get; set; }
        public int PowerIndex { get; set; }

        private PowerManagerOperatorType _funPowerState;
        public PowerManagerOperatorType FunPowerState
        {
            get { return _funPowerState; }
            set { SetProperty(ref _funPowerState, value); }
        }
    }
}
