/*
 * Maps each incoming command code to a handler method on a CommandParamsDispatch instance resolved
 * from the Ioc container. The constructor resolves that dispatcher first and then builds the
 * code-to-delegate table from it, so every entry is a delegate bound to that one instance. Callers
 * look up a code with GetCommandAction and get null for any code not in the table.
 * GetCommandParamsAction returns null for every type.
 */
using System;
using System.Collections.Generic;
using Log4NetLibrary;
using Monitor.BLL.Common;
using Monitor.BLL.Communicate.Commands;
using Monitor.Ioc;
using Nova.Monitoring.Common;

namespace Monitor.BLL.Communicate
{
    /// <summary>
    /// 命令调度服务，作用是调配命令到具体的执行操作
    /// </summary>
    class CommandActionManager : ICommandActionManage
    {
        /// <summary>
        /// 日志服务
        /// </summary>
        private ILogService _log;

        /// <summary>
        /// 创建一个命令调度服务
        /// </summary>
        /// <param name="log"></param>
        public CommandActionManager(ILogService log)
        {
            _log = log;
            // Must run before GetCommandDistributerDic, because each table entry creates a
            // delegate bound to _actionManager, and binding a delegate to a null instance throws.
            _actionManager = Ioc.Ioc.Get<CommandParamsDispatch>();
            // Replaces the empty dictionary from the field initializer, which runs before this
            // constructor body.
            _commandDistributerDic = GetCommandDistributerDic();
        }

        private Dictionary<CommandCode, Action<Command>> _commandDistributerDic = new Dictionary<CommandCode, Action<Command>>();

        /// <summary>
        /// Resolved once per manager; every delegate in the table targets this object, so assigning
        /// the field later would not change the handlers already in the table.
        /// </summary>
        CommandParamsDispatch _actionManager;

        /// <summary>
        /// 获取命令分配的函数集合
        /// </summary>
        /// <returns></returns>
        private Dictionary<CommandCode, Action<Command>> GetCommandDistributerDic()
        {
            // Built with a collection initializer, so a code listed twice would throw on Add while
            // the constructor runs; a code not listed here has no handler, and CommandService logs
            // it as unsupported.
            return new Dictionary<CommandCode, Action<Command>>()
            {
                //刷新 -- 更新组网参数信息
                { CommandCode.RefreshLedScreenConfigInfo, _actionManager.RefreshLedScreenConfigInfoAction },
                //精准控制，开始智慧护眼
                { CommandCode.StartSmartBrightness, _actionManager.StartSmartBrightnessAction },
                //精准控制，结束智慧护眼
                { CommandCode.StopSmartBrightness, _actionManager.StopSmartBrightnessAction },
                //设置抽检配置
                { CommandCode.SetSpotInspectionConfigInfo, _actionManager.SetSpotInspectionConfigInfoAction },

                //获取亮度配置
                { CommandCode.GetBrightnessConfig, _actionManager.GetBrightnessConfigAction },
                //恢复数据采集
                { CommandCode.ResumeDataAcquisition, _actionManager.ResumeDataAcquisitionAction },
                //停止数据采集
                { CommandCode.StopDataAcquisition, _actionManager.StopDataAcquisitionAction },
                //LCT获取屏信息
                { CommandCode.LCTGetScreenInfo, _actionManager.LCTGetScreenInfoAction },
                //监控端从LCT获取监控数据
                { CommandCode.LCTGetMonitorData, _actionManager.LCTGetMonitorDataAction },
                //获取色温表
                { CommandCode.GetColorTempTable, _actionManager.GetColorTempTableAction },
                //系统演示变化
                { CommandCode.SystemDemoChange, _actionManager.SystemDemoChangeAction },
                //查看监控界面
                { CommandCode.ViewMonitoringUI, _actionManager.ViewMonitoringUIAction },
                //保存亮度配置
                { CommandCode.SaveBrightnessConfig, _actionManager.SaveBrightnessConfigAction},
                //保存功能卡电流开关路信息
                { CommandCode.SaveFucntionCardRoadPowerInfo, _actionManager.SaveFucntionCardRoadPowerInfoAction },
                //心跳检测
                { CommandCode.HeartBitsWithLCT, _actionManager.HeartBitsWithLCTAction },
                //校正设备登录
                { CommandCode.AsyncDeviceLogin, _actionManager.AsyncDeviceLoginAction },
                //校正设备登出
                { CommandCode.AsyncDeviceLogOut,_actionManager.AsyncDeviceLogOutAction},

                //控制中心退出
                { CommandCode.LCTExit, _actionManager.LCTExitAction },

                //继续发送监测数据
                { CommandCode.ResumeMonitorDataSend, _actionManager.ResumeMonitorDataSendAction },
                //停止发送监测数据
                { CommandCode.StopMonitorDataSend, _actionManager.StopMonitorDataSendAction },
                 //启动更新程序
                { CommandCode.UpdateSystem, _actionManager.UpdateSystemAction },

            };
        }

        #region ICommandActionManage

        /// <summary>
        /// 获取命令对应的行为
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public Action<Command> GetCommandAction(CommandCode code)
        {
            // Returns the bound handler for a listed code; for example, StopDataAcquisition yields
            // StopDataAcquisitionAction on the shared dispatcher. Any other code yields null,
            // which CommandService logs instead of invoking.
            if (_commandDistributerDic.ContainsKey(code))
            {
                return _commandDistributerDic[code];
            }
            return null;
        }
        /// <summary>
        /// 获取命令对应的行为
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>

        public Action<CommandParams> GetCommandParamsAction(Type type)
        {
            // Returns null for any type, so no CommandParams handler is ever supplied through this
            // path.
            return null;
        }

        #endregion
    }
}
