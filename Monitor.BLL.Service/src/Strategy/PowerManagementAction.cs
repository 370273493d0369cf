/*
 * Turns a PowerManage strategy action into a list of power switch commands and sends them in the
 * background. ActionExecute flattens the items of every PowerManagerParameter into (card location,
 * power index, open or close) tuples and skips NotChanged items. A Task.Run loop then sends the
 * tuples one at a time through a new OtherHWService, pausing one second after each. The method
 * returns the base result without waiting for the hardware calls. GetFunctionLocation parses a
 * dash-separated address into a card location.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.HWAccesser.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Monitor.BLL.Service.Strategy
{
    /// <summary>
    /// 电源管理动作执行
    /// </summary>
    class PowerManagementAction:StrategyActionExecute
    {
        public PowerManagementAction(StrategyActionConfig config) : base(StrategyActionType.PowerManage, config)
        {
        }
        /// <summary>
        /// 电源管理动作
        /// </summary>
        /// <returns></returns>
        public override bool ActionExecute()
        {
            var paras = Config.DoAction.Parameters;
            List<Tuple<FunctionCardLoction, int, PowerOperate>> oplist = new List<Tuple<FunctionCardLoction, int, PowerOperate>>();
            foreach (var item in paras)
            {
                // Parameters of another type, or parameters with no items, add nothing.
                PowerManagerParameter pa = item as PowerManagerParameter;
                if (pa != null && pa.PowerItems != null && pa.PowerItems.Count()>0)
                {
                    foreach (var pitem in pa.PowerItems)
                    {
                        int poweridx = pitem.PowerIndex;
                        FunctionCardLoction loc = pitem.Loction;
                        // Any operator other than NotChanged and Open is sent as Close.
                        if (pitem.OperatorType != PowerManagerOperatorType.NotChanged)
                        {
                            oplist.Add(new Tuple<FunctionCardLoction, int, PowerOperate>(
                                    loc,
                                    poweridx,
                                    pitem.OperatorType == PowerManagerOperatorType.Open ? PowerOperate.Open : PowerOperate.Close
                                    ));
                        }
                    }

                }
            }
            // No task is started when no item changes state.
            if (oplist != null && oplist.Count > 0)
            {
                // The commands run on a thread-pool task, so ActionExecute returns before they
                // finish, and the try/catch in DoAction does not wrap them. Commands go out in
                // list order, one second apart.
                Task.Run(()=> {
                    OtherHWService _hw = new OtherHWService();
                    foreach (var item in oplist)
                    {
                        _hw.SetFunctionPowerCtrl(item.Item1, item.Item2, item.Item3);
                        //短暂延时
                        System.Threading.Thread.Sleep(1000);
                    }
                });
            }
            return base.ActionExecute();
        }
        /// <summary>
        /// 获取功能卡位置，并返回电源开关号
        /// </summary>
        /// <param name="address"></param>
        /// <param name="powerindex"></param>
        /// <returns></returns>
        FunctionCardLoction GetFunctionLocation(string address,out int powerindex) {
            // The address is split on '-'. Parts 0 to 3 give Com, sender, port and function index,
            // and a fifth part, when present, gives the power index. For example, "COM3-0-1-2-4"
            // gives Com COM3, sender 0, port 1, function 2 and power index 4. With fewer than five
            // parts the power index stays 0.
            powerindex = 0;
            var referens = address.Split(new char[] { '-' });
            if (referens.Length >= 5)
            {
                powerindex = int.Parse(referens[4]);
            }
            return new FunctionCardLoction()
            {
                Com = referens[0],
                SenderIndex = byte.Parse(referens[1]),
                PortIndex = byte.Parse(referens[2]),
                FunctionIndex = byte.Parse(referens[3]),
            };
        }
    }
}
